// Stand-in for the Spine runtime (Spine, Spine.Unity), a skeleton renderer that is not rebuilt: an
// animation plays by name on placeholder skeleton data, and a non-looping one ends after its duration
// and raises the events that data gives it.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

    public class EventData
    {
        public string Name { get; private set; }

        public EventData(string name) { Name = name; }
    }

    public class Event
    {
        public EventData Data { get; private set; }

        public Event(EventData data) { Data = data; }
    }

    public class AnimationState
    {
        public event EventDelegate Event;

        internal void Raise(string name)
        {
            if (Event != null)
                Event(this, 0, new Event(new EventData(name)));
        }
    }

    public class Skeleton
    {
        public Color Color { get; private set; } = Color.white;

        public void SetColor(Color color) { Color = color; }
    }

    // Placeholder data: how long an animation lasts and the events raised when it ends.
    public class Animation
    {
        public float Duration { get; private set; }
        public string[] Events { get; private set; }

        public Animation(float duration, params string[] events)
        {
            Duration = duration;
            Events = events;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : Object
    {
        public readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string AnimationName;
        public bool loop;
        float time;
        bool ended;

        public Skeleton Skeleton { get; private set; } = new Skeleton();
        public AnimationState state { get; private set; } = new AnimationState();

        // Restarts the animation on a fresh skeleton and state, as the runtime rebuilds them.
        public void Reset()
        {
            Skeleton = new Skeleton();
            state = new AnimationState();
            time = 0;
            ended = false;
        }

        void Update()
        {
            if (ended || loop || skeletonDataAsset == null || AnimationName == null
                || !skeletonDataAsset.animations.TryGetValue(AnimationName, out Animation animation))
                return;
            time += Time.deltaTime;
            if (time >= animation.Duration)
            {
                ended = true;
                foreach (string e in animation.Events)
                    state.Raise(e);
            }
        }
    }
}
