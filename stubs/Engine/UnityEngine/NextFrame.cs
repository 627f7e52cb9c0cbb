// Stand-in plumbing for the plugin stand-ins (ads, store): runs a callback once on the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class NextFrame
    {
        private static List<KeyValuePair<int, Action>> _pending = new List<KeyValuePair<int, Action>>();

        static NextFrame()
        {
            Engine.Updated += Flush;
            Engine.Resetting += () => _pending.Clear();
        }

        // Runs the action at the end of the next frame (never the frame it was asked in).
        public static void Run(Action action)
        {
            _pending.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
        }

        private static void Flush()
        {
            List<KeyValuePair<int, Action>> due = _pending.FindAll(p => p.Key < Time.frameCount);
            if (due.Count == 0)
            {
                return;
            }
            _pending.RemoveAll(p => p.Key < Time.frameCount);
            foreach (KeyValuePair<int, Action> p in due)
            {
                p.Value();
            }
        }
    }
}
