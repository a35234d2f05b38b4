// Stand-in for the Unity engine's physics and animation components (UnityEngine): colliders are spheres of a radius
// the host sets, and an animation only records the clip it plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Rigidbody : Component { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class AnimationState
    {
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>The clip last played, for the host to show.</summary>
        public string playing { get; private set; }

        public void Play(string animation, PlayMode mode) => playing = animation;

        public AnimationState this[string name] => states.TryGetValue(name, out var state) ? state : states[name] = new AnimationState();
    }
}
