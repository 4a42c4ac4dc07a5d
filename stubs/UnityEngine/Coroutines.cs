// Stand-ins for UnityEngine.Coroutine, the yield instructions and AsyncOperation; EngineLoop resumes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        double resumeAt;
        int yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (waitFor is WaitForEndOfFrame || endOfFrame || yieldFrame >= Time.frameCount)
            {
                return waitFor is WaitForEndOfFrame && endOfFrame;
            }
            return waitFor is WaitForSeconds ? EngineLoop.scaledTime >= resumeAt - 1e-6 : waitFor is Coroutine c ? c.done : !(waitFor is AsyncOperation op) || op.isDone;
        }

        internal void Resume()
        {
            while (stack.Count > 0 && !done)
            {
                IEnumerator top = stack.Peek();
                bool more = false;
                if (!EngineLoop.Try(() => more = top.MoveNext()))
                {
                    break;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                waitFor = top.Current;
                yieldFrame = Time.frameCount;
                if (waitFor is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                resumeAt = EngineLoop.scaledTime + (waitFor as WaitForSeconds)?.seconds ?? 0.0;
                return;
            }
            done = true;
            EngineLoop.ResumeWaiters(this);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Coroutine.Ready has no case for this type, so a yield of it resumes on the next frame's pass
    /// after Update, not after a physics step as in Unity.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset()
        {
        }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double until = -1.0;

        readonly float waitTime;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public override bool keepWaiting
        {
            get
            {
                if (until < 0.0)
                {
                    until = EngineLoop.unscaledTime + waitTime;
                }
                if (EngineLoop.unscaledTime < until - 1e-6)
                {
                    return true;
                }
                until = -1.0;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        Action<AsyncOperation> completedHandlers;

        public virtual bool isDone => done;
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (done)
                {
                    value(this);
                }
                else
                {
                    completedHandlers += value;
                }
            }
            remove => completedHandlers -= value;
        }

        internal void Complete()
        {
            done = true;
            progress = 1f;
            Action<AsyncOperation> h = completedHandlers;
            completedHandlers = null;
            EngineLoop.Invoke(h, this);
        }
    }
}
