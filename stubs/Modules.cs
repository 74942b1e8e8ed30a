// Stand-in for Unity's UI, AI and scene modules and for TextMeshPro (not those): only what the
// scripts in src/ call.
namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps the values it is given; the scenes set the ranges.
    /// </summary>
    public class Slider : Behaviour
    {
        public float value;
        public float maxValue = 1;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class RawImage : Behaviour
    {
        public Color color;
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// No mesh: each frame the host moves the object straight toward the destination.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        internal bool hasPath;
        public float speed = 3.5f;

        public Vector3 destination
        {
            get => target;
            set
            {
                target = value;
                hasPath = true;
            }
        }

        internal void Walk(float deltaTime)
        {
            Vector3 way = target - transform.position;
            float step = speed * deltaTime;
            transform.position = way.magnitude <= step ? target : transform.position + way.normalized * step;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Records the scene; the host drops the current scene's objects at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Host.Load(sceneName);
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
