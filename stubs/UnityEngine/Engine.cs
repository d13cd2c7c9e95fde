// Engine stand-in (not Unity): the frame loop, scenes, resources, time, input, screen, camera ray,
// physics ray cast onto the full-screen Quad, application and logging.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace UnityEngine
{
    /// <summary>
    /// What the Unity player does each frame (host use): Start for new scripts in creation order,
    /// then Update, coroutines and OnGUI; a requested scene is swapped in at the end.
    /// </summary>
    public static class EngineLoop
    {
        public static void Frame(float seconds)
        {
            SceneManagement.SceneManager.Swap();
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.elapsed += Time.deltaTime;
            List<MonoBehaviour> all = MonoBehaviour.all;
            for (int i = 0; i < all.Count; i++)
            {
                if (!all[i].started && all[i] != null)
                {
                    all[i].started = true;
                    all[i].SendMessage("Start");
                }
            }
            foreach (MonoBehaviour behaviour in all.ToArray())
            {
                if (behaviour.started && behaviour != null)
                    behaviour.SendMessage("Update");
            }
            Coroutine.Advance();
            foreach (MonoBehaviour behaviour in all.ToArray())
            {
                if (behaviour.started && behaviour != null)
                    behaviour.SendMessage("OnGUI");
            }
            all.RemoveAll(b => b == null);
            Input.buttonDown = false;
            SceneManagement.SceneManager.Swap();
        }

        /// <summary>
        /// Empties the scene, kept objects too, and restores time and input.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                go.DestroyTree();
            }
            MonoBehaviour.all.Clear();
            Coroutine.running.Clear();
            Time.timeScale = 1;
            Input.buttonDown = false;
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object[]> assets = new Dictionary<string, Object[]>();

        /// <summary>
        /// Registers the assets found under a path (host use); a GameObject becomes a prefab,
        /// outside the scene.
        /// </summary>
        public static void Register(string path, params Object[] registered)
        {
            foreach (GameObject prefab in registered.OfType<GameObject>())
            {
                prefab.RemoveFromScene();
            }
            assets[path] = registered;
        }

        public static Object Load(string path)
        {
            return assets.TryGetValue(path, out Object[] found) ? found.FirstOrDefault() : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return assets.TryGetValue(path, out Object[] found) ? found.OfType<T>().ToArray() : new T[0];
        }
    }

    public static class Time
    {
        internal static double elapsed;
        internal static int frameCount;

        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        internal static bool buttonDown;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && buttonDown;
        }

        /// <summary>
        /// Presses mouse button 0 at a screen pixel for the next frame (host use).
        /// </summary>
        public static void Click(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            buttonDown = true;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get { return Object.FindObjectOfType(typeof(Camera)) as Camera; }
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(pos, new Vector3(0, 0, 1));
        }
    }

    public class Collider : Component
    {
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public Vector2 textureCoord;
    }

    public static class Physics
    {
        /// <summary>
        /// The scene's collider fills the screen: a ray from a screen pixel hits it at texture
        /// coordinate pixel / screen size.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            var uv = new Vector2(ray.origin.x / Screen.width, ray.origin.y / Screen.height);
            var collider = Object.FindObjectOfType(typeof(Collider)) as Collider;
            if (collider == null || uv.x < 0 || uv.x > 1 || uv.y < 0 || uv.y > 1)
                return false;
            hitInfo = new RaycastHit { point = ray.origin, collider = collider, textureCoord = uv };
            return true;
        }
    }

    public static class Application
    {
        // No mail client or browser here: the URL is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    public class WWW
    {
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string requested;

        /// <summary>
        /// The scene last loaded (host use).
        /// </summary>
        public static string loadedScene { get; private set; }

        /// <summary>
        /// Registers the code that builds a scene's objects (host use).
        /// </summary>
        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static void LoadScene(string sceneName)
        {
            requested = sceneName;
        }

        internal static void Swap()
        {
            if (requested == null)
                return;
            string sceneName = requested;
            requested = null;
            foreach (GameObject go in GameObject.scene.Where(g => g.transform.parent == null && !g.persistent).ToArray())
            {
                go.DestroyTree();
            }
            loadedScene = sceneName;
            builders[sceneName]();
        }
    }
}
