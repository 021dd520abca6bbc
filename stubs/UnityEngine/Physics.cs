// Stands in for the Unity engine: simple rigid bodies, axis-aligned box colliders, cameras and text.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Rigidbody : Component {
        public Vector3 velocity;
        public float mass = 1.0f;
        public bool useGravity = true, isKinematic, freezeRotation;
        internal List<Collider> touching = new List<Collider>();

        // A force given in the body's own axes, as one physics step of 0.02 s would apply it.
        public void AddRelativeForce(Vector3 force) {
            if (!isKinematic) {
                velocity = velocity + transform.rotation * force * (0.02f / mass);
            }
        }
    }

    public class Renderer : Component {
        public bool enabled = true;
    }

    public class TextMesh : Component {
        string shown;

        // What the player would see is printed.
        public string text {
            get { return shown; }
            set { shown = value; Console.WriteLine("[" + name + "] " + value); }
        }
    }

    public class Collider : Component {
        public bool isTrigger;
    }

    public class BoxCollider : Collider {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Contains(Vector3 p) {
            Vector3 d = p - (transform.position + center);
            return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2 && Math.Abs(d.z) <= size.z / 2;
        }

        // The distance along the ray at which it enters the box, or -1 if it misses.
        internal float Cast(Ray ray) {
            Vector3 c = transform.position + center;
            float near = 0.0f, far = float.MaxValue;
            float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] h = { size.x / 2, size.y / 2, size.z / 2 };
            for (int i = 0; i < 3; i++) {
                if (Math.Abs(d[i]) < 1e-6f) {
                    if (Math.Abs(o[i]) > h[i]) {
                        return -1;
                    }
                } else {
                    float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
            }
            return near <= far ? near : -1;
        }
    }

    public class Collision {
        public GameObject gameObject;
    }

    public class Camera : Behaviour {
        public static Camera main {
            get { return Host.Active<Camera>().FirstOrDefault(c => c.enabled); }
        }

        // A screen point lies one to one on the camera's own x and y; the ray runs along its forward.
        public Ray ScreenPointToRay(Vector3 point) {
            return new Ray(transform.position + transform.rotation * new Vector3(point.x, point.y, 0), transform.rotation * Vector3.forward);
        }
    }

    public static class Physics {
        const float GRAVITY = 9.81f;

        public static bool Raycast(Ray ray, out RaycastHit hit) {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (BoxCollider box in Host.Active<BoxCollider>()) {
                float distance = box.Cast(ray);
                if (distance >= 0 && distance < hit.distance) {
                    hit.collider = box;
                    hit.distance = distance;
                }
            }
            return hit.collider != null;
        }

        // Moves each free body by its velocity, then sends the messages of the boxes it entered or left.
        internal static void Step() {
            float dt = Time.deltaTime;
            foreach (Rigidbody body in Host.Active<Rigidbody>()) {
                if (body.isKinematic) {
                    body.velocity = Vector3.zero;
                    continue;
                }
                if (body.useGravity) {
                    body.velocity.y -= GRAVITY * dt;
                }
                body.transform.position = body.transform.position + body.velocity * dt;
                List<Collider> inside = Host.Active<BoxCollider>().Where(b => b.gameObject != body.gameObject && b.Contains(body.transform.position)).ToList<Collider>();
                foreach (Collider c in inside.Except(body.touching)) {
                    if (c.isTrigger) {
                        Host.SendToAll(body.gameObject, "OnTriggerEnter", c);
                    } else {
                        Host.SendToAll(body.gameObject, "OnCollisionEnter", new Collision { gameObject = c.gameObject });
                    }
                }
                foreach (Collider c in body.touching.Except(inside).Where(c => c.isTrigger)) {
                    Host.SendToAll(body.gameObject, "OnTriggerExit", c);
                }
                body.touching = inside;
            }
        }
    }
}
