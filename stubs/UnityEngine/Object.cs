// Stands in for Unity (UnityEngine): objects, components, scripts and transforms, written from the
// scripts' calls for this .NET build. It draws nothing; UnityEngine.SceneManagement.Host runs it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        // A game object goes with its children; a component goes alone.
        public static void Destroy(Object obj)
        {
            // A game object goes at once in this stub, children included. Unity waits until the
            // end of the current frame.
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c && c) c.gameObject.Remove(c);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // A component passed in fails the cast to GameObject and throws here. Unity copies the
            // component's whole game object and returns the copied component.
            return (T)(Object)((GameObject)(Object)original).Clone(null);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            if (type == typeof(GameObject)) return Host.Live().ToArray();
            return Host.Live().SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool placeholder;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
            Host.SyncEnabled(this);
        }

        // Scenes are not written: a name that no active object has gets an empty placeholder.
        public static GameObject Find(string name)
        {
            // Unity returns null for a missing name instead of making an object.
            return Host.Live().FirstOrDefault(go => go.name == name) ?? new GameObject(name) { placeholder = true };
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that no object uses gives an empty array in this stub. Unity throws if the tag
            // is not defined in the project.
            return Host.Live().Where(go => go.tag == tag).ToArray();
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        // A placeholder hands out any engine component blank; a script is never made here.
        public Component GetComponent(Type type)
        {
            Component found = components.FirstOrDefault(type.IsInstanceOfType);
            if (found == null && placeholder && !typeof(MonoBehaviour).IsAssignableFrom(type)) found = AddComponent(type);
            return found;
        }

        internal Component GetComponent(string type)
        {
            return components.FirstOrDefault(c =>
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return true;
                return false;
            });
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Host.SyncEnabled(this);
        }

        internal void Remove(Component c)
        {
            if (c is MonoBehaviour b) Host.Gone(b);
            c.destroyed = true;
            components.Remove(c);
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToList()) Remove(c);
            transform.parent?.children.Remove(transform);
            destroyed = true;
            Host.objects.Remove(this);
        }

        internal IEnumerable<GameObject> Hierarchy()
        {
            return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Hierarchy()));
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = false };
            copy.transform.parent = parent;
            copy.transform.CopyPose(transform, parent == null);
            foreach (Component c in components.Where(c => c != transform))
            {
                Component made = c.Clone();
                made.gameObject = copy;
                copy.components.Add(made);
            }
            foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
            copy.SetActive(active);
            return copy;
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) Host.Send(b, methodName);
        }
    }

    public enum SendMessageOptions { DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }

        public Component[] GetComponentsInChildren(Type type)
        {
            return gameObject.Hierarchy().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
        }

        // A copy for Instantiate: engine components keep their state, scripts their public fields.
        internal virtual Component Clone()
        {
            var copy = (Component)MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set { on = value; if (gameObject != null) Host.SyncEnabled(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, live;

        public void StartCoroutine(string methodName) { Host.StartRoutine(this, methodName); }

        public static void print(object message) { Debug.Log(message); }

        internal override Component Clone()
        {
            var copy = (MonoBehaviour)Activator.CreateInstance(GetType());
            // Field values are copied as they are. A field that points at an object inside the
            // cloned hierarchy still points at the original. Unity points such references at the
            // matching copies.
            foreach (var f in GetType().GetFields().Where(f => !f.IsStatic)) f.SetValue(copy, f.GetValue(this));
            copy.enabled = enabled;
            return copy;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;

        // Like Unity's, a new parent keeps the world pose.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Only position and rotation are kept in this stub, and localScale is left as it
                // was. Under a scaled parent the world scale therefore changes, whereas Unity also
                // keeps the world scale.
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        internal void CopyPose(Transform from, bool world)
        {
            localScale = from.localScale;
            if (world) { position = from.position; rotation = from.rotation; }
            else { localPos = from.localPos; localRot = from.localRot; }
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.localToWorldMatrix.MultiplyPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.worldToLocalMatrix.MultiplyPoint(value); }
        }

        internal Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRot = localRot * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
        }

        public void LookAt(Transform target)
        {
            Vector3 d = (target.position - position).normalized;
            rotation = Quaternion.Euler(new Vector3(-MathF.Asin(d.y) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0));
        }

        public Transform GetChild(int index) { return children[index]; }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(localPos, localRot, localScale);
                return parentTransform == null ? local : parentTransform.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.InverseTRS(localPos, localRot, localScale);
                return parentTransform == null ? local : local * parentTransform.worldToLocalMatrix;
            }
        }
    }
}
