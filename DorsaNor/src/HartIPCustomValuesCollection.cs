/*
 * Stores custom values in a list and looks them up by their Id string. The string indexer's setter
 * replaces an entry that has the same Id instead of adding a second one, while the plain Add
 * inherited from List does no such check.
 */
using System.Collections.Generic;

namespace DorsaNor
{
    /// <summary>
    /// List keyed by Id. Both lookup methods cast every entry to HartIPCustomValue, so adding
    /// another ILorvonorCustomValue type makes them throw InvalidCastException.
    /// </summary>
    internal class HartIPCustomValuesCollection : List<LorvonorCore.ILorvonorCustomValue>
    {
		public HartIPCustomValue this[string id]
		{
			// Linear search that returns the first entry whose Id matches, or null when none
			// matches or the list is empty.
			get
			{
				foreach (HartIPCustomValue customValue in this)
				{
					if (customValue.Id == id)
						return customValue;
				}
				return null;
			}

			set
			{
				// Assigning null is ignored, so it neither adds nor removes anything.
				if (value == null)
					return;

                // Replaces the first entry with the same Id in place and keeps its position; the
                // value is appended at the end only when no entry matches.
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].Id == value.Id)
                    {
                        this[i] = value;
                        return;
                    }
                }

                this.Add(value);
			}
		}

        public bool Contains(string id)
        {
            foreach (HartIPCustomValue customValue in this)
            {
                if (customValue.Id == id)
                    return true;
            }
            return false;
        }

		public void Remove(string id)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].Id == id)
				{
					this.RemoveAt(i);
				}
			}	
		}
    }
}
