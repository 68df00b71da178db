/*
 * A list of custom values addressed by string id through linear search; ids are compared with
 * ordinal, case-sensitive string equality.
 */
using System.Collections.Generic;
using LorvonorCore;

namespace EvlaDor
{
	class EthernetIPCustomValuesCollection : List<ILorvonorCustomValue>
	{
		public EthernetIPCustomValue this[string id]
		{
			get
			{
				// Every element is cast to EthernetIPCustomValue, so the list must hold only that
				// type; the first matching id wins, and no match returns null.
				foreach (EthernetIPCustomValue v in this)
				{
					if (v.Id == id)
						return v;
				}

				return null;
			}
			set
			{
				// Setting null is ignored; otherwise the first entry with the same id is replaced
				// in place, or the value is appended.
				if (value == null)
					return;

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
			foreach (EthernetIPCustomValue v in this)
			{
				if (v.Id == id)
					return true;
			}

			return false;
		}

		public void Remove(string id)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].Id == id)
					this.RemoveAt(i);
			}
		}
	}
}
