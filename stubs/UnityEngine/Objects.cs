// Stands in for the Unity engine: objects, game objects, components and transforms. Plain, but
// real: a destroyed object equals null, Find and GetComponent fill in what the missing scenes and
// prefabs held, Instantiate copies a tree with its components.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId_;
        readonly int id_ = ++lastId_;
        internal bool destroyed_;
        string name_ = "";

        public virtual string name { get => name_; set => name_ = value; }
        public int GetInstanceID() => id_;
        public override string ToString() => name;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed_;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => id_;

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Clone(original, position, rotation);

        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            // Only a game object can be copied in this stub, and any other original throws. Unity
            // instead accepts a component: it copies that component's whole game object and
            // returns the copy of the component.
            if (!(original is GameObject source)) throw new ArgumentException("only game objects are copied here");
            var map = new Dictionary<Object, Object>();
            GameObject clone = CopyTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is GameObject go) ((GameObject)pair.Value).activeSelf_ = go.activeSelf_;
                else if (!(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            clone.Activate();
            return clone;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.localPosition, source.transform.localRotation, source.transform.localScale);
            copy.activeSelf_ = false; // no Awake before the fields are copied
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components_)
            {
                if (c is Transform) continue;
                var added = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(added);
                map[c] = added;
            }
            foreach (Transform child in source.transform.children_)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        /// <summary>Copies the component's own fields; references into the copied tree point at the copies.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                // Every instance field is copied here, private and unserialized ones included,
                // while Unity copies only serialized fields. An event field gets a new empty
                // event, so none of its listeners carry over, whereas Unity keeps the persistent
                // listeners set in the editor.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                    else if (value is Events.UnityEventBase) value = Activator.CreateInstance(f.FieldType);
                    f.SetValue(to, value);
                }
            }
        }

        /// <summary>
        /// The object is torn down at once here, unlike Unity, which destroys it only at the end of
        /// the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) c.gameObject.Detach(c);
            else obj.destroyed_ = true;
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad_ = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components_ = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool keptOnLoad_;
        /// <summary>True for what Resources hands out: kept outside the scenes, never awake.</summary>
        internal bool isAsset_;

        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, Vector3.zero, Quaternion.identity, Vector3.one) { }

        internal GameObject(string name, Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
        {
            this.name = name;
            transform = new Transform { localPosition_ = localPosition, localRotation_ = localRotation, localScale_ = localScale };
            Attach(transform);
            Scene.Roots.Add(this);
        }

        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy => !destroyed_ && activeSelf_ && (transform.parent_ == null || transform.parent_.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (activeSelf_ == value) return;
            activeSelf_ = value;
            if (value) Activate();
        }

        /// <summary>Awakes every behaviour of this tree that is now active in hierarchy for the first time.</summary>
        internal void Activate()
        {
            if (!activeInHierarchy || isAsset_) return;
            foreach (Component c in components_.ToArray())
                if (c is MonoBehaviour mb) mb.AwakeOnce();
            foreach (Transform child in transform.children_.ToArray()) child.gameObject.Activate();
        }

        internal void Attach(Component c)
        {
            c.gameObject_ = this;
            components_.Add(c);
            if (c is MonoBehaviour mb && !isAsset_)
            {
                Scene.Behaviours.Add(mb);
                if (activeInHierarchy) mb.AwakeOnce();
            }
        }

        internal void Detach(Component c)
        {
            if (!components_.Remove(c)) return;
            if (c is MonoBehaviour mb && mb.awoken_) mb.SendMessageTo("OnDestroy", null, false);
            c.destroyed_ = true;
            Scene.Behaviours.Remove(c as MonoBehaviour);
            Coroutines.EndAll(c as MonoBehaviour);
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transform.children_.ToArray()) child.gameObject.DestroyTree();
            foreach (Component c in components_.ToArray()) if (!(c is Transform)) Detach(c);
            transform.parent_?.children_.Remove(transform);
            Scene.Roots.Remove(this);
            destroyed_ = true;
            transform.destroyed_ = true;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            return c;
        }

        /// <summary>
        /// The component of type T; a missing concrete one is added, as the missing prefab held it,
        /// except a second graphic, and its empty engine-typed public fields are filled.
        /// </summary>
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        /// <summary>
        /// Unity's GetComponent never adds anything and gives null whenever nothing matches. Here
        /// null comes only for an abstract or interface type, a type that is not a component, or a
        /// second graphic.
        /// </summary>
        internal Component GetComponent(Type type)
        {
            foreach (Component c in components_) if (type.IsInstanceOfType(c)) return c;
            if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type)) return null;
            if (typeof(UI.Graphic).IsAssignableFrom(type) && components_.Any(c => c is UI.Graphic)) return null;
            var added = (Component)Activator.CreateInstance(type, true);
            if (added is MonoBehaviour) FillFields(added);
            Attach(added);
            return added;
        }

        void FillFields(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null || !typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                if (f.FieldType == typeof(GameObject))
                    f.SetValue(c, transform.Find(f.Name).gameObject);
                else if (typeof(Component).IsAssignableFrom(f.FieldType))
                    f.SetValue(c, GetComponent(f.FieldType));
                else
                    f.SetValue(c, Resources.Load(c.GetType().Name + "/" + f.Name, f.FieldType));
            }
        }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components_.ToArray())
                if (c is MonoBehaviour mb) received |= mb.SendMessageTo(methodName, value, true);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The first active scene object of that name.</summary>
        public static GameObject Find(string name)
        {
            // Each name is compared whole, unlike Unity, where a name containing a slash is
            // followed as a path through the hierarchy.
            foreach (GameObject root in Scene.Roots.ToArray())
            {
                GameObject found = FindIn(root, name);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindIn(GameObject go, string name)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.transform.children_)
            {
                GameObject found = FindIn(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject gameObject_;
        public GameObject gameObject => gameObject_;
        public Transform transform => gameObject_.transform;
        public override string name { get => gameObject_.name; set => gameObject_.name = value; }
        public T GetComponent<T>() => gameObject_.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal Transform parent_;
        internal readonly List<Transform> children_ = new List<Transform>();
        internal Vector3 localPosition_;
        internal Quaternion localRotation_ = Quaternion.identity;
        internal Vector3 localScale_ = Vector3.one;

        public Transform parent => parent_;
        public Transform root => parent_ == null ? this : parent_.root;
        public int childCount => children_.Count;
        public Transform GetChild(int index) => children_[index];

        public Vector3 localPosition { get => localPosition_; set => localPosition_ = value; }
        public Quaternion localRotation { get => localRotation_; set => localRotation_ = value; }
        public Vector3 localScale { get => localScale_; set => localScale_ = value; }
        public Vector3 lossyScale => parent_ == null ? localScale_ : Vector3.Scale(parent_.lossyScale, localScale_);

        public Vector3 position
        {
            get => parent_ == null ? localPosition_ : parent_.position + parent_.rotation * Vector3.Scale(parent_.lossyScale, localPosition_);
            set
            {
                if (parent_ == null) { localPosition_ = value; return; }
                Vector3 local = Quaternion.Inverse(parent_.rotation) * (value - parent_.position);
                Vector3 s = parent_.lossyScale;
                localPosition_ = new Vector3(Divide(local.x, s.x), Divide(local.y, s.y), Divide(local.z, s.z));
            }
        }

        static float Divide(float a, float b) => Math.Abs(b) < 1e-6f ? 0 : a / b;

        public Quaternion rotation
        {
            get => parent_ == null ? localRotation_ : parent_.rotation * localRotation_;
            set => localRotation_ = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
        }

        /// <summary>
        /// Only a setter exists here, while Unity's eulerAngles can also be read.
        /// </summary>
        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }

        public void Rotate(Vector3 eulers) { localRotation_ = localRotation_ * Quaternion.Euler(eulers); }
        public void Rotate(Vector3 axis, float angle) { localRotation_ = localRotation_ * Quaternion.AngleAxis(angle, axis); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (parent_ != null) parent_.children_.Remove(this);
            else Scene.Roots.Remove(gameObject);
            parent_ = newParent;
            if (newParent != null)
            {
                newParent.children_.Add(this);
                gameObject.isAsset_ = newParent.gameObject.isAsset_;
            }
            else if (!gameObject.isAsset_) Scene.Roots.Add(gameObject);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 s = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale_ = new Vector3(Divide(worldScale.x, s.x), Divide(worldScale.y, s.y), Divide(worldScale.z, s.z));
            }
            gameObject.Activate();
        }

        /// <summary>
        /// The object at that path below this one; what the missing scene or prefab held on the
        /// path is made here, blank and active.
        /// </summary>
        public Transform Find(string path)
        {
            // Unity's Transform.Find gives null for a path that does not exist, and this one never
            // does.
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = current.children_.FirstOrDefault(c => c.name == part);
                if (next == null)
                {
                    var made = new GameObject(part);
                    made.transform.SetParent(current, false);
                    next = made.transform;
                }
                current = next;
            }
            return current;
        }
    }
}
