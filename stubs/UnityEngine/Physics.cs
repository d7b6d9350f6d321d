// Stand-in for Unity's 2D physics, kept plain: gravity and velocity move bodies, a body is pushed
// out of a solid collider that has no body, and enter events go to both sides once per new
// overlap. Colliders are boxes; materials are held, not simulated.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class PhysicsMaterial2D : Object { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;

        /// <summary>A force acts for one 1/60 s step; an impulse at once.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * ((mode == ForceMode2D.Impulse ? 1 : 1 / 60f) / mass);
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
        /// <summary>
        /// Sizes and offsets ignore the transform's scale, while Unity scales a box collider by the
        /// object's lossy scale.
        /// </summary>
        internal virtual Vector2 Size => new Vector2(0, 0);
        internal Vector2 Center => (Vector2)transform.position + offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        const float Gravity = 9.81f, Contact = 0.01f;
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders(layerMask).FirstOrDefault(c =>
            {
                var d = new Vector2(point.x - Math.Clamp(point.x, c.Center.x - c.Size.x / 2, c.Center.x + c.Size.x / 2),
                                    point.y - Math.Clamp(point.y, c.Center.y - c.Size.y / 2, c.Center.y + c.Size.y / 2));
                return Vector2.SqrMagnitude(d) <= radius * radius;
            });

        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask) =>
            Colliders(layerMask).FirstOrDefault(c => Overlap(c, (pointA + pointB) * 0.5f,
                new Vector2(Math.Abs(pointA.x - pointB.x), Math.Abs(pointA.y - pointB.y)), 0));

        static IEnumerable<Collider2D> Colliders(int layerMask) =>
            Engine.Live<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);

        static bool Overlap(Collider2D c, Vector2 center, Vector2 size, float margin) =>
            Math.Abs(c.Center.x - center.x) <= (c.Size.x + size.x) / 2 + margin &&
            Math.Abs(c.Center.y - center.y) <= (c.Size.y + size.y) / 2 + margin;

        internal static void Step()
        {
            var colliders = Engine.Live<Collider2D>().Where(c => c.enabled).ToList();
            foreach (var body in Engine.Live<Rigidbody2D>())
            {
                body.velocity.y -= Gravity * body.gravityScale * Time.deltaTime;
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                var own = body.GetComponent<Collider2D>();
                if (own == null || own.isTrigger || !own.enabled) continue;
                // Only colliders without a body are solid, so two bodies pass through each other;
                // in Unity two non-trigger dynamic bodies collide.
                foreach (var wall in colliders.Where(w => !w.isTrigger && w.GetComponent<Rigidbody2D>() == null))
                    PushOut(body, own, wall);
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)
                        || !Overlap(a, b.Center, b.Size, Contact) || !now.Add((a, b)) || touching.Contains((a, b)))
                        continue;
                    // Only enter messages are sent; there is never a Stay or Exit message, which
                    // Unity does send.
                    if (a.isTrigger || b.isTrigger) { Tell(a, "OnTriggerEnter2D", b); Tell(b, "OnTriggerEnter2D", a); }
                    else { Tell(a, "OnCollisionEnter2D", new Collision2D { collider = b }); Tell(b, "OnCollisionEnter2D", new Collision2D { collider = a }); }
                }
            touching = now;
        }

        /// <summary>Moves the body out along the axis of least overlap and stops it on that axis.</summary>
        static void PushOut(Rigidbody2D body, Collider2D own, Collider2D wall)
        {
            Vector2 d = own.Center - wall.Center;
            float px = (own.Size.x + wall.Size.x) / 2 - Math.Abs(d.x), py = (own.Size.y + wall.Size.y) / 2 - Math.Abs(d.y);
            if (px <= 0 || py <= 0) return;
            if (py <= px)
            {
                body.transform.position += new Vector3(0, Math.Sign(d.y) * py, 0);
                if (body.velocity.y * d.y < 0) body.velocity.y = 0;
            }
            else
            {
                body.transform.position += new Vector3(Math.Sign(d.x) * px, 0, 0);
                if (body.velocity.x * d.x < 0) body.velocity.x = 0;
            }
        }

        /// <summary>Physics messages reach disabled scripts too, as in Unity.</summary>
        static void Tell(Collider2D c, string message, object arg)
        {
            foreach (var b in c.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, message, arg);
        }
    }
}
