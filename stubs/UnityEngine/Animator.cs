// Stand-in for Unity's Animator and 2D physics. Clips are assets the scripts do not hold, so each
// scene gives its Animators the states the scripts play or set: a name, a length, an optional default
// (plays when the object becomes active), an optional parameter condition and the animation events
// (a method name at a time, delivered like SendMessage). 2D: box triggers and a moving body.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public class State
        {
            public string name;
            public float length;
            public bool isDefault;
            public string parameter;
            public int value;
            public List<(float time, string method)> events = new List<(float, string)>();
        }

        public float speed { get; set; } = 1f;
        List<State> states = new List<State>();
        [NonSerialized] Dictionary<string, int> parameters = new Dictionary<string, int>();
        State current;
        float time;

        /// <summary>The state playing now, or null once it has ended.</summary>
        public string currentState => current?.name;

        /// <summary>Scene setup: adds a state with the events its clip sends.</summary>
        public Animator AddState(string name, float length, params (float time, string method)[] events)
        {
            states.Add(new State { name = name, length = length, events = events.OrderBy(e => e.time).ToList() });
            return this;
        }

        /// <summary>Scene setup: the last added state plays whenever the object becomes active.</summary>
        public Animator AsDefault() { states.Last().isDefault = true; return this; }

        /// <summary>Scene setup: the last added state starts when the parameter is set to value.</summary>
        public Animator When(string parameter, int value) { states.Last().parameter = parameter; states.Last().value = value; return this; }

        public void Play(string stateName)
        {
            State s = states.FirstOrDefault(x => x.name == stateName);
            if (s == null) { Debug.LogError($"Animator on {gameObject.name} has no state {stateName}"); return; }
            current = s;
            time = -1e-4f;
        }

        public void SetBool(string name, bool value) => SetInteger(name, value ? 1 : 0);

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
            State s = states.FirstOrDefault(x => x.parameter == name && x.value == value);
            if (s != null && s != current) Play(s.name);
        }

        internal void PlayDefault()
        {
            State s = states.FirstOrDefault(x => x.isDefault);
            if (s != null) Play(s.name);
        }

        internal void Tick(float dt)
        {
            if (!enabled || current == null || !gameObject.activeInHierarchy) return;
            State s = current;
            float from = time;
            time += dt * speed;
            foreach (var e in s.events)
            {
                if (e.time <= from || e.time > time) continue;
                Engine.Send(gameObject, e.method, null, true);
                if (current != s || destroyed) return;
            }
            if (time >= s.length && current == s) current = null;
        }
    }

    public enum ForceMode2D { Force, Impulse }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(100, 100);
        public Vector2 offset { get; set; }

        internal bool Overlaps(BoxCollider2D other)
        {
            (Vector3 c1, Vector3 h1) = Box();
            (Vector3 c2, Vector3 h2) = other.Box();
            return Math.Abs(c1.x - c2.x) < h1.x + h2.x && Math.Abs(c1.y - c2.y) < h1.y + h2.y;
        }

        (Vector3 center, Vector3 half) Box()
        {
            Vector3 s = transform.lossyScale;
            Vector3 center = transform.position + Vector3.Scale(offset, s);
            return (center, new Vector3(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2, 0));
        }
    }

    /// <summary>No gravity: the body moves by its velocity each frame.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float mass { get; set; } = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * ((mode == ForceMode2D.Impulse ? 1f : Time.deltaTime) / mass);
    }
}
