// Stand-in for the Unity engine's scene objects (UnityEngine): a plain object tree with no physics
// engine and no renderer. The host in example/ builds the scene and calls the scripts' callbacks.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Takes a GameObject out of the loaded scene.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject.scene.Remove((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        /// <summary>
        /// An object of the loaded scene by its exact name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return scene.Find(gameObject => gameObject.name == name);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(component => component is T);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Calls the named method on every script of this object. An exception from a script is
        /// written out and the others still run, as the engine does.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (!(component is MonoBehaviour) || method == null)
                {
                    continue;
                }
                try
                {
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
                }
                catch (TargetInvocationException e)
                {
                    Console.WriteLine(e.InnerException);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public Rigidbody rigidbody
        {
            get { return gameObject.GetComponent<Rigidbody>(); }
        }

        public Collider collider
        {
            get { return gameObject.GetComponent<Collider>(); }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// Position and rotation relative to the parent; position and rotation are the world values.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        /// <summary>
        /// A direct child by name, or null.
        /// </summary>
        public Transform Find(string name)
        {
            return children.Find(child => child.gameObject.name == name);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        /// <summary>
        /// A force acting over one fixed step, on a mass of 1.
        /// </summary>
        public void AddForce(float x, float y, float z)
        {
            velocity = velocity + new Vector3(x, y, z) * Time.fixedDeltaTime;
        }
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
        public Vector3 impactForceSum;
        public Rigidbody rigidbody;
    }

    public struct ContactPoint
    {
        public Collider otherCollider;
        public Vector3 normal;
    }

    /// <summary>
    /// The stand-in for a speaker: playing writes the sound's name and volume.
    /// </summary>
    public class AudioSource : Component
    {
        public float volume = 1;

        public void Play()
        {
            Console.WriteLine("sound " + gameObject.name + " volume " + volume);
        }
    }
}
