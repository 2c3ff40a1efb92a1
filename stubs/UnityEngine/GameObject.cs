// Stand-in for the Unity engine: game objects, components, transforms and scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool active = true;

        public Transform transform { get; }

        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>A new object is a root of the current scene until it is given a parent.</summary>
        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            attach(transform);
            if (inScene)
            {
                Engine.roots.Add(this);
            }
        }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            if (value)
            {
                Engine.awaken(this);
            }
            else
            {
                Engine.stopCoroutines(this);
            }
        }

        internal void SetActiveQuiet(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Engine.fillSerializedDefaults(component);
            attach(component);
            Engine.awaken(this);
            return component;
        }

        internal void attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed)
                {
                    return found;
                }
            }
            return default;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is T t && !c.destroyed)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                collect(child.gameObject, includeInactive, found);
            }
        }

        /// <summary>Active objects only; "A/B" is a path from a root object named A.</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            if (path.Length == 1)
            {
                foreach (GameObject go in Engine.SceneObjects(true))
                {
                    if (go.name == name)
                    {
                        return go;
                    }
                }
                return null;
            }
            foreach (GameObject root in Engine.roots.ToArray())
            {
                GameObject found = findPath(root, path, 0);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        static GameObject findPath(GameObject go, string[] path, int index)
        {
            if (go.destroyed || !go.activeSelf || go.name != path[index])
            {
                return null;
            }
            if (index == path.Length - 1)
            {
                return go;
            }
            foreach (Transform child in go.transform.children)
            {
                GameObject found = findPath(child.gameObject, path, index + 1);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        public override string name
        {
            get => owner.name;
            set => owner.name = value;
        }

        public T GetComponent<T>() => owner.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            // This stub also searches inactive ancestors, while Unity's overload without
            // includeInactive looks only at active objects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool componentEnabled = true;

        public bool enabled
        {
            get => componentEnabled;
            // Setting enabled only flips the flag in this stub; Unity also calls OnEnable or
            // OnDisable when the object is active.
            set => componentEnabled = value;
        }

        public bool isActiveAndEnabled => componentEnabled && gameObject.activeInHierarchy;
    }

    /// <summary>
    /// World position is the parent's position plus the parent's world scale times the local
    /// position, so a flipped parent flips its children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            // Rotation is not modelled in this stub: world position uses only the parents'
            // positions and scales, whereas Unity also applies each parent's rotation.
            get => parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                }
                else
                {
                    Vector3 scale = parentTransform.lossyScale;
                    Vector3 diff = value - parentTransform.position;
                    localPosition = new Vector3(divide(diff.x, scale.x), divide(diff.y, scale.y), divide(diff.z, scale.z));
                }
            }
        }

        internal void SetParentQuiet(Transform newParent)
        {
            parentTransform = newParent;
            newParent.children.Add(this);
        }

        static float divide(float a, float b) => b == 0 ? 0 : a / b;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            else
            {
                Engine.roots.Remove(gameObject);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            else if (!gameObject.isAsset)
            {
                Engine.roots.Add(gameObject);
            }
            // This stub restores only the world position; Unity with worldPositionStays also
            // adjusts local rotation and scale so they stay the same in world space.
            if (worldPositionStays)
            {
                position = world;
            }
        }

        /// <summary>Finds a child by path, inactive children too.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part && !child.destroyed)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal Action fixedUpdate;
        internal Action update;
        internal Action lateUpdate;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.startCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.coroutines)
            {
                // This stub marks every coroutine running this routine as done, whatever its
                // owner, while Unity stops it only on this behaviour.
                if (c.routine == routine)
                {
                    c.done = true;
                }
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines)
            {
                if (c.owner == this)
                {
                    c.done = true;
                }
            }
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int frame;
        internal float resumeAt;
        internal Coroutine waitingFor;
    }
}
