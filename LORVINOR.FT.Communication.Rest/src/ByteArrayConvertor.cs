/*
 * Serializes byte arrays to JSON as one quoted uppercase hexadecimal string and refuses to read
 * them back; JsonWebToken.Signature uses it when that object is written.
 */
using System;
using Newtonsoft.Json;

namespace LORVINOR.FT.Communication.Rest
{
    public class ByteArrayConvertor : JsonConverter
    {
        public override bool CanRead
        {
            get { return false; }
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(byte[]);

        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // For the bytes 0x0A and 0xFF, BitConverter gives "0A-FF", the dashes are dropped, and
            // "0AFF" is written with its quotes.
            var buffer = (byte[])value;
            // Write directly as raw json value in quoted byte array in hexadecimal
            writer.WriteRawValue("\"" + BitConverter.ToString(buffer).Replace("-", "") + "\"");
        }
    }
}
