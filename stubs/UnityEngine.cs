// Stand-in for the Unity engine: only the members that the game's scripts call. Nothing is drawn
// here; the console is the screen, and the host (example/) loads the scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unity's operator also gives false for a destroyed object; this one checks only for a
        /// null reference.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null);
        }

        /// <summary>
        /// Keeps the object across scene loads; the game passes its own gameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The loaded scene's objects and those kept across loads.
        /// </summary>
        public static List<GameObject> loaded = new List<GameObject>();
        internal bool kept;
        List<Component> components = new List<Component>();
        public Transform transform;
        /// <summary>
        /// Set directly by the host alone, for the scene's starting state; SetActive prints.
        /// </summary>
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            loaded.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Unlike Unity, hiding sends no OnDisable, and showing sends OnEnable only to this
        /// object's own components, not to those of its children.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            activeSelf = value;
            Console.WriteLine(name + (value ? " shown" : " hidden"));
            if (activeInHierarchy)
            {
                SendMessage("OnEnable");
            }
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Calls the parameterless method on each component that has it; false when none has.
        /// </summary>
        public bool SendMessage(string methodName)
        {
            // Unity's SendMessage returns nothing and by default logs an error when no component
            // has the method; this one returns whether any component had it.
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                received |= component.Call(methodName);
            }
            return received;
        }

        public static GameObject Find(string name)
        {
            // Finds inactive objects too, where Unity's Find returns only active ones; the host's
            // vehicle command and the tests' Shown rely on finding hidden objects.
            return loaded.Find(g => g.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        internal bool Call(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            return method != null;
        }
    }

    /// <summary>
    /// No frames are drawn, so Invoke and InvokeRepeating run the method at once, and only once.
    /// </summary>
    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time)
        {
            Call(methodName);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Call(methodName);
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return _parent; }
        }

        public void SetParent(Transform p)
        {
            _parent?.children.Remove(this);
            _parent = p;
            p.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Sprite : Object
    {
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public enum KeyCode
    {
        S
    }

    /// <summary>
    /// No keyboard reaches the game here.
    /// </summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        [Obsolete("Use SceneManager.GetActiveScene().name")]
        public static string loadedLevelName
        {
            get { return SceneManagement.SceneManager.GetActiveScene().name; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    /// <summary>
    /// Saved at each change to ~/.stuntgame-prefs, a key and its value a line, and read at first
    /// use.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;

        static string FilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".stuntgame-prefs"); }
        }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] pair = line.Split('\t', 2);
                            prefs[pair[0]] = pair[1];
                        }
                    }
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return HasKey(key) ? int.Parse(Prefs[key]) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return HasKey(key) ? Prefs[key] : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "\t" + p.Value));
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            File.WriteAllLines(FilePath, new string[0]);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string _text;

        public string text
        {
            get { return _text; }
            set
            {
                _text = value;
                Console.WriteLine(name + ": " + value);
            }
        }
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color;
    }

    public class Button : Component
    {
        bool _interactable = true;

        public bool interactable
        {
            get { return _interactable; }
            set
            {
                if (value != _interactable)
                {
                    Console.WriteLine(name + (value ? " turned on" : " turned off"));
                }
                _interactable = value;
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

    public static class SceneManager
    {
        static Scene active;

        /// <summary>
        /// Raised once the scene is active, so the host can build its objects.
        /// </summary>
        public static event Action<Scene> sceneLoaded;

        /// <summary>
        /// Drops the loaded objects but those kept by DontDestroyOnLoad.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("scene " + sceneName);
            GameObject.loaded.RemoveAll(g => !g.kept);
            active.name = sceneName;
            // The scene is swapped and sceneLoaded raised within this call, where Unity finishes
            // loading in the next frame; the event also lacks Unity's LoadSceneMode argument.
            sceneLoaded?.Invoke(active);
        }

        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}
