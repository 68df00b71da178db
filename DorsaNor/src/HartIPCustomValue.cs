/*
 * Holds one custom value with an id, label and optional group that are fixed at construction, plus
 * a value that callers may replace later through the setter.
 */
namespace DorsaNor
{
    internal class HartIPCustomValue : LorvonorCore.ILorvonorCustomValue
    {
        private string id;
        private string label;
        private string group;
        private object value;

        /// <summary>
        /// Group and value default to null, so a value can be built from just an id and label and
        /// filled in afterwards.
        /// </summary>
        public HartIPCustomValue(string id, string label, string group = null, object value = null)
        {
            this.id = id;
            this.label = label;
            this.value = value;
            this.group = group;
        }

        public string Id
        {
            get { return id; }
        }

        public string Label
        {
            get { return label; }
        }

        public string Group
        {
            get { return group; }
        }

        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
