// Stand-in for the Unity engine (UnityEngine): the scene's objects and components, with only the
// members that the game's scripts call. Engine.cs runs their messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>False for null and for a destroyed object.</summary>
        public static implicit operator bool(Object _object)
        {
            return _object != null && !_object.destroyed;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object _object)
        {
            Engine.destroyQueue.Add(_object);
        }

        /// <summary>The first such component on an active object of the scene, or null.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(x => x.activeInHierarchy).Select(x => x.GetComponent<T>()).FirstOrDefault(x => x != null);
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string _name)
        {
            name = _name;
            // The Transform is kept out of the components list. So in this stub
            // GetComponent<Transform>() gives null and GetComponentsInChildren<Transform> finds
            // nothing, whereas Unity returns the transforms.
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>The component wakes when its object is first active in a started scene, so the
        /// host sets its inspector fields first.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            // This stub runs no message here, unlike Unity, which calls Awake within AddComponent
            // when the object is active.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool _value)
        {
            activeSelf = _value;
            Engine.Wake();
        }

        public void SendMessage(string _methodName)
        {
            foreach (Component component in components.ToArray())
                Engine.Send(component, _methodName);
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (Component component in components)
                component.destroyed = true;
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>(false).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool _includeInactive)
        {
            List<T> found = new List<T>();
            Collect(gameObject, _includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject _gameObject, bool _includeInactive, List<T> _found)
        {
            if (!_includeInactive && !_gameObject.activeInHierarchy)
                return;
            _found.AddRange(_gameObject.components.OfType<T>());
            foreach (Transform child in _gameObject.transform.children)
                Collect(child.gameObject, _includeInactive, _found);
        }
    }

    /// <summary>Positions add up along the parents; rotation and parent scale are left out.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int _index)
        {
            return children[_index];
        }

        public void SetParent(Transform _parent)
        {
            if (parent != null)
                parent.children.Remove(this);
            // Only the parent changes and localPosition stays, so the world position shifts with
            // the new parent. Unity's SetParent(parent) keeps the world position instead.
            parent = _parent;
            if (parent != null)
                parent.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it calls no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledState, started;

        public void Invoke(string _methodName, float _time)
        {
            Engine.invokes.Add((this, _methodName, Engine.now + _time));
        }

        /// <summary>Runs to the first yield at once; each `yield return` resumes on the next frame.</summary>
        public void StartCoroutine(string _methodName)
        {
            System.Collections.IEnumerator routine = (System.Collections.IEnumerator)Engine.Send(this, _methodName);
            if (routine.MoveNext())
                Engine.coroutines.Add(routine);
        }
    }
}
