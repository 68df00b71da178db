using System;
using System.Text;

namespace LORVINOR.FT.Communication.Rest
{
    public static class UriExtensions
    {
        /// <summary>
        /// Combine multiple URI paths into valid URI path
        /// </summary>
        /// <returns>The combined URI path</returns>
        /// <param name="uris">Strings representing URI paths which should be combined together</param>
        public static string Combine(params string[] uris)
        {
            var sb = new StringBuilder();

            foreach(var uri in uris)
            {
                var trimmed = (uri ?? "").Trim('/', '\\');

                // Null and empty segments are skipped. A segment made only of slashes still adds a
                // separator before an empty piece.
                if ( !String.IsNullOrEmpty(uri) ) {
                    if (sb.Length > 0)
                        sb.Append("/");
                    sb.Append(trimmed);
                }
            }

            return sb.ToString();
        }
    }
}
