// Stands in for the Unity engine: objects, components and the scripts' base class, only as far as src/ uses them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        string ownName;
        public virtual string name { get { return ownName; } set { ownName = value; } }

        public static Object Instantiate(Object original) {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            Host.suspend++;
            CopyTree(source, null, copies);
            // Fields are copied once every part exists, so references inside the original point at the copy's parts.
            foreach (KeyValuePair<Object, Object> pair in copies) {
                if (pair.Key is Component && !(pair.Key is Transform)) {
                    for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType) {
                        // Every instance field is copied, private and non-serialized ones
                        // included, whereas Unity's Instantiate leaves non-serialized fields at
                        // their defaults.
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                            object value = f.GetValue(pair.Key);
                            Object copy;
                            if (value is Object && copies.TryGetValue((Object)value, out copy)) {
                                value = copy;
                            }
                            f.SetValue(pair.Value, value);
                        }
                    }
                }
            }
            Host.suspend--;
            Host.Refresh();
            return copies[original];
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            Object copy = Instantiate(original);
            Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        static void CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies) {
            // The copy keeps the source's name, whereas Unity names a clone with "(Clone)"
            // appended.
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.active = source.active;
            copy.transform.Attach(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components) {
                if (!(c is Transform)) {
                    copies[c] = copy.Add(c.GetType());
                }
            }
            foreach (Transform child in source.transform) {
                CopyTree(child.gameObject, copy.transform, copies);
            }
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) {
            // Only a GameObject can be passed here, since a component fails the cast, whereas
            // Unity's Destroy also removes a single component.
            Host.pendingDestroy.Add((GameObject)obj);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started, isOn;
    }

    public class GameObject : Object {
        internal bool active = true, destroyed;
        internal List<Component> components = new List<Component>();
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name) {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            Host.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) {
            active = value;
            Host.Refresh();
        }

        public T GetComponent<T>() where T : Component {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component {
            T c = (T)Add(typeof(T));
            Host.Refresh();
            return c;
        }

        internal Component Add(Type type) {
            foreach (RequireComponentAttribute r in type.GetCustomAttributes(typeof(RequireComponentAttribute), true)) {
                if (!components.Any(r.type.IsInstanceOfType)) {
                    Add(r.type);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) {
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponentAttribute : Attribute {
        public Type type;

        public RequireComponentAttribute(Type type) {
            this.type = type;
        }
    }
}
