// Stand-in for the Unity engine's object model (not the engine): objects, components, behaviours
// and coroutines, with only what the scripts in src/ call. Host runs their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool dropped;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = (Transform)Attach(new Transform(), null);
            Host.objects.Add(this);
        }

        public bool active => activeSelf;

        /// <summary>
        /// Activating wakes the behaviours that have not had Awake; deactivating stops every
        /// coroutine of the object.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                if (value)
                {
                    behaviour.Awaken();
                }
                else
                {
                    behaviour.coroutines.Clear();
                }
            }
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T(), null);

        /// <summary>
        /// Adds the component, lets wire set its references as a scene would, then sends Awake when
        /// the object is active.
        /// </summary>
        internal Component Attach(Component component, Action<Component> wire)
        {
            component.gameObject = this;
            components.Add(component);
            wire?.Invoke(component);
            if (activeSelf)
            {
                (component as MonoBehaviour)?.Awaken();
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject FindWithTag(string tag) => Host.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal void Awaken()
        {
            if (!awoken)
            {
                awoken = true;
                Host.Send(this, "Awake");
            }
        }

        /// <summary>
        /// Runs the routine at once up to its first yield; Host resumes it after Update.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            if (!coroutine.Step())
            {
                coroutines.Remove(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine) => coroutines.RemoveAll(c => c.routine == routine);
    }

    public class Coroutine
    {
        internal readonly IEnumerator routine;
        double wakeAt;
        int frame;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        /// <summary>
        /// Resumes the routine; false once it has ended.
        /// </summary>
        internal bool Step()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            frame = Host.frameCount;
            wakeAt = routine.Current is WaitForSeconds wait ? Host.time + wait.seconds : -1;
            return true;
        }

        internal bool Due => wakeAt >= 0 ? Host.time >= wakeAt - 1e-5 : Host.frameCount > frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Position and rotation in world space; the scripts use no parents, so local is world.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Quaternion localRotation
        {
            get => rotation;
            set => rotation = value;
        }

        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        /// <summary>
        /// Turns the forward axis toward the point, keeping the world's up.
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 f = (worldPosition - position).normalized;
            double pitch = -Math.Asin(f.y) * 180 / Math.PI;
            double yaw = Math.Atan2(f.x, f.z) * 180 / Math.PI;
            rotation = Quaternion.Euler((float)pitch, (float)yaw, 0);
        }
    }
}
