// Stand-in for the Unity engine, not the engine: objects, components and transforms as the scripts in
// src/ call them, plus AddComponent and GetComponents for the host that builds and shows the scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        static int lastId;
        readonly int id = ++lastId;
        public string name;
        public int GetInstanceID() => id;
        public override string ToString() => name;

        /// <summary>
        /// Copies the original's object with its children and components into the loaded scene, and
        /// returns the copy's part that stands where the original stood.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original as GameObject ?? ((Component)original).gameObject, null, copies);
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        object value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value is Object o && copies.TryGetValue(o, out Object c) ? c : value);
                    }
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copies[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies) {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.activeSelf };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
                copies[component] = copy.AddComponent(component.GetType());
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, copy.transform, copies);
            return copy;
        }

        /// <summary>Takes a GameObject out of the scene at the end of the frame, or after t seconds.</summary>
        public static void Destroy(Object obj, float t) {
            if (obj is GameObject gameObject) Engine.DestroyAt(gameObject, Time.time + t);
        }
        public static void Destroy(Object obj) => Destroy(obj, 0);
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Scene.Add(this);
        }

        /// <summary>Set: the object's own state. Get: false too when a parent is inactive.</summary>
        public bool active {
            get => activeSelf && (transform.parent == null || transform.parent.gameObject.active);
            set => activeSelf = value;
        }

        public Component AddComponent(Type type) {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
        public Component GetComponentInChildren(Type type) =>
            GetComponent(type) ?? transform.children.Select(c => c.gameObject.GetComponentInChildren(type)).FirstOrDefault(c => c != null);
        public Component GetComponentInParent(Type type) =>
            GetComponent(type) ?? transform.parent?.gameObject.GetComponentInParent(type);

        /// <summary>An active object of the loaded scene by its name, or null.</summary>
        public static GameObject Find(string name) => Engine.Scene.FirstOrDefault(g => g.name == name && g.active);
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool active { get => gameObject.active; set => gameObject.active = value; }
        public Animation animation => GetComponent<Animation>();
        public Renderer renderer => GetComponent<Renderer>();
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);
        public override string ToString() => gameObject.name;
        /// <summary>What the engine moves on for this part after the scripts' updates.</summary>
        internal virtual void Advance(float deltaTime) { }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    /// <summary>A script: the engine finds its Start, Update and OnGUI by name and calls them each frame.</summary>
    public class MonoBehaviour : Behaviour { }

    public sealed class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Quaternion local = Quaternion.identity;
        public Vector3 localPosition, localScale = Vector3.one;
        public Quaternion localRotation { get => local; set => local = value.Normalized(); }

        /// <summary>Set: the object keeps where it stands in the world.</summary>
        public Transform parent {
            get => parentTransform;
            set {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }
        public Vector3 position {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }
        public Quaternion rotation {
            get => parent == null ? local : parent.rotation * local;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value.Normalized();
        }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = local * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void Translate(Vector3 translation) => position = position + rotation * translation;
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        /// <summary>Turns about the axis, taken in the object's own space, by an angle in radians.</summary>
        public void RotateAroundLocal(Vector3 axis, float angle) => localRotation = local * Quaternion.AngleAxis(angle * 180 / (float)Math.PI, axis);
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }
}
