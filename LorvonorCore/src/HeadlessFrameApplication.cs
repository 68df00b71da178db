using System;
using System.ComponentModel;

namespace LorvonorCore
{
    /// <summary>
    /// Frame application that provides no user interactions
    /// </summary>
    public class HeadlessFrameApplication : ILorvonorFrameApplication, ISynchronizeInvoke
    {
        private ISynchronizeInvoke invoke;
        private string frameName;
        private string frameVersion;
        private Capabilities capabilities = new Capabilities();
        private ILorvonorUserInteraction userInteraction = new UserInteractionImplementation();


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="invoke">Synchronous invoke object</param>
        /// <param name="frameName">Frame application name, default "HeadlessFrameApplication"</param>
        /// <param name="frameVersion">Frame application version, default "1.0.0.0"</param>
        public HeadlessFrameApplication(ISynchronizeInvoke invoke, string frameName = null, string frameVersion = null)
        {
            // Every ISynchronizeInvoke member forwards to this object, so null is rejected up
            // front rather than failing on first use.
            if (invoke == null)
            {
                throw new ArgumentNullException("invoke");
            }
            this.invoke = invoke;
            // Null falls back to the default name. An empty string is kept as given.
            this.frameName = frameName ?? "HeadlessFrameApplication";
            this.frameVersion = frameVersion ?? "1.0.0.0";
        }

        /// <summary>
        /// The frame application name
        /// </summary>
        public string FrameName
        {
            get { return frameName; }
        }

        /// <summary>
        /// The frame application version
        /// </summary>
        public string FrameVersion
        {
            get { return frameVersion; }
        }

        /// <summary>
        /// The provided capabilities of the frame application
        /// </summary>
        public ILorvonorFrameCapabilities Capabilties
        {
            get { return capabilities; }
        }

        /// <summary>
        /// User interactions provided by this frame application
        /// </summary>
        public ILorvonorUserInteraction UserInteraction
        {
            get { return userInteraction; }
        }


        /// <summary>
        /// Get a derived action Id
        /// </summary>
        /// <param name="actionId">Action identifier that is used by the protocol handler for a request to the frame application</param>
        public string GetDerivedActionId(string actionId)
        {
            // Appends "+1" to whatever ID is passed. A null ID gives "+1", since string
            // concatenation treats null as empty.
            return actionId + "+1";
        }


        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            return this.invoke.BeginInvoke(method, args);
        }

        public object EndInvoke(IAsyncResult result)
        {
            return this.invoke.EndInvoke(result);
        }

        public object Invoke(Delegate method, object[] args)
        {
            return this.invoke.Invoke(method, args);
        }

        public bool InvokeRequired
        {
            get { return this.invoke.InvokeRequired; }
        }


        /// <summary>
        /// Reports both credentials and ports as unsupported, so callers can see in advance that
        /// the requests below will throw.
        /// </summary>
        private class Capabilities : ILorvonorFrameCapabilities
        {
            public bool SupportsCredentials
            {
                get { return false; }
            }

            public bool SupportsPorts
            {
                get { return false; }
            }
        }

        /// <summary>
        /// No prompt can be shown, so both requests always throw NotSupportedException.
        /// </summary>
        private class UserInteractionImplementation : ILorvonorUserInteraction
        {
            public ILorvonorRequestCredentialsResult RequestCredentials(ILorvonorDevice sender, ILorvonorRequestCredentialsOptions options)
            {
                throw new NotSupportedException();
            }

            public ILorvonorRequestPortResult RequestPort(ILorvonorDevice sender, ILorvonorRequestPortOptions options)
            {
                throw new NotSupportedException();
            }
        }
    }
}
