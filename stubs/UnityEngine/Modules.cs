// Plain stand-in of the Unity engine API (not Unity): navigation, scenes and UI text.
using System.Linq;

namespace UnityEngine.AI
{
    // Moves straight toward its destination: no navigation mesh.
    public sealed class NavMeshAgent : Behaviour
    {
        Vector3? destination;
        public float speed = 3.5f;

        public bool SetDestination(Vector3 target) { destination = target; return true; }

        internal override void Tick()
        {
            if (destination is Vector3 target)
            {
                var way = target - transform.position;
                float step = speed * Time.deltaTime;
                transform.position = way.magnitude <= step ? target : transform.position + way.normalized * step;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // Scenes are not written: the host builds what a scene holds after loading it.
    public static class SceneManager
    {
        static string active = "";

        public static void LoadScene(string sceneName)
        {
            foreach (var o in Host.objects.ToArray()) Object.Destroy(o);
            active = sceneName;
        }

        public static Scene GetActiveScene() => new Scene { name = active };
    }
}

namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        public string text;
    }
}

