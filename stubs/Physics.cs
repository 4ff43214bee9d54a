// Stand-in for Unity's physics and cameras (UnityEngine): box colliders around an object's
// position, the character controller, trigger, collision and mouse-over messages, raycasts, and a
// plain orthographic camera looking straight down. No physics engine is rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box of the given size around the object's position.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);
        public Bounds bounds { get { return new Bounds(transform.position, size); } }
        internal bool isActive { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class CharacterController : Collider
    {
        /// <summary>Moves by speed times the frame time; y is ignored.</summary>
        public void SimpleMove(Vector3 speed) { transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime; }
    }

    public class Rigidbody : Component { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Active() { return Engine.objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.isActive).ToList(); }

        /// <summary>Sends the enter messages of the overlaps that began and the trigger exits of
        /// those that ended, then OnMouseOver to the collider under the mouse.</summary>
        internal static void Step()
        {
            List<Collider> colliders = Active();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].bounds.Intersects(colliders[j].bounds))
                        now.Add((colliders[i], colliders[j]));
            foreach ((Collider a, Collider b) in contacts.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)).ToList())
            {
                Send(a, "OnTriggerExit", b);
                Send(b, "OnTriggerExit", a);
            }
            foreach ((Collider a, Collider b) in now.Where(p => !contacts.Contains(p)).ToList())
            {
                if (!a.isActive || !b.isActive) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter", b);
                    Send(b, "OnTriggerEnter", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    Send(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
            RaycastHit hit;
            if (Camera.main != null && Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                foreach (MonoBehaviour b in hit.collider.gameObject.components.OfType<MonoBehaviour>().ToList())
                    b.Send("OnMouseOver");
        }

        static void Send(Collider to, string message, object other)
        {
            if (to.destroyed || to.gameObject.destroyed || !to.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                b.Send(message, other);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit); }

        /// <summary>The nearest collider along the ray; one that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider c in Active().Where(c => !c.bounds.Contains(origin)))
            {
                Bounds box = c.bounds;
                float near = 0, far = float.MaxValue;
                float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
                float[] lo = { box.min.x, box.min.y, box.min.z }, hi = { box.max.x, box.max.y, box.max.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (d[i] == 0)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) near = float.MaxValue;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < nearest)
                {
                    nearest = near;
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }
    }

    /// <summary>A plain orthographic camera looking straight down: screen x runs along world x,
    /// screen y along world z.</summary>
    public class Camera : Behaviour
    {
        /// <summary>Half the height of the view, in world units.</summary>
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        public Ray ScreenPointToRay(Vector3 point)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 origin = transform.position + new Vector3((point.x - Screen.width / 2f) * unit, 0, (point.y - Screen.height / 2f) * unit);
            return new Ray(origin, new Vector3(0, -1, 0));
        }
    }
}
