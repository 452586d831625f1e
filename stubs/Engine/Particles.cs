// Stand-in for the Unity engine: ParticleSystem (no particles drawn; played particles "land" once), its renderer and collision events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A colour for new particles; a plain Color converts to it.</summary>
    [Serializable]
    public struct MinMaxGradient
    {
        public Color color;

        public MinMaxGradient(Color color) { this.color = color; }

        public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
    }

    /// <summary>Where a particle met something.</summary>
    public struct ParticleCollisionEvent
    {
        public Vector3 intersection { get; internal set; }
    }

    /// <summary>
    /// A particle effect without particles. Play starts a cycle of main.duration seconds (scaled time): LandDelay
    /// seconds in (or at the end of a shorter cycle), the particles land: OnParticleCollision (with this object as
    /// the GameObject argument when the method takes one) goes to the scripts on its own object, with one
    /// ParticleCollisionEvent at its position. A looping system starts a new cycle after each; another stops.
    /// </summary>
    public class ParticleSystem : Component
    {
        /// <summary>Scaled seconds from the start of a cycle until its particles land.</summary>
        public const float LandDelay = 0.3f;

        /// <summary>The main module: writes go straight to its system.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public MinMaxGradient startColor { get => system.color; set => system.color = value; }
            public float duration { get => system.duration; set => system.duration = value; }
            public bool loop { get => system.loop; set => system.loop = value; }
        }

        MinMaxGradient color = new MinMaxGradient(Color.white);
        float duration = 1f;
        bool loop;
        bool playing, landed;
        float time;
        List<ParticleCollisionEvent> events = new List<ParticleCollisionEvent>();

        public MainModule main => new MainModule(this);
        public bool playOnAwake { get; set; } = true;
        public Color startColor { get => color.color; set => color.color = value; }

        /// <summary>Starts this system and, by default, those on its active children.</summary>
        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Family(withChildren))
            {
                if (!ps.gameObject.activeInHierarchy) continue;
                if (!ps.playing)
                {
                    ps.time = 0f;
                    ps.landed = false;
                }
                ps.playing = true;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Family(withChildren)) ps.playing = false;
        }

        public void Clear(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Family(withChildren)) ps.landed = true;
        }

        IEnumerable<ParticleSystem> Family(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        /// <summary>The events of the last landing: one at the system's position.</summary>
        internal int CollisionEvents(List<ParticleCollisionEvent> list)
        {
            list.Clear();
            list.AddRange(events);
            return events.Count;
        }

        void OnEnable()
        {
            if (playOnAwake) Play(false);
        }

        void OnDisable() => playing = false;

        void Update()
        {
            if (!playing) return;
            time += Time.deltaTime;
            if (!landed && time >= Math.Min(LandDelay, duration))
            {
                landed = true;
                Land();
            }
            if (time >= duration && playing)
            {
                if (loop)
                {
                    time -= duration;
                    landed = false;
                }
                else
                {
                    playing = false;
                }
            }
        }

        void Land()
        {
            events = new List<ParticleCollisionEvent>
            {
                new ParticleCollisionEvent { intersection = transform.position },
            };
            foreach (Component c in gameObject.components.ToArray())
            {
                if (!c.destroyed && gameObject.activeInHierarchy) World.Send(c, "OnParticleCollision", gameObject);
            }
        }
    }

    public static class ParticlePhysicsExtensions
    {
        /// <summary>Fills the list with the system's last collision events and returns how many there are.</summary>
        public static int GetCollisionEvents(this ParticleSystem ps, GameObject go, List<ParticleCollisionEvent> collisionEvents) => ps.CollisionEvents(collisionEvents);
    }

    /// <summary>Draws a particle system; only its sorting is kept.</summary>
    public class ParticleSystemRenderer : Renderer
    {
    }
}
