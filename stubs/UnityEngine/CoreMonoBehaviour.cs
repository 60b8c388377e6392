// Stands in for the Unity engine: MonoBehaviour, coroutines, yield instructions and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal Routine routine;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal float loadProgress;
        internal bool done;
        public bool allowSceneActivation = true;
        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : loadProgress; } }
    }

    // One running coroutine: its enumerator, its owner and what it waits for.
    sealed class Routine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator body;
        internal Coroutine handle;
        internal bool finished;
        internal int readyFrame;
        internal float readyTime = float.MinValue;
        internal bool endOfFrame;
        internal Routine waitRoutine;
        internal AsyncOperation waitOperation;

        internal bool Ready(bool atEndOfFrame)
        {
            if (finished || endOfFrame != atEndOfFrame) return false;
            if (!atEndOfFrame && Time.frameCount < readyFrame) return false;
            if (Time.time < readyTime) return false;
            if (waitRoutine != null && !waitRoutine.finished) return false;
            if (waitOperation != null && !waitOperation.isDone) return false;
            return true;
        }

        // Runs the body to its next yield and records what the yield waits for.
        internal void Step()
        {
            endOfFrame = false;
            waitRoutine = null;
            waitOperation = null;
            readyTime = float.MinValue;
            bool more;
            try { more = body.MoveNext(); }
            catch (Exception e) { Player.Report(e); more = false; }
            if (!more || owner == null) { finished = true; Player.routines.Remove(this); return; }
            object y = body.Current;
            readyFrame = Time.frameCount + 1;
            if (y is WaitForSeconds) readyTime = Time.time + ((WaitForSeconds)y).seconds;
            else if (y is WaitForEndOfFrame) endOfFrame = true;
            else if (y is Coroutine) waitRoutine = ((Coroutine)y).routine;
            else if (y is IEnumerator) waitRoutine = owner.StartCoroutine((IEnumerator)y).routine;
            else if (y is AsyncOperation) waitOperation = (AsyncOperation)y;
        }
    }

    sealed class Invocation
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal float time;
        internal float repeatRate;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

        internal Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            var r = new Routine { owner = this, body = routine, methodName = methodName, handle = new Coroutine() };
            r.handle.routine = r;
            if (owner == null || !owner.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                r.finished = true;
                return r.handle;
            }
            Player.routines.Add(r);
            r.Step();
            return r.handle;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            // A name that matches no method gives null here with nothing logged, unlike Unity,
            // which logs that the coroutine couldn't be started.
            var e = Player.Invoke(this, methodName, value, value != null) as IEnumerator;
            return e == null ? null : StartCoroutine(e, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Routine r in Player.routines.ToArray())
                if (r.owner == (object)this && r.methodName == methodName) { r.finished = true; Player.routines.Remove(r); }
        }

        public void StopAllCoroutines() { Player.StopRoutines(this); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.invocations.Add(new Invocation { owner = this, methodName = methodName, time = Time.time + time, repeatRate = repeatRate });
        }

        public void CancelInvoke() { Player.invocations.RemoveAll(i => i.owner == (object)this); }

        public void CancelInvoke(string methodName)
        {
            Player.invocations.RemoveAll(i => i.owner == (object)this && i.methodName == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Player.invocations.Exists(i => i.owner == (object)this && i.methodName == methodName);
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
