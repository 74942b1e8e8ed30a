// Stand-in for the Unity engine's components and physics queries (not the engine): only what the
// scripts in src/ call, plus the state the host reads back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        float volumeValue = 1;
        float pan;
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }

        public float volume
        {
            get => volumeValue;
            set => volumeValue = Mathf.Clamp(value, 0, 1);
        }

        public float panStereo
        {
            get => pan;
            set => pan = Mathf.Clamp(value, -1, 1);
        }

        public void Play()
        {
            isPlaying = true;
            isPaused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            isPaused = false;
        }

        public void Pause()
        {
            isPaused |= isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= isPaused;
            isPaused = false;
        }
    }

    /// <summary>
    /// No state machine: only the set of pending triggers, which the host reads.
    /// </summary>
    public class Animator : Behaviour
    {
        public readonly HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name) => triggers.Add(name);

        public void ResetTrigger(string name) => triggers.Remove(name);
    }

    /// <summary>
    /// A box centred on the object; the host sets its size.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion) => transform.position = transform.position + motion;
    }

    public class Material
    {
    }

    public class Renderer : Component
    {
        Material[] slots = new Material[1];

        public Material material
        {
            get => slots[0];
            set => slots[0] = value;
        }

        public Material[] materials
        {
            get => (Material[])slots.Clone();
            set => slots = (Material[])value.Clone();
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
        public Color color;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float aspect = 16f / 9f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;

        public static Camera main => Host.objects.Where(o => o.activeSelf && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public static class Physics
    {
        static IEnumerable<Collider> Live => Host.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider>());

        /// <summary>
        /// The nearest box that the ray enters within maxDistance; a box that holds the origin is
        /// not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z };
            foreach (Collider collider in Live)
            {
                Bounds box = collider.bounds;
                float[] min = { box.min.x, box.min.y, box.min.z }, max = { box.max.x, box.max.y, box.max.z };
                float near = float.MinValue, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(v[i]) < 1e-7f)
                    {
                        if (o[i] < min[i] || o[i] > max[i])
                        {
                            far = -1;
                        }
                        continue;
                    }
                    float t1 = (min[i] - o[i]) / v[i], t2 = (max[i] - o[i]) / v[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > 0 && near <= far && near <= maxDistance && near < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = collider, distance = near, point = origin + d * near };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// True when a box on a layer in the mask lies within radius of the point.
        /// </summary>
        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            Live.Any(c => (layerMask & (1 << c.gameObject.layer)) != 0 && (Closest(c.bounds, position) - position).magnitude <= radius);

        static Vector3 Closest(Bounds box, Vector3 p) => new Vector3(
            Mathf.Clamp(p.x, box.min.x, box.max.x), Mathf.Clamp(p.y, box.min.y, box.max.y), Mathf.Clamp(p.z, box.min.z, box.max.z));
    }

    public static class GeometryUtility
    {
        /// <summary>
        /// Near, far, left, right, bottom and top planes of the camera's view, normals inward.
        /// </summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform t = camera.transform;
            Vector3 f = t.forward, r = t.right, u = t.rotation * new Vector3(0, 1, 0), p = t.position;
            float tv = (float)Math.Tan(camera.fieldOfView * Math.PI / 360), th = tv * camera.aspect;
            return new[]
            {
                new Plane(f, p + f * camera.nearClipPlane),
                new Plane(f * -1, p + f * camera.farClipPlane),
                new Plane(r + f * th, p),
                new Plane(r * -1 + f * th, p),
                new Plane(u + f * tv, p),
                new Plane(u * -1 + f * tv, p),
            };
        }

        /// <summary>
        /// False only when the box lies wholly outside one of the planes.
        /// </summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) => planes.All(plane =>
        {
            Vector3 n = plane.normal, e = bounds.size * 0.5f;
            Vector3 corner = bounds.center + new Vector3(Math.Sign(n.x) * e.x, Math.Sign(n.y) * e.y, Math.Sign(n.z) * e.z);
            return Vector3.Dot(n, corner) + plane.distance >= 0;
        });
    }
}
