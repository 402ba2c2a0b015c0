// A stand-in for the Unity engine: objects, components, transforms and the life cycle of scripts.
// It keeps one world of objects that the host (Host.cs) runs frame by frame. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        /// <summary>A destroyed object compares equal to null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>Takes effect at the end of the frame, or after t seconds of game time.</summary>
        public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Instantiate(original, position, rotation, null);

        /// <summary>Copies the object with its children and components; references to parts inside
        /// the copy point at the copy's own parts.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, copies);
            copy.name = source.name + "(Clone)";
            foreach (Object part in copies.Values)
            {
                if (part is MonoBehaviour behaviour) PointInside(behaviour, copies);
            }
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.eulerAngles = new Vector3(0, 0, rotation.angle);
            Host.Awaken(copy);
            return (T)copies[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.active = source.active;
            copy.transform.CopyLocal(source.transform);
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component part in source.components)
            {
                if (part is Transform) continue;
                Component clone = part.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[part] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, copies);
                childCopy.transform.SetParentLocal(copy.transform);
            }
            return copy;
        }

        static void PointInside(MonoBehaviour behaviour, Dictionary<Object, Object> copies)
        {
            foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = field.GetValue(behaviour);
                if (value is Object part && copies.TryGetValue(part, out Object inside))
                {
                    field.SetValue(behaviour, inside);
                }
                else if (value is Array array)
                {
                    // Each public array field is given its own shallow clone, with elements
                    // remapped to the copy's parts. A List or other collection field stays shared
                    // between original and copy, unlike Unity, which builds new collections for
                    // the copy's serialized fields.
                    var copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++)
                    {
                        if (copy.GetValue(i) is Object element && copies.TryGetValue(element, out Object elementInside))
                            copy.SetValue(elementInside, i);
                    }
                    field.SetValue(behaviour, copy);
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isAsset;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Host.Awaken(this);
            else Host.Deactivated(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component part in components)
            {
                if (part is T found) return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var part = new T { gameObject = this };
            components.Add(part);
            Host.Awaken(this);
            return part;
        }

        /// <summary>The first active object with that name.</summary>
        public static GameObject Find(string name) => Host.objects.Find(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// An undefined tag gives null here, and an empty array from FindGameObjectsWithTag; Unity
        /// throws an exception for a tag that is not defined in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.Find(o => o.tag == tag && o.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    /// <summary>Awake, Start, Update and the trigger messages are found by name, private or not,
    /// the most derived declaration first, and called by the host.</summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>A copy gets its public fields, as the engine copies what it saves of a script.</summary>
        internal override Component Clone()
        {
            var copy = (MonoBehaviour)Activator.CreateInstance(GetType());
            // Only public instance fields are copied, including those of types Unity cannot
            // serialize. Unity also copies private fields marked with SerializeField and skips
            // public fields whose types it cannot serialize. Other fields of the copy keep the
            // defaults of the parameterless constructor.
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                field.SetValue(copy, field.GetValue(this));
            }
            return copy;
        }
    }

    public class Transform : Component
    {
        Vector3 localPos;
        float localAngle;
        Vector3 scale = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        float WorldAngle => localAngle + (parentTransform == null ? 0 : parentTransform.WorldAngle);
        internal Vector3 WorldScale => parentTransform == null ? scale : Multiply(scale, parentTransform.WorldScale);

        static Vector3 Multiply(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static float Over(float a, float b) => b == 0 ? 0 : a / b;
        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(Over(a.x, b.x), Over(a.y, b.y), Over(a.z, b.z));

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees / Mathf.Rad2Deg, cos = Math.Cos(r), sin = Math.Sin(r);
            return new Vector3((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos), v.z);
        }

        static float Wrap(float degrees) => ((degrees % 360) + 360) % 360;

        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.position + Turn(Multiply(localPos, parentTransform.WorldScale), parentTransform.WorldAngle);
            set => localPos = parentTransform == null ? value : Divide(Turn(value - parentTransform.position, -parentTransform.WorldAngle), parentTransform.WorldScale);
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, Wrap(WorldAngle));
            set => localAngle = value.z - (parentTransform == null ? 0 : parentTransform.WorldAngle);
        }

        public Vector3 localEulerAngles { get => new Vector3(0, 0, Wrap(localAngle)); set => localAngle = value.z; }

        public Vector3 localScale { get => scale; set => scale = value; }

        public Vector3 right => Turn(Vector3.right, WorldAngle);

        /// <summary>Setting the parent keeps the world position, angle and scale.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position, worldScale = WorldScale;
                float worldAngle = WorldAngle;
                SetParentLocal(value);
                position = worldPosition;
                eulerAngles = new Vector3(0, 0, worldAngle);
                scale = Divide(worldScale, value == null ? Vector3.one : value.WorldScale);
            }
        }

        internal void SetParentLocal(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        internal void CopyLocal(Transform source)
        {
            localPos = source.localPos;
            localAngle = source.localAngle;
            scale = source.scale;
        }

        /// <summary>A direct child by name, active or not.</summary>
        public Transform Find(string name) => children.Find(c => c.name == name);

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += Turn(translation, WorldAngle);
    }
}
