// Stand-in for the Unity engine: objects, game objects, components and the behaviours that
// scripts derive from.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object obj) => obj != null;

        // The object leaves at the end of the frame.
        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        // Clones the object with its children and components; references inside the clone point
        // at the clone's own parts. Awake runs at once.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> clones = new();
            GameObject copy = Copy(source, parent, clones);
            copy.transform.position = position;
            foreach (Object clone in clones.Values)
            {
                if (clone is Component)
                    Remap(clone, clones);
            }
            Engine.AwakeAll();
            return (T)clones[original];
        }

        public static T[] FindObjectsOfType<T>() where T : Component => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> clones)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            clones[source] = copy;
            clones[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    // Copies every field, private and unserialized ones too, whereas Unity copies
                    // only serialized fields.
                    Component clone = (Component)component.MemberwiseClone();
                    copy.components.Add(clone);
                    clones[component] = clone;
                }
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, copy.transform, clones);
            return copy;
        }

        static void Remap(Object clone, Dictionary<Object, Object> clones)
        {
            for (Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(clone);
                    if (value is Object reference && clones.TryGetValue(reference, out Object mapped))
                        field.SetValue(clone, mapped);
                    else if (value is Object[] array)
                    {
                        array = (Object[])array.Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            if (array[i] is not null && clones.TryGetValue(array[i], out mapped))
                                array[i] = mapped;
                        }
                        field.SetValue(clone, array);
                    }
                    else if (value is ICollection && !(value is Array))
                        field.SetValue(clone, Activator.CreateInstance(value.GetType(), value));
                }
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; unlike Unity, it sends no OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Calls the named method, private or public, of each script on this object.
        public void SendMessage(string methodName, object value = null)
        {
            // A name that no script has is ignored silently, while Unity by default logs an error
            // when nothing receives the message.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
                Engine.Send(script, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        /// <summary>
        /// Takes only the first matching component of each object and includes inactive children,
        /// whereas Unity returns every match and skips inactive objects by default.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => transform.children.SelectMany(child => child.GetComponentsInChildren<T>()).Prepend(GetComponent<T>()).Where(c => c != null).ToArray();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        // Runs at once up to the first yield, then after Update once its WaitForSeconds has
        // passed in scaled time.
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.StartRoutine(this, Engine.After(time, () => Engine.Send(this, methodName)));
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    // Position only: the scripts neither rotate nor scale.
    public class Transform : Component
    {
        public Vector3 localPosition;
        Transform parentTransform;
        internal List<Transform> children = new();

        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = world;
            }
        }

        public Vector3 right => new Vector3(1f, 0f);
    }

    public record WaitForSeconds(float seconds);

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute(string header) : Attribute
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
    }
}
