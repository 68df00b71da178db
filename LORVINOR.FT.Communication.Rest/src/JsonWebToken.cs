/*
 * Holds a three-part, dot-separated token as its raw string, plus the parsed JSON header, the JSON
 * claims and the raw signature bytes. The constructor fills the parts by Base64-decoding each
 * segment and deserializing the first two with Json.NET. UpdateToken goes the other way and
 * re-encodes the header, content and signature into Token. Edits to Header, Content or Signature
 * do not show in Token until UpdateToken runs. Clone gives a copy whose parts can be edited
 * without touching the original.
 */
using System;
using System.Text;
using Newtonsoft.Json;

namespace LORVINOR.FT.Communication.Rest
{
    

    public class JsonWebToken : ICloneable
    {
        public class JwtHeader : ICloneable
        {
            /// <summary>
            /// The JsonProperty names are the short keys used in the token JSON; for example, Type
            /// is read from and written as "typ".
            /// </summary>
            [JsonProperty(PropertyName = "typ")]
            public string Type { get; set; }
            [JsonProperty(PropertyName = "alg")]
            public string Algorithm { get; set; }
            [JsonProperty(PropertyName = "enc")]
            public string Encoding { get; set; }
            [JsonProperty(PropertyName = "cty")]
            public string ContentType { get; set; }

            public override string ToString()
            {
                // Indented output without null members, for display; UpdateToken uses its own
                // compact settings.
                Formatting format = Formatting.Indented;
                NullValueHandling nullValue = NullValueHandling.Ignore;
                var settings = new JsonSerializerSettings { Formatting = format, NullValueHandling = nullValue };
                return JsonConvert.SerializeObject(this, settings);
            }

            #region ICloneable implementation

            /// <summary>
            /// A shallow copy is enough here because every property is a string.
            /// </summary>
            public object Clone()
            {
                return MemberwiseClone();
            }

            #endregion
        }

        public class JwtContent : ICloneable
        {
            [JsonProperty(PropertyName = "iss")]
            public string Issuer { get; set; }
            [JsonProperty(PropertyName = "sub")]
            public string Subject { get; set; }
            [JsonProperty(PropertyName = "aud")]
            public String Audience { get; set; }
            /// <summary>
            /// The time claims are nullable, so a missing claim stays null and
            /// NullValueHandling.Ignore leaves it out when serialized.
            /// </summary>
            [JsonProperty(PropertyName = "exp")]
            public ulong? ExpirationTime { get; set; }
            [JsonProperty(PropertyName = "nbf")]
            public ulong? NotBefore { get; set; }
            [JsonProperty(PropertyName = "iat")]
            public ulong? IssuedAt { get; set; }
            [JsonProperty(PropertyName = "jti")]
            public string JwtId { get; set; }

            public override string ToString()
            {
                Formatting format = Formatting.Indented;
                NullValueHandling nullValue = NullValueHandling.Ignore;
                var settings = new JsonSerializerSettings { Formatting = format, NullValueHandling = nullValue };
                return JsonConvert.SerializeObject(this, settings);
            }

            #region ICloneable implementation

            public object Clone()
            {
                return MemberwiseClone();
            }

            #endregion
        }

        #region Properties
        public string Token { get; private set; }
        public JwtHeader Header { get; set; }
        public JwtContent Content { get; set; }
        /// <summary>
        /// Only used when this object is itself serialized, as in ToString, where the signature
        /// appears as a hex string.
        /// </summary>
        [JsonConverter(typeof(ByteArrayConvertor))]
        public byte[] Signature { get; set; }

        

        #endregion

        #region Constructors
        /// <summary>
        /// A null, empty or non-three-part token leaves Header, Content and Signature null but
        /// still stores Token. A segment that is not valid Base64 or JSON throws from Convert or
        /// Json.NET.
        /// </summary>
        public JsonWebToken(string token)
        {
            Token = token;

            string header, content;
            byte[] signature;

            if (Decode(token, out header, out content, out signature))
            {
                Header = (JwtHeader)JsonConvert.DeserializeObject(header, typeof(JwtHeader));
                Content = (JwtContent)JsonConvert.DeserializeObject(content, typeof(JwtContent));
                Signature = signature;
            }
        }
        #endregion

