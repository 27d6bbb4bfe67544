// A small working replacement for the TouchScript gesture library, written from the game's callers:
// gesture components that recognise what the host's pointers (Input.pointers) do, frame by frame,
// and raise plain C# events with the gesture as sender. A gesture recognises whatever its handlers
// do: what switches a job off is the handler's enabled, whose OnDisable unsubscribes.
using System;
using UnityEngine;

namespace TouchScript { }
namespace TouchScript.Utils { }
namespace TouchScript.Gestures.TransformGestures { }

namespace TouchScript.Gestures
{
    /// <summary>Follows the pointers while exactly Count of them are down.</summary>
    public abstract class Gesture : MonoBehaviour
    {
        bool tracking, started;
        float last;

        protected abstract int Count { get; }
        protected virtual void Begin(Vector2[] p) { }
        protected abstract float Measure(Vector2[] p);
        /// <summary>The change from the last event's measure, and whether it is past the starting threshold.</summary>
        protected abstract (float change, bool moved) Change(float now, float last);
        protected abstract void Raise(float change, bool first);

        void Update()
        {
            Vector2[] p = Input.pointers;
            if (p.Length != Count) { tracking = started = false; return; }
            if (!tracking) { tracking = true; Begin(p); last = Measure(p); return; }
            float now = Measure(p);
            (float change, bool moved) = Change(now, last);
            if (!started && !moved || started && now == last) return;
            Raise(change, !started);
            started = true;
            last = now;
        }

        protected static float Length(Vector2 v) => MathF.Sqrt(v.x * v.x + v.y * v.y);
    }

    /// <summary>One pointer pressed and moved past 10 pixels: PanStarted, then Panned each frame it moves.</summary>
    public class PanGesture : Gesture
    {
        public event EventHandler<EventArgs> PanStarted, Panned;
        public Vector2 ScreenPosition { get; private set; }
        Vector2 pressed;

        protected override int Count => 1;

        protected override void Begin(Vector2[] p) => pressed = p[0];

        protected override float Measure(Vector2[] p)
        {
            ScreenPosition = p[0];
            return Length(p[0] - pressed);
        }

        protected override (float, bool) Change(float now, float last) => (now - last, now > 10);

        protected override void Raise(float change, bool first)
        {
            if (first) PanStarted?.Invoke(this, EventArgs.Empty);
            Panned?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Two pointers turning: RotateStarted, then Rotated with the change in degrees since the last event.</summary>
    public class RotateGesture : Gesture
    {
        public event EventHandler<EventArgs> RotateStarted, Rotated;
        public float DeltaRotation { get; private set; }

        protected override int Count => 2;
        protected override float Measure(Vector2[] p) => MathF.Atan2(p[1].y - p[0].y, p[1].x - p[0].x) * Mathf.Rad2Deg;

        protected override (float, bool) Change(float now, float last)
        {
            float d = (now - last + 540f) % 360f - 180f;
            return (d, Math.Abs(d) > 0.5f);
        }

        protected override void Raise(float change, bool first)
        {
            DeltaRotation = change;
            if (first) RotateStarted?.Invoke(this, EventArgs.Empty);
            Rotated?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Two pointers spreading or closing: ScaleStarted, then Scaled with the ratio of their distance to the last event's.</summary>
    public class ScaleGesture : Gesture
    {
        public event EventHandler<EventArgs> ScaleStarted, Scaled;
        public float DeltaScale { get; private set; }

        protected override int Count => 2;
        protected override float Measure(Vector2[] p) => Length(p[1] - p[0]);
        protected override (float, bool) Change(float now, float last) => (now / last, Math.Abs(now / last - 1) > 0.01f);

        protected override void Raise(float change, bool first)
        {
            DeltaScale = change;
            if (first) ScaleStarted?.Invoke(this, EventArgs.Empty);
            Scaled?.Invoke(this, EventArgs.Empty);
        }
    }
}
