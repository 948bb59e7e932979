// Plain stand-in for the Unity engine's object model (no rendering): objects, components, the
// transform tree, Instantiate and Destroy, as far as the game's scripts use them.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;

        // A destroyed object tests false, as in the engine.
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        /// <summary>
        /// Copies the whole object tree of original (names, active flags, components with their
        /// field values), points references inside the tree at their copies and returns the copy
        /// of what was passed.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject root = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            // Unlike Unity, the stub keeps the copy's name without a "(Clone)" suffix and calls no
            // Awake on the copied components.
            GameObject copy = Copy(root, map);
            foreach (Object obj in map.Values)
            {
                for (var type = obj.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(obj) is Object value && map.TryGetValue(value, out Object moved))
                        {
                            field.SetValue(obj, moved);
                        }
                    }
                }
            }
            copy.transform.parent = null;
            copy.transform.SetParent(parent);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = (GameObject)source.MemberwiseClone();
            map[source] = copy;
            copy.components = new List<Component>();
            foreach (Component component in source.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            copy.transform = (Transform)map[source.transform];
            copy.transform.children = new List<Transform>();
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Takes the object out of its parent; it and its components then test false.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Unlike Unity, destruction happens at once rather than after the frame, destroying a
            // component destroys its whole object, and the object's children are not marked.
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.SetParent(null);
            go.destroyed = true;
            foreach (Component component in go.components)
            {
                component.destroyed = true;
            }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            // Unity gives a new object a plain Transform; this stub always gives it a
            // RectTransform.
            transform = AddComponent<RectTransform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake on a component added to an active object; this stub does not.
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// The first component assignable to T, or null.
        /// </summary>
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

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            // Unity calls OnEnable or OnDisable when this changes; the stub only stores the flag.
            active = value;
        }

        public bool activeSelf
        {
            get { return active; }
        }

        // Shows only when it and all its parents are active.
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
        }

        public Transform Find(string childName)
        {
            // Only direct children match by exact name here; Unity's Find also follows paths with
            // slashes.
            return children.Find(child => child.gameObject.name == childName);
        }

        public void SetAsLastSibling()
        {
            SetParent(parent);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }
}
