// A plain stand-in for the Unity engine: game objects, components, scripts and coroutines, with no
// scene files. The host builds the objects in code and calls the scripts' messages itself.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// True for any reference that is not null; Unity also gives false for an object that has
        /// been destroyed.
        /// </summary>
        public static implicit operator bool(Object value)
        {
            return !ReferenceEquals(value, null);
        }

        /// <summary>
        /// The clone copies only the name, tag, position and rotation and gets no components; Unity
        /// copies the whole object with its components and children.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)");
            clone.tag = original.tag;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }
    }

    public sealed class GameObject : Object
    {
        /// <summary>The live objects, in the order they were made; the host clears it to load a level.</summary>
        public static readonly List<GameObject> all = new List<GameObject>();
        public string tag = "Untagged";
        public readonly Transform transform;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            this.transform = this.AddComponent<Transform>();
            GameObject.all.Add(this);
        }

        public AudioSource audio
        {
            get { return this.GetComponent<AudioSource>(); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            this.components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return this.components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return GameObject.all.FirstOrDefault(o => o.name == name);
        }

        /// <summary>Calls the method of that name, public or not, on each component that has one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in this.components.ToArray())
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    var args = method.GetParameters().Length == 0 ? null : new[] { value };
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return this.gameObject.transform; }
        }

        public string tag
        {
            get { return this.gameObject.tag; }
        }

        public Rigidbody rigidbody
        {
            get { return this.gameObject.GetComponent<Rigidbody>(); }
        }

        public AudioSource audio
        {
            get { return this.gameObject.GetComponent<AudioSource>(); }
        }

        public GUITexture guiTexture
        {
            get { return this.gameObject.GetComponent<GUITexture>(); }
        }

        public Collider collider
        {
            get { return this.gameObject.GetComponent<Collider>(); }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        private sealed class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeAt;
        }

        public static void print(object message)
        {
            System.Console.WriteLine(message);
        }

        /// <summary>Runs the routine to its first yield, then once a frame from StepCoroutines.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            MonoBehaviour.running.Add(coroutine);
            MonoBehaviour.Step(coroutine);
        }

        /// <summary>The host's once-a-frame step; routines of objects no longer live are dropped.</summary>
        public static void StepCoroutines()
        {
            MonoBehaviour.running.RemoveAll(c => !GameObject.all.Contains(c.owner.gameObject));
            foreach (var coroutine in MonoBehaviour.running.ToArray())
            {
                if (Time.time >= coroutine.resumeAt)
                {
                    MonoBehaviour.Step(coroutine);
                }
            }
        }

        private static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                MonoBehaviour.running.Remove(coroutine);
            }
            else if (coroutine.routine.Current is WaitForSeconds wait)
            {
                coroutine.resumeAt = Time.time + wait.seconds;
            }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Position and rotation; there is no parent, so local and world are the same.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 localPosition
        {
            get { return this.position; }
        }

        public Quaternion localRotation
        {
            get { return this.rotation; }
            set { this.rotation = value; }
        }

        public Vector3 up
        {
            get { return this.rotation * new Vector3(0, 1, 0); }
        }

        public Vector3 forward
        {
            get { return this.rotation * new Vector3(0, 0, 1); }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            this.rotation = this.rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return this.position + this.rotation * point;
        }

        public void LookAt(Transform target)
        {
            var direction = (target.position - this.position).normalized;
            var yaw = System.MathF.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
            var pitch = -System.MathF.Asin(direction.y) * Mathf.Rad2Deg;
            this.rotation = Quaternion.Euler(pitch, yaw, 0);
        }
    }
}
