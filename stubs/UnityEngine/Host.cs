// Stands in for the Unity engine's player loop: levels, the calls the engine makes to scripts, and one frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
    public static class Host {
        static Dictionary<string, Action> levels = new Dictionary<string, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> pendingDestroy = new List<GameObject>();
        internal static string pendingLevel;
        internal static int suspend;
        static bool refreshing;
        public static string loadedLevel { get; private set; }
        public static bool quit;

        public static void AddLevel(string name, Action layout) {
            levels[name] = layout;
        }

        // Keeps an object and its children out of the level, as a prefab is.
        public static void Prefab(GameObject prefab) {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform) {
                Prefab(child.gameObject);
            }
        }

        // The objects of the level left behind are destroyed; the scripts of the new one wait until its whole layout stands.
        public static void LoadLevel(string name) {
            objects.ForEach(o => o.destroyed = true);
            refreshing = false;
            Refresh();
            objects.Clear();
            pendingDestroy.Clear();
            pendingLevel = null;
            loadedLevel = name;
            suspend = 1;
            levels[name]();
            suspend = 0;
            Refresh();
        }

        // One frame: Starts, Updates, motion, the Destroys and a level asked for in it.
        public static void Frame(Vector3 mouse, params string[] pressed) {
            Input.pressed = pressed;
            Input.mouseMovement = mouse - Input.mousePosition;
            Input.mousePosition = mouse;
            Refresh();
            for (bool more = true; more; ) {
                more = false;
                foreach (MonoBehaviour b in Behaviours().Where(b => b.isOn && !b.started)) {
                    b.started = more = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours()) {
                if (b.isOn && b.started) {
                    Send(b, "Update");
                }
            }
            Physics.Step();
            foreach (GameObject o in pendingDestroy) {
                o.transform.Attach(null);
                Destroyed(o);
            }
            pendingDestroy.Clear();
            Refresh();
            objects.RemoveAll(o => o.destroyed);
            if (pendingLevel != null) {
                LoadLevel(pendingLevel);
            }
            Input.pressed = new string[0];
            Input.mouseMovement = Vector3.zero;
        }

        static void Destroyed(GameObject o) {
            o.destroyed = true;
            foreach (Transform child in o.transform) {
                Destroyed(child.gameObject);
            }
        }

        // The components of one kind on the objects that are active now.
        internal static List<T> Active<T>() where T : Component {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        static List<MonoBehaviour> Behaviours() {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        // Awake when a script's object first becomes active, OnEnable and OnDisable as it turns active or inactive.
        internal static void Refresh() {
            if (suspend > 0 || refreshing) {
                return;
            }
            refreshing = true;
            for (bool changed = true; changed; ) {
                changed = false;
                foreach (MonoBehaviour b in Behaviours()) {
                    bool on = b.enabled && b.gameObject.activeInHierarchy;
                    if (on != b.isOn) {
                        changed = true;
                        b.isOn = on;
                        if (on && !b.awoken) {
                            b.awoken = true;
                            Send(b, "Awake");
                        }
                        Send(b, on ? "OnEnable" : "OnDisable");
                    }
                }
            }
            refreshing = false;
        }

        internal static void SendToAll(GameObject o, string message, object arg) {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => b.isOn).ToList()) {
                Send(b, message, arg);
            }
        }

        // Calls a script's method by name, private ones included, as the engine does.
        static void Send(MonoBehaviour b, string message, object arg = null) {
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            } catch (TargetInvocationException e) {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
