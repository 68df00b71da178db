using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LorvonorCore
{
    /// <summary>
    /// Collection of custom values and a helper to identify custom value entries by ID
    /// </summary>
    public class CustomValuesCollection : ReadOnlyCollection<ILorvonorCustomValue>
    {
        /// <summary>
        /// Wraps the list without copying it, so later changes to the list show through this view.
        /// </summary>
        public CustomValuesCollection(IList<ILorvonorCustomValue> list)
            : base(list)
        {
        }

        /// <summary>
        /// Find a custom value by ID
        /// </summary>
        /// <param name="id">Custom value ID</param>
        public ILorvonorCustomValue this[string id]
        {
            // Linear search returning the first entry whose ID matches with ordinal equality, or
            // null if there is none. With duplicate IDs, later entries are never returned.
            get
            {
                foreach (ILorvonorCustomValue customValue in this)
                {
                    if (customValue.Id == id)
                    {
                        return customValue;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Find out whether a custom value exists
        /// </summary>
        /// <param name="id">Custom value ID</param>
        public bool Contains(string id)
        {
            // Uses the same matching as the indexer, so Contains is true exactly when the indexer
            // returns non-null.
            foreach (ILorvonorCustomValue customValue in this)
            {
                if (customValue.Id == id)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
