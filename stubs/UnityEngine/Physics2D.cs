// A plain stand-in for the engine's 2D physics: bodies integrated each fixed step, colliders taken as
// axis-aligned boxes, solid overlaps pushed apart, trigger messages, layer ignores and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Rigidbody2D : Component
    {
        internal Vector2 force;
        public Vector2 velocity { get; set; }
        /// <summary>
        /// Mass is fixed at 1 and has no setter, whereas Unity lets scripts set it; every force and
        /// impulse here acts as on a unit mass.
        /// </summary>
        public float mass { get; } = 1f;
        public bool isKinematic { get; set; }
        public float gravityScale { get; set; } = 1f;
        /// <summary>
        /// No rotation is simulated in this stub, so this flag changes nothing; in Unity it keeps
        /// the body from turning under torque and contacts.
        /// </summary>
        public bool freezeRotation { get; set; }

        // Force is spread over the next step (F/m*dt); Impulse changes velocity at once (F/m).
        // A kinematic body takes no forces.
        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            if (mode == ForceMode2D.Impulse) velocity = new Vector2(velocity.x + f.x / mass, velocity.y + f.y / mass);
            else force = new Vector2(force.x + f.x, force.y + f.y);
        }
    }

    internal struct Box
    {
        public float x0, y0, x1, y1;
        public Box(float x0, float y0, float x1, float y1) { this.x0 = x0; this.y0 = y0; this.x1 = x1; this.y1 = y1; }
        public bool Overlaps(Box b) { return x0 < b.x1 && b.x0 < x1 && y0 < b.y1 && b.y0 < y1; }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        // The body on this object or the nearest parent.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        public Bounds bounds
        {
            get
            {
                Box b = WorldBox();
                return new Bounds(new Vector3((b.x0 + b.x1) / 2f, (b.y0 + b.y1) / 2f, transform.position.z),
                    new Vector3(b.x1 - b.x0, b.y1 - b.y0, 0f));
            }
        }

        // Extent around the offset point, already scaled.
        internal abstract void Extents(float sx, float sy, out float x0, out float y0, out float x1, out float y1);

        // World box: position + offset scaled by lossyScale; rotation ignored.
        internal Box WorldBox()
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y;
            Extents(s.x, s.y, out float x0, out float y0, out float x1, out float y1);
            return new Box(cx + x0, cy + y0, cx + x1, cy + y1);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override void Extents(float sx, float sy, out float x0, out float y0, out float x1, out float y1)
        {
            float hx = Math.Abs(size.x * sx) / 2f, hy = Math.Abs(size.y * sy) / 2f;
            x0 = -hx; y0 = -hy; x1 = hx; y1 = hy;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override void Extents(float sx, float sy, out float x0, out float y0, out float x1, out float y1)
        {
            // The circle is handled as its bounding square, so near the square's corners it
            // overlaps, blocks and is hit by rays where a Unity circle of the same radius would
            // not.
            float r = radius * Math.Max(Math.Abs(sx), Math.Abs(sy));
            x0 = -r; y0 = -r; x1 = r; y1 = r;
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        Vector2[] pts = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        public Vector2[] points
        {
            get { return (Vector2[])pts.Clone(); }
            set { pts = (Vector2[])value.Clone(); }
        }

        internal override void Extents(float sx, float sy, out float x0, out float y0, out float x1, out float y1)
        {
            x0 = y0 = float.PositiveInfinity; x1 = y1 = float.NegativeInfinity;
            foreach (Vector2 q in pts)
            {
                x0 = Math.Min(x0, q.x * sx); x1 = Math.Max(x1, q.x * sx);
                y0 = Math.Min(y0, q.y * sy); y1 = Math.Max(y1, q.y * sy);
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; }
        public Vector2 point { get; }
        public float distance { get; }

        internal RaycastHit2D(Collider2D c, Vector2 p, float d) { collider = c; point = p; distance = d; }

        public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
    }

    public struct LayerMask
    {
        /// <summary>
        /// Layer names come from this fixed table, not from the project's layer settings as in
        /// Unity, so a name missing here gives -1 from NameToLayer and adds nothing in GetMask.
        /// </summary>
        static readonly string[] names =
            { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Player", "Ground", "RoomForCam" };

        int mask;

        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int v) { return new LayerMask { mask = v }; }

        public static int NameToLayer(string name) { return Array.IndexOf(names, name); }

        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public static class Physics2D
    {
        internal static readonly bool[,] ignored = new bool[32, 32];

        /// <summary>
        /// Gravity is fixed and read-only here, while Unity lets scripts change it.
        /// </summary>
        public static Vector2 gravity { get; } = new Vector2(0f, -9.81f);

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored[layer1, layer2]; }

        // Nearest solid collider on the mask; a ray starting inside one hits it at distance 0.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            float dx = len > 0f ? direction.x / len : 0f, dy = len > 0f ? direction.y / len : 0f;
            RaycastHit2D best = default(RaycastHit2D);
            float bestT = float.PositiveInfinity;
            foreach (Collider2D c in Engine.AllComponents<Collider2D>())
            {
                // Trigger colliders are always skipped here; Unity's raycasts hit them too while
                // Physics2D.queriesHitTriggers is on, which is its default.
                if (!c.enabled || c.isTrigger || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Box b = c.WorldBox();
                float t0 = 0f, t1 = distance;
                if (!Slab(origin.x, dx, b.x0, b.x1, ref t0, ref t1) || !Slab(origin.y, dy, b.y0, b.y1, ref t0, ref t1)) continue;
                if (t0 < bestT)
                {
                    bestT = t0;
                    best = new RaycastHit2D(c, new Vector2(origin.x + dx * t0, origin.y + dy * t0), t0);
                }
            }
            return best;
        }

        static bool Slab(float o, float d, float lo, float hi, ref float t0, ref float t1)
        {
            if (d == 0f) return o >= lo && o <= hi;
            float a = (lo - o) / d, b = (hi - o) / d;
            if (a > b) { float t = a; a = b; b = t; }
            t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
            return t0 <= t1;
        }
    }

    internal static class Physics2DWorld
    {
        const float Eps = 1e-4f;

        struct Contact { public Collider2D a, b; public GameObject ga, gb, ba, bb; }

        static Dictionary<(int, int), Contact> contacts = new Dictionary<(int, int), Contact>();

        internal static void Reset()
        {
            Array.Clear(Physics2D.ignored, 0, Physics2D.ignored.Length);
            contacts.Clear();
        }

        static bool Live(Collider2D c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

        internal static void Step(float dt)
        {
            var cols = Engine.AllComponents<Collider2D>().Where(Live).Select(c => (c: c, rb: c.attachedRigidbody)).ToList();
            // Bodies are moved and pushed out one after another in component order, unlike Unity's
            // solver, which handles the contacts of a step together, so with touching or stacked
            // bodies the result can depend on that order; solid contacts also send none of Unity's
            // OnCollisionEnter2D, Stay or Exit messages, only the trigger messages below.
            foreach (Rigidbody2D body in Engine.AllComponents<Rigidbody2D>().ToList())
            {
                if (body == null || !body.gameObject.activeInHierarchy) continue;
                Vector2 v = body.velocity;
                if (!body.isKinematic)
                {
                    Vector2 g = Physics2D.gravity;
                    v = new Vector2(v.x + (g.x * body.gravityScale + body.force.x / body.mass) * dt,
                        v.y + (g.y * body.gravityScale + body.force.y / body.mass) * dt);
                }
                body.force = new Vector2(0f, 0f);
                body.velocity = v;
                float dx = v.x * dt, dy = v.y * dt;
                if (body.isKinematic) { Shift(body, 0, dx); Shift(body, 1, dy); continue; }
                var own = cols.Where(p => p.rb == body && !p.c.isTrigger).Select(p => p.c).ToList();
                var solids = cols.Where(p => p.rb != body && !p.c.isTrigger).Select(p => p.c).ToList();
                // Move one axis at a time, so resting on a floor never catches on the seams between boxes.
                Shift(body, 0, dx); Resolve(body, own, solids, 0, dx);
                Shift(body, 1, dy); Resolve(body, own, solids, 1, dy);
            }
            Triggers(cols);
        }

        static void Shift(Rigidbody2D body, int axis, float d)
        {
            if (d == 0f) return;
            Vector3 p = body.transform.position;
            body.transform.position = axis == 0 ? new Vector3(p.x + d, p.y, p.z) : new Vector3(p.x, p.y + d, p.z);
        }

        // Pushes the body's solid colliders out of the others: along the axis just moved when that move
        // made the overlap, else along the axis of least penetration; the velocity into the blocker is zeroed.
        static void Resolve(Rigidbody2D body, List<Collider2D> own, List<Collider2D> solids, int axis, float d)
        {
            foreach (Collider2D a in own)
                foreach (Collider2D b in solids)
                {
                    if (Physics2D.GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    Box A = a.WorldBox(), B = b.WorldBox();
                    float negX = A.x1 - B.x0, posX = B.x1 - A.x0, negY = A.y1 - B.y0, posY = B.y1 - A.y0;
                    if (Math.Min(negX, posX) <= Eps || Math.Min(negY, posY) <= Eps) continue;
                    int ax; float push;
                    float prev = axis == 0 ? Math.Min(negX - d, posX + d) : Math.Min(negY - d, posY + d);
                    if (d != 0f && prev <= Eps)
                    {
                        ax = axis;
                        push = d > 0f ? -(axis == 0 ? negX : negY) : (axis == 0 ? posX : posY);
                    }
                    else
                    {
                        ax = 0; push = -negX;
                        if (posX < Math.Abs(push)) push = posX;
                        if (negY < Math.Abs(push)) { ax = 1; push = -negY; }
                        if (posY < Math.Abs(push)) { ax = 1; push = posY; }
                    }
                    Shift(body, ax, push);
                    Vector2 v = body.velocity;
                    float va = ax == 0 ? v.x : v.y;
                    if (va * push < 0f) body.velocity = ax == 0 ? new Vector2(0f, v.y) : new Vector2(v.x, 0f);
                }
        }

        static (int, int) Key(Collider2D a, Collider2D b)
        {
            int i = a.GetInstanceID(), j = b.GetInstanceID();
            return i < j ? (i, j) : (j, i);
        }

        // Enter on the first step of overlap, Stay while it lasts, Exit when it ends or a side is gone.
        static void Triggers(List<(Collider2D c, Rigidbody2D rb)> cols)
        {
            var now = new Dictionary<(int, int), Contact>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var (a, ra) = cols[i];
                    var (b, rb) = cols[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (ra == null && rb == null || ra == rb) continue;
                    if (Physics2D.GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    if (!a.WorldBox().Overlaps(b.WorldBox())) continue;
                    now[Key(a, b)] = new Contact
                    {
                        a = a, b = b, ga = a.gameObject, gb = b.gameObject,
                        ba = ra != null ? ra.gameObject : null, bb = rb != null ? rb.gameObject : null
                    };
                }
            var prev = contacts;
            contacts = now;
            foreach (var kv in prev)
                if (!now.ContainsKey(kv.Key)) Send(kv.Value, "OnTriggerExit2D");
            foreach (var key in now.Keys.ToList())
            {
                Contact k = now[key];
                bool was = prev.ContainsKey(key);
                if (Live(k.a) && Live(k.b)) Send(k, was ? "OnTriggerStay2D" : "OnTriggerEnter2D");
                else
                {
                    // A handler earlier in this step switched a side off.
                    contacts.Remove(key);
                    if (was) Send(k, "OnTriggerExit2D");
                }
            }
        }

        static void Send(Contact k, string msg)
        {
            To(k.ga, msg, k.b);
            if (k.ba != null && k.ba != k.ga) To(k.ba, msg, k.b);
            To(k.gb, msg, k.a);
            if (k.bb != null && k.bb != k.gb) To(k.bb, msg, k.a);
        }

        static void To(GameObject go, string msg, Collider2D other)
        {
            if (go != null && go.activeInHierarchy) Engine.SendMessage(go, msg, other);
        }
    }
}
