// Stand-in for Unity: MonoBehaviour, coroutines and yield instructions. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledState, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string where;
        internal bool done;
        internal object wait;
        internal double resumeAt;
        internal int lastFrame;
    }

    // Runs coroutines: the first step at once, the rest once a frame after Update.
    internal static class Coroutines
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.go.Live || !owner.go.ActiveInHierarchy)
            {
                Host.Logs.Add("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            string n = routine.GetType().Name;
            int a = n.IndexOf('<'), b = n.IndexOf('>');
            var co = new Coroutine { routine = routine, owner = owner, where = (routine.GetType().DeclaringType ?? owner.GetType()).Name + "." + (a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n) };
            running.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.lastFrame = Host.frame;
            co.wait = null;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Host.Report(e, co.where); more = false; }
            if (!more) { Finish(co); return; }
            // Any other yielded value, null included, resumes on the next frame after Update.
            // Unity resumes end-of-frame and fixed-update waits at those points instead.
            switch (co.routine.Current)
            {
                case WaitForSeconds w: co.wait = w; co.resumeAt = Host.now + w.seconds; break;
                case Coroutine c: co.wait = c; break;
                case IEnumerator inner: co.wait = Start(co.owner, inner); break;
                case AsyncOperation op: co.wait = op; break;
            }
        }

        static void Finish(Coroutine co) { co.done = true; running.Remove(co); }

        internal static void Step()
        {
            foreach (var co in running.ToArray())
            {
                if (co.done || co.lastFrame == Host.frame) continue;
                var g = co.owner.go;
                if (co.owner.destroyed || !g.Live || !g.ActiveInHierarchy) { Finish(co); continue; }
                if (co.wait is WaitForSeconds && Host.now + 1e-9 < co.resumeAt) continue;
                if (co.wait is Coroutine c && !c.done) continue;
                if (co.wait is AsyncOperation op && !op.done) continue;
                Advance(co);
            }
        }

        internal static void StopFor(MonoBehaviour mb)
        {
            foreach (var co in running.ToArray()) if (ReferenceEquals(co.owner, mb)) Finish(co);
        }
    }
}
