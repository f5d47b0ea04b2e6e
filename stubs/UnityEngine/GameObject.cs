// Stand-in for Unity's UnityEngine.GameObject (the engine is not on this machine): a named object
// holding a Transform and components, with layer, tag, activation, AddComponent honouring
// [RequireComponent], component look-ups and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds a GameObject as a list of components that starts with its Transform, registering each
    /// new object with Engine and each MonoBehaviour outside a prefab asset with Engine.behaviours.
    /// AddComponent first adds any components named by [RequireComponent] and then wakes the new
    /// one. AddRaw attaches a component without running its messages, which is how Instantiate
    /// builds clones.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>Live, Sleeping (its scene is still being built) or Asset (a prefab).</summary>
        internal ObjectState state;
        internal bool dontDestroyOnLoad;
        bool active = true;
        int layerIndex;

        public GameObject(string name, params Type[] components)
        {
            Init(name, typeof(Transform));
            foreach (Type type in components)
                AddComponent(type);
        }

        /// <summary>An empty shell copying a source object, used by Instantiate.</summary>
        internal GameObject(GameObject source)
        {
            Init(source.name, source.transform.GetType());
            tag = source.tag;
            layerIndex = source.layerIndex;
            active = source.active;
        }

        void Init(string name, Type transformType)
        {
            this.name = name;
            state = Engine.creationState;
            Engine.objects.Add(this);
            AddRaw(transformType);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted here, unlike Unity, whose setter throws a UnityException for a
        /// tag that is not defined in the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer
        {
            get => layerIndex;
            set
            {
                if (value < 0 || value > 31)
                    Debug.LogError("A game object can only be in one layer. The layer needs to be in the range [0...31]");
                else
                    layerIndex = value;
            }
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Engine.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(require.m_Type0) is null)
                    AddComponent(require.m_Type0);
            if (componentType == typeof(RectTransform))
            {
                if (!(transform is RectTransform))
                    UseRectTransform();
                return transform;
            }
            Component c = AddRaw(componentType);
            Engine.Wake(c);
            return c;
        }

        /// <summary>Creates and attaches a component without running any of its messages.</summary>
        internal Component AddRaw(Type type)
        {
            var c = (Component)Engine.New(type);
            c.gameObject = this;
            components.Add(c);
            if (c is Transform t && transform is null)
                transform = t;
            if (c is MonoBehaviour mb && state != ObjectState.Asset)
                Engine.behaviours.Add(mb);
            return c;
        }

        /// <summary>As in Unity, UI components turn the object's Transform into a RectTransform.</summary>
        void UseRectTransform()
        {
            var old = transform;
            var rt = new RectTransform { gameObject = this };
            rt.CopyLocal(old);
            rt.parentTransform = old.parentTransform;
            if (!(old.parentTransform is null))
                old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
            foreach (Transform child in old.children)
            {
                child.parentTransform = rt;
                rt.children.Add(child);
            }
            components[components.IndexOf(old)] = rt;
            transform = rt;
            old.destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        /// <summary>
        /// This stub also searches inactive objects and parents, unlike Unity, whose
        /// GetComponentInParent skips components on inactive GameObjects by default.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found)
                    return found;
            return default;
        }

        /// <summary>This object and its descendants; inactive ones only when includeInactive.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (Component c in go.components)
                if (c is T t)
                    found.Add(t);
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, includeInactive, found);
        }

        /// <summary>Calls the named method (public or private) on every MonoBehaviour of this object
        /// that has one; inactive objects get no messages.</summary>
        public void SendMessage(string methodName, object value = null) => Engine.SendMessage(this, methodName, value);
    }
}
