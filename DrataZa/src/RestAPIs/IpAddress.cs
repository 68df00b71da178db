/*
 * Holds an IPv4 address as four integer octets in JSON form. It is built either empty or from a
 * text address and is printed back in dotted form.
 */
using LORVINOR.FT.Net;

namespace DrataZa.RestAPIs
{
    public class IpAddress : JsonObjectBase
    {
        /// <summary>
        /// first octed
        /// </summary>
        public int a { get; set; }
        /// <summary>
        /// second octed
        /// </summary>
        public int b { get; set; }
        /// <summary>
        /// third octed
        /// </summary>
        public int c { get; set; }
        /// <summary>
        /// fourth octed
        /// </summary>
        public int d { get; set; }

        public IpAddress()
        {

        }

        public IpAddress( string address )
        {
            // The first four indexed values of the parsed address fill the octets in order.
            var bytes = IPAddress.Parse( address );
            a = bytes[0];
            b = bytes[1];
            c = bytes[2];
            d = bytes[3];
        }

        public override string ToString()
        {
            return string.Format( "{0}.{1}.{2}.{3}", a, b, c, d );
        }
    }
}
