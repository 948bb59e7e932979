// Plain stand-in for DOTween's sequences: callbacks and intervals that run in order as frame
// time passes.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Sequence> playing = new List<Sequence>();

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            playing.Add(sequence);
            return sequence;
        }

        public static bool IsPlaying
        {
            get { return playing.Count > 0; }
        }

        // Called once a frame by the engine stand-in.
        public static void Tick(float deltaTime)
        {
            foreach (Sequence sequence in playing.ToArray())
            {
                if (sequence.Advance(deltaTime))
                {
                    playing.Remove(sequence);
                }
            }
        }
    }

    public class Sequence
    {
        readonly List<KeyValuePair<float, Action>> callbacks = new List<KeyValuePair<float, Action>>();
        float duration;
        float elapsed;
        int next;

        public Sequence AppendCallback(Action callback)
        {
            callbacks.Add(new KeyValuePair<float, Action>(duration, callback));
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        // Runs the callbacks whose time has come; true once the whole sequence has played.
        internal bool Advance(float deltaTime)
        {
            elapsed += deltaTime;
            while (next < callbacks.Count && callbacks[next].Key <= elapsed)
            {
                callbacks[next++].Value();
            }
            return next == callbacks.Count && duration <= elapsed;
        }
    }
}
