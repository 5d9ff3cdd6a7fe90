// Stand-in for the Unity engine (UnityEngine): objects, components and the transform tree.
// A plain replacement that runs the game's scripts outside Unity; see EngineLoop for the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal bool destroyed;

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            // The cast means only a GameObject can be copied in this stub; Unity's Instantiate
            // also accepts a component and returns the matching component on the copy.
            GameObject source = (GameObject)(Object)original;
            GameObject clone = source.Clone(parent, source.name + "(Clone)");
            return (T)(Object)clone;
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject is removed here, and at once; Unity waits until the end of the
            // frame and can also destroy a single component.
            if (obj is GameObject go)
                go.Remove();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineLoop.Objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T found)
                            return found;
            return null;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            EngineLoop.Objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
            // scripts.
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>A Transform type (RectTransform) takes the place of the object's transform, as in Unity.</summary>
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            if (c is Transform t)
            {
                t.parent = transform.parent;
                foreach (Transform child in transform.children.ToList())
                    child.parent = t;
                transform.parent = null;
                components.Remove(transform);
                transform = t;
            }
            return Attach(c);
        }

        private T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>Copies the object with its components and children; as in Unity only the top one is renamed.</summary>
        internal GameObject Clone(Transform parent, string cloneName)
        {
            GameObject clone = new GameObject(cloneName);
            clone.tag = tag;
            clone.layer = layer;
            clone.active = active;
            clone.components.Clear();
            foreach (Component c in components)
            {
                Component copy = c.Clone();
                if (copy is Transform t)
                {
                    t.children = new List<Transform>();
                    t.parentTransform = null;
                    clone.transform = t;
                }
                clone.Attach(copy);
            }
            clone.transform.parent = parent;
            foreach (Transform child in transform.children)
                child.gameObject.Clone(clone.transform, child.gameObject.name);
            return clone;
        }

        internal void Remove()
        {
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Remove();
            transform.parent = null;
            destroyed = true;
            EngineLoop.Objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the coroutine at once up to its first yield; EngineLoop resumes it later.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            EngineLoop.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        private Vector3 local;

        /// <summary>Rotations are kept as set; a parent's rotation is not composed in.</summary>
        public Quaternion localRotation = Quaternion.identity;

        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

        public Vector3 localPosition { get { return local; } set { local = value; } }

        public Vector3 position
        {
            // World position here is only the sum of the parents' positions; Unity also applies
            // each parent's rotation and scale.
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = world;
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform
    {
    }
}
