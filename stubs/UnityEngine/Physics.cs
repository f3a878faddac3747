// Stand-in for the game engine, not the engine itself: 2D colliders with trigger enters, the
// raycasts that the pointer uses, and particle systems whose particles hit colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 center => new Vector2(transform.position.x + offset.x, transform.position.y + offset.y);

        /// <summary>The collider's vertical extent on the line x, if it reaches that line.</summary>
        internal abstract bool SpanAt(float x, out float low, out float high);

        internal abstract float DistanceTo(Vector2 point);

        internal bool Contains(Vector2 point) => DistanceTo(point) <= 0f;

        internal static bool Overlap(Collider2D a, Collider2D b) =>
            a is CircleCollider2D ca ? b.DistanceTo(ca.center) <= ca.radius
            : b is CircleCollider2D cb ? a.DistanceTo(cb.center) <= cb.radius
            : ((BoxCollider2D)a).Reaches((BoxCollider2D)b);
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override bool SpanAt(float x, out float low, out float high)
        {
            low = center.y - size.y / 2f;
            high = center.y + size.y / 2f;
            return Math.Abs(x - center.x) <= size.x / 2f;
        }

        internal override float DistanceTo(Vector2 point)
        {
            var dx = Math.Max(Math.Abs(point.x - center.x) - size.x / 2f, 0f);
            var dy = Math.Max(Math.Abs(point.y - center.y) - size.y / 2f, 0f);
            return new Vector2(dx, dy).magnitude;
        }

        internal bool Reaches(BoxCollider2D other) =>
            Math.Abs(center.x - other.center.x) <= (size.x + other.size.x) / 2f &&
            Math.Abs(center.y - other.center.y) <= (size.y + other.size.y) / 2f;
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool SpanAt(float x, out float low, out float high)
        {
            var theDx = x - center.x;
            var theHalf = MathF.Sqrt(Math.Max(radius * radius - theDx * theDx, 0f));
            low = center.y - theHalf;
            high = center.y + theHalf;
            return Math.Abs(theDx) <= radius;
        }

        internal override float DistanceTo(Vector2 point) => Math.Max((point - center).magnitude - radius, 0f);
    }

    public class Collider : Component { }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics2D
    {
        private static readonly HashSet<(int, int)> itsIgnored = new HashSet<(int, int)>();
        private static HashSet<(Collider2D, Collider2D)> itsTouching = new HashSet<(Collider2D, Collider2D)>();

        internal static IEnumerable<Collider2D> Colliders() =>
            Engine.live.OfType<Collider2D>().Where(Engine.Runs);

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) itsIgnored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
            else itsIgnored.Remove((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
        }

        /// <summary>With a zero direction, the collider under the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = Colliders().FirstOrDefault(c => c.Contains(origin)) };

        /// <summary>OnTriggerEnter2D goes to both objects when two colliders, one a trigger, start to overlap.</summary>
        internal static void Simulate()
        {
            // No Rigidbody2D is needed for trigger messages here, unlike Unity, where one of the
            // two objects must carry one; this stub also never sends OnTriggerStay2D or
            // OnTriggerExit2D.
            var theColliders = Colliders().ToArray();
            var theNow = new HashSet<(Collider2D, Collider2D)>();
            var theEnters = new List<(Collider2D, Collider2D)>();
            for (var i = 0; i < theColliders.Length; i++)
                for (var j = i + 1; j < theColliders.Length; j++)
                {
                    var a = theColliders[i];
                    var b = theColliders[j];
                    var theLayers = (Math.Min(a.gameObject.layer, b.gameObject.layer), Math.Max(a.gameObject.layer, b.gameObject.layer));
                    if ((a.isTrigger || b.isTrigger) && !itsIgnored.Contains(theLayers) && Collider2D.Overlap(a, b))
                    {
                        theNow.Add((a, b));
                        if (!itsTouching.Contains((a, b))) theEnters.Add((a, b));
                    }
                }
            itsTouching = theNow;
            foreach (var (a, b) in theEnters)
            {
                if (!a || !b) continue;
                a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void Reset()
        {
            itsIgnored.Clear();
            itsTouching.Clear();
        }
    }

    /// <summary>The scene has no 3D colliders, so a 3D ray finds nothing.</summary>
    public static class Physics
    {
        /// <summary>
        /// Always false with a default hit, whatever the ray; Unity would test the scene's 3D
        /// colliders.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            return false;
        }
    }

    public sealed class ParticleSystem : Component
    {
        private float itsLifetime = 1f;
        private float itsSpeed = 5f;
        private float itsDuration = 5f;
        private bool itsLoop = true;
        private Color itsColor = Color.white;
        private float itsRate = 10f;
        private bool itsCollision;
        private bool itsPlaying;
        private float itsStartTime;
        private float itsDue;

        internal sealed class Particle
        {
            public ParticleSystem emitter;
            public float x, y, left;
        }
        internal static readonly List<Particle> flying = new List<Particle>();

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public CollisionModule collision => new CollisionModule(this);

        /// <summary>A system that does not loop stops by itself after its duration.</summary>
        public bool isPlaying => itsPlaying && (itsLoop || Time.time < itsStartTime + itsDuration);

        public void Play()
        {
            itsPlaying = true;
            itsStartTime = Time.time;
        }

        public void Stop() => itsPlaying = false;

        /// <summary>
        /// A playing system with collision on emits at its rate; each particle flies up and reaches
        /// speed x lifetime, and the first enabled collider in its path gets OnParticleCollision.
        /// </summary>
        internal static void Simulate()
        {
            // Only systems with collision on emit here; Unity emits particles whether or not
            // collision is enabled.
            foreach (var theSystem in Engine.live.OfType<ParticleSystem>().Where(s => Engine.Runs(s) && s.isPlaying && s.itsCollision))
            {
                theSystem.itsDue += theSystem.itsRate * Time.deltaTime;
                for (; 1f <= theSystem.itsDue; theSystem.itsDue--)
                {
                    var thePosition = theSystem.transform.position;
                    flying.Add(new Particle { emitter = theSystem, x = thePosition.x, y = thePosition.y, left = theSystem.itsSpeed * theSystem.itsLifetime });
                }
            }
            var theColliders = Physics2D.Colliders().ToArray();
            foreach (var theParticle in flying.ToArray())
            {
                // Particles here always move straight up along +y, and startColor has no effect,
                // whereas in Unity the shape module sets their directions.
                var theStep = Math.Min(theParticle.emitter.itsSpeed * Time.deltaTime, theParticle.left);
                var theTop = theParticle.y + theStep;
                Collider2D theHit = null;
                var theHitY = theTop;
                foreach (var theCollider in theColliders)
                    if (theCollider.SpanAt(theParticle.x, out var theLow, out var theHigh) && theLow <= theHitY && theParticle.y <= theHigh)
                    {
                        theHit = theCollider;
                        theHitY = Math.Max(theLow, theParticle.y);
                    }
                theParticle.y = theTop;
                theParticle.left -= theStep;
                if (theHit || theParticle.left <= 0f) flying.Remove(theParticle);
                // Only the hit object gets OnParticleCollision here; Unity also calls it on the
                // particle system's own object, with the hit object as the argument.
                if (theHit && theParticle.emitter) theHit.gameObject.SendMessage("OnParticleCollision", theParticle.emitter.gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }

        public struct MainModule
        {
            private readonly ParticleSystem itsSystem;
            internal MainModule(ParticleSystem theSystem) { itsSystem = theSystem; }
            public float startLifetimeMultiplier { get => itsSystem.itsLifetime; set => itsSystem.itsLifetime = value; }
            public float startSpeed { get => itsSystem.itsSpeed; set => itsSystem.itsSpeed = value; }
            public float duration { get => itsSystem.itsDuration; set => itsSystem.itsDuration = value; }
            public bool loop { get => itsSystem.itsLoop; set => itsSystem.itsLoop = value; }
            public MinMaxGradient startColor { get => new MinMaxGradient(itsSystem.itsColor); set => itsSystem.itsColor = value.color; }
        }

        public struct MinMaxGradient
        {
            public Color color { get; set; }
            public MinMaxGradient(Color color) { this.color = color; }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem itsSystem;
            internal EmissionModule(ParticleSystem theSystem) { itsSystem = theSystem; }
            public float rateOverTimeMultiplier { get => itsSystem.itsRate; set => itsSystem.itsRate = value; }
        }

        public struct CollisionModule
        {
            private readonly ParticleSystem itsSystem;
            internal CollisionModule(ParticleSystem theSystem) { itsSystem = theSystem; }
            public bool enabled { get => itsSystem.itsCollision; set => itsSystem.itsCollision = value; }
        }
    }
}
