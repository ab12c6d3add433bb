// Stand-in for the Unity engine: objects, components, transforms and assets.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }
        public int GetInstanceID() => id;

        // Copies a prefab with its children and components and wakes the copy in the scene.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The original is cast to GameObject, so passing a component throws here, unlike
            // Unity, which clones the component's whole object and returns the matching component.
            var copy = ((GameObject)(Object)original).Copy();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.roots.Add(copy);
            Engine.Wake(copy);
            return (T)(Object)copy;
        }

        // Removes the object and its children at the end of the frame, or after t seconds of scaled time.
        public static void Destroy(Object obj, float t = 0)
        {
            // Anything but a GameObject is ignored here, unlike Unity, which also destroys
            // components and assets.
            if (obj is GameObject g) Engine.Destroy(g, t);
        }

        internal Object ShallowCopy()
        {
            var copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // A new object joins the scene as a root, as in Unity; RectTransform among the types replaces the Transform.
        public GameObject(string name, params System.Type[] components) : this(name, System.Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            Engine.roots.Add(this);
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        GameObject(string name, bool rect)
        {
            this.name = name;
            transform = (Transform)Attach(rect ? new RectTransform() : new Transform());
        }

        Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(System.Type type)
        {
            var c = Attach((Component)System.Activator.CreateInstance(type));
            if (!Engine.loading && Engine.InScene(this)) Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var c in components) if (c is T t) return t;
            return null;
        }

        public T[] GetComponents<T>() where T : Component => components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();

        // Self and active children, depth first.
        public T GetComponentInChildren<T>() where T : Component
        {
            if (!activeInHierarchy) return null;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && Engine.InScene(this)) Engine.Wake(this);
        }

        // "A/B/C" from a root, through active objects only.
        public static GameObject Find(string path)
        {
            var names = path.Split('/');
            // The first name must belong to a root here, so a name without a slash never finds a
            // child, unlike Unity, which matches an active object of that name at any depth.
            var go = Engine.roots.Find(r => r.name == names[0] && r.activeSelf);
            for (int i = 1; go != null && i < names.Length; i++)
            {
                var t = go.transform.children.Find(c => c.name == names[i] && c.gameObject.activeSelf);
                go = t?.gameObject;
            }
            return go;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (var go in Engine.All()) if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        internal GameObject Copy()
        {
            var copy = new GameObject(name, transform is RectTransform) { tag = tag, activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            if (transform is RectTransform rect) ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            foreach (var c in components)
            {
                if (c is Transform) continue;
                // Fields are copied as they are, so a reference to another part of the prefab
                // still points at the prefab, unlike Unity, which remaps such references into the
                // copy.
                var cc = (Component)c.ShallowCopy();
                cc.Reset();
                copy.Attach(cc);
            }
            foreach (var child in transform.children)
            {
                var cg = child.gameObject.Copy();
                cg.transform.parent = copy.transform;
                copy.transform.children.Add(cg.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        /// <summary>
        /// Only the getter is overridden, so setting a component's name writes a field this getter
        /// never reads, unlike Unity, which renames the GameObject.
        /// </summary>
        public override string name => gameObject.name;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();

        // A copied component starts fresh in the engine's own bookkeeping.
        internal virtual void Reset() { }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<IEnumerator> coroutines = new List<IEnumerator>();

        internal override void Reset()
        {
            awoken = started = false;
            coroutines = new List<IEnumerator>();
        }

        // Runs to the first yield now, then once a frame after Update.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(routine);
            return new Coroutine();
        }

        public void StopAllCoroutines() => coroutines.Clear();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; internal set; }
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        // Kept, but it does not scale the children.
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        // In self space.
        public void Translate(Vector3 translation) => position += rotation * translation;

        // Keeps the world position and rotation.
        public void SetParent(Transform p)
        {
            var pos = position;
            var rot = rotation;
            if (parent != null) parent.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parent = p;
            if (p != null) p.children.Add(this);
            else Engine.roots.Add(gameObject);
            position = pos;
            rotation = rot;
        }

        // Children by name, active or not.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition
        {
            // The anchored position here is just the local x and y, with no anchors or pivot as in
            // Unity.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AsyncOperation { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // A prefab that was never registered loads as null; art and sound that were never registered
        // load as blank placeholders named by their path.
        public static T Load<T>(string path) where T : Object
        {
            // Unity gives null for a path with no asset of any type; here only GameObject does.
            if (assets.TryGetValue(path, out var asset)) return asset as T;
            if (typeof(T) == typeof(GameObject)) return null;
            var blank = (T)System.Activator.CreateInstance(typeof(T));
            blank.name = path;
            return blank;
        }

        // For the host: a registered GameObject leaves the scene and becomes a prefab.
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject g) Engine.roots.Remove(g);
            assets[path] = asset;
        }
    }
}
