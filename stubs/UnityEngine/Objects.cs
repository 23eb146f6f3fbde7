// Stand-in for the Unity engine's objects and components: only the members the scripts call,
// plus what the host needs to build a scene. Nothing is drawn; state is kept so a run can show it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>The first live object of type T in the scene, or null.</summary>
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) => Engine.components.Find(type.IsInstanceOfType);

        /// <summary>Every live object of type T in the scene, in the order they were added.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.components.FindAll(c => c is T).ConvertAll(c => (T)(Object)c).ToArray();
    }

    public sealed class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => (T)(object)components.Find(c => c is T);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds the component, and first each component it requires that is missing.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (!components.Exists(need.type.IsInstanceOfType)) AddComponent(need.type);
            }
            var component = (Component)Activator.CreateInstance(type);
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            Engine.components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now; the engine resumes it on later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(routine);

        /// <summary>Starts this object's routine of that name, whatever its visibility.</summary>
        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
    }

    public class Collider : Behaviour
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Plays no clip: a state ends after a fixed time and fires animationEnd.</summary>
    public class Animator : Behaviour
    {
        /// <summary>Stands for the animation event at the end of the clip; the scene wires it.</summary>
        public UnityEvent animationEnd = new UnityEvent();

        public void Play(string stateName) => Engine.Run(End());

        private IEnumerator End()
        {
            yield return new WaitForSeconds(0.5f);
            animationEnd.Invoke();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type requiredComponent) => type = requiredComponent;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);
    }
}
