/*
 * Credential prompts are answered in the order Answer queued them, and each prompt's hint is
 * recorded in Hints. With an empty queue the prompt is canceled, and port prompts are always
 * canceled. The invoke members forward to the Dispatcher given at construction, so calls the
 * protocol marshals through this frame application run on that Dispatcher.
 */
using System;
using System.Collections.Generic;
using LorvonorCore;

namespace LORVONOR.Tests.Support
{
    /// <summary>
    /// A frame application whose user answers credential prompts from a script, as the program's
    /// dialog would: OK with a user and password, or cancel.
    /// </summary>
    internal sealed class ScriptedFrameApplication : ILorvonorFrameApplication, ILorvonorUserInteraction, ILorvonorFrameCapabilities
    {
        /// <summary>
        /// One type implements both result interfaces, so RequestPort can reuse it for its canceled
        /// result.
        /// </summary>
        private class Credentials : ILorvonorRequestCredentialsResult, ILorvonorRequestPortResult
        {
            public LorvonorUserInteractionResult Result { get; set; }
            public string User { get; set; }
            public string Password { get; set; }
            public ushort Port { get; set; }
        }

        private readonly Dispatcher dispatcher;
        private readonly Queue<Credentials> answers = new Queue<Credentials>();
        public readonly List<string> Hints = new List<string>();

        public ScriptedFrameApplication(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        /// <summary>The next prompt is answered with these credentials; null user: canceled.</summary>
        public void Answer(string user, string password)
        {
            // The queue is shared with RequestCredentials, and both lock on it around every
            // access.
            lock (answers)
                answers.Enqueue(new Credentials { Result = user == null ? LorvonorUserInteractionResult.Canceled : LorvonorUserInteractionResult.Ok, User = user, Password = password });
        }

        public ILorvonorRequestCredentialsResult RequestCredentials(ILorvonorDevice sender, ILorvonorRequestCredentialsOptions options)
        {
            lock (answers)
            {
                Hints.Add(options.Hint);
                // Answers are consumed first in, first out: after Answer("a", "p") and
                // Answer(null, null), the first prompt gets Ok with a/p, the second gets Canceled,
                // and any later prompt also gets Canceled.
                return answers.Count > 0 ? answers.Dequeue() : new Credentials { Result = LorvonorUserInteractionResult.Canceled };
            }
        }

        public ILorvonorRequestPortResult RequestPort(ILorvonorDevice sender, ILorvonorRequestPortOptions options)
        {
            return new Credentials { Result = LorvonorUserInteractionResult.Canceled };
        }

        public string FrameName { get { return "Test"; } }
        public string FrameVersion { get { return "1.0.0.0"; } }
        public ILorvonorFrameCapabilities Capabilties { get { return this; } }
        public ILorvonorUserInteraction UserInteraction { get { return this; } }
        public bool SupportsCredentials { get { return true; } }
        public bool SupportsPorts { get { return true; } }
        /// <summary>
        /// Appends "+1" to the given id, so "scan" becomes "scan+1".
        /// </summary>
        public string GetDerivedActionId(string actionId) { return actionId + "+1"; }
        public bool InvokeRequired { get { return dispatcher.InvokeRequired; } }
        public IAsyncResult BeginInvoke(Delegate method, object[] args) { return dispatcher.BeginInvoke(method, args); }
        public object EndInvoke(IAsyncResult result) { return dispatcher.EndInvoke(result); }
        public object Invoke(Delegate method, object[] args) { return dispatcher.Invoke(method, args); }
    }
}
