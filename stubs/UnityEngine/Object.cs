// A stand-in for the Unity engine, not the engine: its objects, components and scene, with only the
// members that the scripts in src/ and their host call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<(Object target, float time)> timedDestroys = new();
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// This destroys at once, so the object compares equal to null on the next line; Unity
        /// delays the destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                GameObject.scene.Remove(gameObject);
                gameObject.components.ForEach(component => component.destroyed = true);
            }
        }

        public static void Destroy(Object obj, float t)
        {
            timedDestroys.Add((obj, Time.time + t));
        }

        /// <summary>
        /// Unity calls Awake on an active clone during Instantiate and remaps references inside the
        /// cloned object. Here the clone waits for the next frame's Awake and Start, and its
        /// component fields are copied shallowly.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components.Where(component => !(component is Transform)))
            {
                copy.Attach((Component)component.MemberwiseClone());
            }
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new();
        internal readonly List<Component> components = new();
        public string tag = "Untagged";
        public Transform transform;

        // A prefab is made with inScene false: it is not in the scene and gets no messages.
        public GameObject(string name = "GameObject", bool inScene = true)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene)
            {
                scene.Add(this);
            }
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return Attach(new T());
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return scene.Find(o => o.activeSelf && o.tag == tag);
        }

        /// <summary>
        /// A method name that no script has is skipped silently here, whereas Unity's default
        /// option, RequireReceiver, logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                script.Receive(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        // Calls the method of that name, private ones too, as the engine sends its messages; an
        // inactive or destroyed object gets none.
        internal void Receive(string methodName, object value = null)
        {
            if (gameObject.destroyed || !gameObject.activeSelf)
            {
                return;
            }
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class Collider : Component
    {
    }

    // There is no sound device here: Play logs the sound and counts it.
    public class AudioSource : Component
    {
        public float volume = 1f;
        public int playCount;

        public void Play()
        {
            playCount++;
            Debug.Log(name + " plays at volume " + volume);
        }
    }

    // The engine's frame, run by the host.
    public static class Engine
    {
        public static void RunFrame(float deltaTime)
        {
            SceneManagement.SceneManager.LoadPending();
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> scripts = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(script => !script.awoken))
            {
                script.awoken = true;
                script.Receive("Awake");
            }
            foreach (MonoBehaviour script in scripts.Where(script => !script.started))
            {
                script.started = true;
                script.Receive("Start");
            }
            scripts.ForEach(script => script.Receive("Update"));
            foreach ((Object target, float time) due in Object.timedDestroys.Where(due => due.time <= Time.time).ToList())
            {
                Object.timedDestroys.Remove(due);
                Object.Destroy(due.target);
            }
            Input.keysBefore = new HashSet<KeyCode>(Input.keysHeld);
        }
    }
}
