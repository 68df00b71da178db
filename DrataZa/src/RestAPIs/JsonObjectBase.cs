/*
 * Base for JSON data objects that gives them text output, value equality and copying through
 * Newtonsoft.Json serialization. Equals and GetHashCode compare compact JSON, and Clone
 * round-trips that JSON into the same runtime type.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DrataZa.RestAPIs
{
    [JsonObject(ItemRequired = Required.Always)]
    public abstract class JsonObjectBase : ICloneable
    {
        /// <summary>
        /// The serializer's reference-loop checks use this comparer. Comparing by identity keeps
        /// them from calling the overridden Equals, which itself serializes.
        /// </summary>
        private class ReferenceEqualityComparer : System.Collections.IEqualityComparer
        {
            public new bool Equals( object x, object y )
            {
                return Object.ReferenceEquals( x, y );
            }
            public int GetHashCode( object obj )
            {
                return obj.GetHashCode();
            }
        }

        private static readonly JsonSerializerSettings DefaultJsonSerializerSettings = new JsonSerializerSettings() { EqualityComparer = new ReferenceEqualityComparer() };

        public override string ToString()
        {
            // Prefixes the runtime type name and uses indented JSON with default settings, unlike
            // ToJson.
            return base.ToString() + " : " + JsonConvert.SerializeObject( this, Formatting.Indented );
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject( this, DefaultJsonSerializerSettings );
        }

        public override bool Equals( object obj )
        {
            var theOtherJsonObjectBase = obj as JsonObjectBase;
            if ( theOtherJsonObjectBase != null )
            {
                return theOtherJsonObjectBase.ToJson() == ToJson();
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Derived from the compact JSON only, so objects equal by JSON get the same hash code.
            return ToJson().GetHashCode();
        }

        public object Clone()
        {
            // The copy holds only what serialization writes out; unserialized state is not carried
            // over.
            return JsonConvert.DeserializeObject( ToJson(), GetType() );
        }
    }
}
