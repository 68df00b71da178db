using System;

namespace LorvonorCore
{
    /// <summary>
    /// The LORVONOR user interaction options
    /// </summary>
    public class LorvonorUserInteractionOptions : ILorvonorUserInteractionOptions
    {
        /// <summary>
        /// Fields are set only in the constructor, which makes an instance read-only after
        /// creation.
        /// </summary>
        private string caption;
        private string message;
        private string hint;
        private string actionId;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="caption">Caption</param>
        /// <param name="message">Message</param>
        /// <param name="hint">Hint</param>
        /// <param name="actionId">Action ID</param>
        public LorvonorUserInteractionOptions(string caption = null, string message = null, string hint = null, string actionId = null)
        {
            // All four values are optional and stored as given, so each property may return null.
            this.caption = caption;
            this.message = message;
            this.hint = hint;
            this.actionId = actionId;
        }

        /// <summary>
        /// The caption
        /// </summary>
        public string Caption
        {
            get
            {
                return caption;
            }
        }

        /// <summary>
        /// The message
        /// </summary>
        public string Message
        {
            get
            {
                return message;
            }
        }

        /// <summary>
        /// The hint
        /// </summary>
        public string Hint
        {
            get
            {
                return hint;
            }
        }

        /// <summary>
        /// The action identifier
        /// </summary>
        public string ActionId
        {
            get
            {
                return actionId;
            }
        }
    }
}
