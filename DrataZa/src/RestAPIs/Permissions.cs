/*
 * Lists of operation names reported by the server: those permitted to the caller and all existing
 * ones.
 */
using System.Collections.Generic;

namespace DrataZa.RestAPIs
{
    public class Permissions : JsonObjectBase
    {
        public IList<string> permitted_operations { get; set; }

        public IList<string> all_operations { get; set; }
    }
}
