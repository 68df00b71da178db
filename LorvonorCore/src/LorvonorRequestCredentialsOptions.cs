using System;

namespace LorvonorCore
{
    /// <summary>
    /// The LORVONOR request credentials options
    /// </summary>
    public class LorvonorRequestCredentialsOptions : LorvonorUserInteractionOptions, ILorvonorRequestCredentialsOptions
    {
        /// <summary>
        /// Null means no blocked-until time was given; the value is passed through unchanged.
        /// </summary>
        private DateTime? blockedUntil;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="caption">Caption</param>
        /// <param name="message">Message</param>
        /// <param name="hint">Hint</param>
        /// <param name="actionId">Action ID</param>
        /// <param name="blockedUntil">Blocked-until time</param>
        public LorvonorRequestCredentialsOptions(string caption = null, string message = null, string hint = null, string actionId = null, DateTime? blockedUntil = null)
            : base(caption, message, hint, actionId)
        {
            // Caption, message, hint and action ID are handled by the base class constructor.
            this.blockedUntil = blockedUntil;
        }

        /// <summary>
        /// The blocked-until time
        /// </summary>
        public DateTime? BlockedUntil
        {
            get { return blockedUntil; }
        }
    }
}
