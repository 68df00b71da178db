/*
 * Wraps a single value in a JSON object with one data property. The subclasses fix the value type
 * for strings, signed and unsigned integers, booleans and byte arrays.
 */
namespace DrataZa.RestAPIs
{
    public class JsonDataObject<T> : JsonObjectBase
    {
        public T data { get; set; }

        /// <summary>
        /// The parameterless constructor lets Newtonsoft.Json create instances when deserializing,
        /// for example in Clone.
        /// </summary>
        public JsonDataObject()
        {
        }

        public JsonDataObject( T data )
        {
            this.data = data;
        }
    }

    public class StringData : JsonDataObject<string>
    {
        public StringData() { }
        public StringData( string data ) : base( data ) { }
    }

    public class IntegerData : JsonDataObject<int>
    {
        public IntegerData() { }
        public IntegerData( int data ) : base( data ) { }
    }

    public class UintData : JsonDataObject<uint>
    {
        public UintData() { }
        public UintData( uint data ) : base( data ) { }
    }

    public class BooleanData : JsonDataObject<bool>
    {
        public BooleanData() { }
        public BooleanData( bool data ) : base( data ) { }
    }

    /// <summary>
    /// Newtonsoft.Json writes a byte array as a base64 string.
    /// </summary>
    public class ByteArrayData : JsonDataObject<byte[]>
    {
        public ByteArrayData() { }
        public ByteArrayData( byte[] data ) : base( data ) { }
    }
}
