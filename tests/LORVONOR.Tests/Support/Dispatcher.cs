using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Threading;

namespace LORVONOR.Tests.Support
{
    /// <summary>
    /// The thread a frame application marshals to, as the program's UI thread is: calls run one
    /// after another; an exception is kept for the test to see.
    /// </summary>
    internal sealed class Dispatcher : ISynchronizeInvoke, IDisposable
    {
        /// <summary>
        /// IsCompleted polls Done with a zero timeout, so it never blocks.
        /// </summary>
        private sealed class Call : IAsyncResult
        {
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public object Result;
            public bool IsCompleted { get { return Done.WaitOne(0); } }
            public WaitHandle AsyncWaitHandle { get { return Done; } }
            public object AsyncState { get { return null; } }
            public bool CompletedSynchronously { get { return false; } }
        }

        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly Thread thread;
        public Exception Error;

        public Dispatcher()
        {
            thread = new Thread(() =>
            {
                // This blocks until work arrives and ends once CompleteAdding has been called and
                // the queue is empty.
                foreach (Action action in queue.GetConsumingEnumerable())
                    action();
            }) { IsBackground = true, Name = "Dispatcher" };
            thread.Start();
        }

        public bool InvokeRequired { get { return Thread.CurrentThread != thread; } }

        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            var call = new Call();
            queue.Add(() =>
            {
                try { call.Result = method.DynamicInvoke(args); }
                catch (Exception e) { Error = Error ?? e; }
                call.Done.Set();
            });
            return call;
        }

        public object EndInvoke(IAsyncResult result)
        {
            ((Call)result).Done.WaitOne();
            return ((Call)result).Result;
        }

        public object Invoke(Delegate method, object[] args)
        {
            // On the dispatcher thread the call runs inline, since queuing it and waiting would
            // block the one thread that could run it.
            return InvokeRequired ? EndInvoke(BeginInvoke(method, args)) : method.DynamicInvoke(args);
        }

        /// <summary>Runs the function on the dispatcher thread and returns its result.</summary>
        public T Run<T>(Func<T> function)
        {
            return (T)Invoke(function, null);
        }

        public void Dispose()
        {
            // Calls already queued still run; then the loop ends.
            queue.CompleteAdding();
        }
    }
}
