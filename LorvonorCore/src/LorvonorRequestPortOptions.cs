using System;

namespace LorvonorCore
{
    /// <summary>
    /// The LORVONOR request ip port options
    /// </summary>
    public class LorvonorRequestPortOptions : LorvonorUserInteractionOptions, ILorvonorRequestPortOptions
    {
        /// <summary>
        /// Unlike the text values, the default port is required and has no null form; any ushort
        /// from 0 to 65535 is accepted.
        /// </summary>
        private ushort defaultValue;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="defaultValue">Default port value</param>
        /// <param name="caption">Caption</param>
        /// <param name="message">Message</param>
        /// <param name="hint">Hint</param>
        /// <param name="actionId">Action ID</param>
        public LorvonorRequestPortOptions(ushort defaultValue, string caption = null, string message = null, string hint = null, string actionId = null)
            : base(caption, message, hint, actionId)
        {
            this.defaultValue = defaultValue;
        }

        /// <summary>
        /// Provide a default value
        /// </summary>
        public ushort DefaultValue
        {
            get { return defaultValue; }
        }
    }
}