        #region Methods

        public void UpdateToken()
        {
            Formatting format = Formatting.None;
            NullValueHandling nullValue = NullValueHandling.Ignore;
            var settings = new JsonSerializerSettings { Formatting = format, NullValueHandling = nullValue };

            // A null Header or Content becomes an empty segment; with only Content set and no
            // signature, the token is ".X." with X the encoded content.
            string serializeHeader = Header != null ? JsonConvert.SerializeObject(Header, settings) : null;
            string serializeContent = Content != null ? JsonConvert.SerializeObject(Content, settings) : null;
            Token = Encode(serializeHeader, serializeContent, Signature);
        }

        public static JsonWebToken CreateRaw(string token)
        {
            // Passing null skips decoding, so the raw token is stored with all parts null.
            return new JsonWebToken(null) { Token = token };
        }


        private static byte[] FromBase64Url(string part)
        {
            string b64 = part.Replace('-', '+').Replace('_', '/');
            // Restores padding that base64url strips: a 6-character part gets "==" and a
            // 7-character part gets "=". Lengths divisible by 4 pass unchanged, and a remainder of
            // 1 also passes unchanged, which Convert rejects with a FormatException.
            switch (b64.Length % 4)
            {
                case 2: b64 += "=="; break;
                case 3: b64 += "="; break;
            }
            return Convert.FromBase64String(b64);
        }

        public static bool Decode(string token, out string header, out string content, out byte[] signature)
        {
            header = null;
            content = null;
            signature = null;

            if (!String.IsNullOrEmpty(token))
            {
                // Empty segments still count, so an empty middle segment decodes to an empty
                // content string; two or four segments return false with all outputs null.
                var parts = token.Split('.');
                // Must contain 3 parts
                if (parts.Length == 3)
                {
                    // Accepts standard Base64 and base64url ('-' and '_'), with or without padding.
                    header = System.Text.Encoding.UTF8.GetString(FromBase64Url(parts[0]));
                    content = System.Text.Encoding.UTF8.GetString(FromBase64Url(parts[1]));
                    signature = FromBase64Url(parts[2]);
                    return true;
                }
            }

            return false;
        }

        public static string Encode(string header, string content, byte[] signature)
        {
            // Serialize each of the part into string if not serialized already
            if (header == null) header = "";
            // Non-empty parts become padded standard Base64, which Decode reads back through
            // FromBase64Url.
            if (header.Length > 0) header = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(header));
            if (content == null) content = "";
            if (content.Length > 0) content = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(content));

            string csign = "";
            if (signature != null && signature.Length > 0)
                csign = Convert.ToBase64String(signature);

            // Create final token
            return String.Format("{0}.{1}.{2}", header, content, csign);
        }

        #endregion

        #region Overrides
        public override string ToString()
        {
            Formatting format = Formatting.Indented;
            NullValueHandling nullValue = NullValueHandling.Ignore;
            var settings = new JsonSerializerSettings { Formatting = format, NullValueHandling = nullValue };
            // The result starts with the type name from object.ToString, then the indented JSON of
            // Token, Header, Content and the hex Signature, without nulls.
            return base.ToString() + " : " + JsonConvert.SerializeObject(this, settings);
        }

        #endregion

        #region IClonable implementation

        public object Clone()
        {
            // Passing null makes the constructor skip decoding, so Token and the parts are copied
            // from this instance rather than parsed again.
            var jwt = new JsonWebToken(null);

            jwt.Token = Token;

            if (Header != null)
                jwt.Header = (JwtHeader)Header.Clone();

            if (Content != null)
                jwt.Content = (JwtContent)Content.Clone();

            if (Signature != null)
            {
                // A new array keeps byte edits on the clone from reaching this signature; an empty
                // signature stays an empty array rather than null.
                jwt.Signature = new byte[Signature.Length];
                if (Signature.Length > 0)
                    Signature.CopyTo(jwt.Signature, 0);
            }

            return jwt;
        }

        #endregion


    }
}
