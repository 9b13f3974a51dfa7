// Stand-in for Unity's Coroutine (UnityEngine): plain engine for running the scripts without Unity.
using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        IEnumerator routine;
        internal bool done;
        int resumeFrame;
        double resumeTime = -1;
        Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        // yield null (or anything else): next frame; WaitForSeconds: after that game time; a Coroutine or IEnumerator: when it ends.
        internal bool Ready
        {
            get { return Host.frame >= resumeFrame && (resumeTime < 0 || Time.exactTime >= resumeTime) && (waitFor == null || waitFor.done); }
        }

        internal void Advance()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e)
            {
                Console.Error.WriteLine("Exception in coroutine of " + owner.GetType().Name + ": " + e);
                more = false;
            }
            if (!more) { done = true; return; }
            object y = routine.Current;
            resumeFrame = Host.frame + 1;
            resumeTime = -1;
            waitFor = null;
            if (y is WaitForSeconds w) resumeTime = Time.exactTime + w.seconds - 1e-6;
            else if (y is Coroutine c) waitFor = c;
            else if (y is IEnumerator e) waitFor = owner.StartCoroutine(e);
        }
    }
}
