/*
 * Holds one named custom value for a device. Its id, label and optional group are fixed at
 * construction, while the value itself can be replaced later through the Value setter.
 */
using LorvonorCore;

namespace EvlaDor
{
	class EthernetIPCustomValue : ILorvonorCustomValue
	{
		string id;
		string label;
		string group;
		object value;

		public EthernetIPCustomValue(string id, string label, string group = null, object value = null)
		{
			this.id = id;
			this.label = label;
			this.group = group;
			this.value = value;
		}

		#region ILorvonorCustomValue Members

		public string Id { get { return id; } }
		public string Label { get { return label; } }
		public string Group { get { return group; } }
		public object Value { get { return value; } set { this.value = value; } }

		#endregion
	}
}
