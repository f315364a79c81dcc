// Stand-in for Unity (UnityEngine): its scene objects and components, with only the members that the
// game's scripts, the example and the tests call. Unity itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Unity takes the object out at the end of the frame; the game destroys whole GameObjects only.
        public static void Destroy(Object obj)
        {
            // Destroying a component fails at this cast here, unlike Unity, which removes just
            // that component.
            Host.destroyed.Add((GameObject)obj);
        }

        // Copies a GameObject (the game copies no other object) with its children and components, as Unity
        // copies a prefab: references inside the copy point at the copy's own parts, references outside it stay.
        public static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            Copy((original as GameObject).transform, null, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is GameObject || pair.Key is Transform)
                {
                    continue;
                }
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    // Every instance field is copied here, private and unserialized ones too,
                    // unlike Unity, which copies only serialized fields into a clone.
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
                    }
                }
            }
            return (T)copies[original];
        }

        static void Copy(Transform original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.gameObject.name + (parent == null ? "(Clone)" : ""));
            copy.tag = original.gameObject.tag;
            copy.SetActive(original.gameObject.activeSelf);
            copy.transform.parent = parent;
            copy.transform.position = original.position;
            copy.transform.eulerAngles = original.eulerAngles;
            copies[original.gameObject] = copy;
            foreach (Component component in original.gameObject.components)
            {
                copies[component] = component is Transform ? copy.transform : copy.AddComponent(component.GetType());
            }
            foreach (Transform child in original.children)
            {
                Copy(child, copy.transform, copies);
            }
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object[] array)
            {
                array = (Object[])array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = (Object)Remap(array[i], copies);
                }
                return array;
            }
            return value is Object obj && copies.ContainsKey(obj) ? copies[obj] : value;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, unlike Unity.
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        // Calls the named method on each MonoBehaviour of the object, private ones too.
        public void SendMessage(string methodName, object value)
        {
            // A method name that no component has is silently ignored here, unlike Unity, whose
            // default SendMessage logs an error.
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    Host.Call(component, methodName, value);
                }
            }
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws.
            return Host.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    // Positions without rotation or scale: a child keeps its offset from its parent.
    public class Transform : Component
    {
        Vector3 localPosition;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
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

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // Angles keep adding up without wrapping here, unlike Unity, which reports eulerAngles
            // within 0 to 360.
            eulerAngles = eulerAngles + new Vector3(xAngle, yAngle, zAngle);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(this, routine);
        }
    }
}
