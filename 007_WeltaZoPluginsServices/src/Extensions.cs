/*
 * Builds a URL query string from a NameValueCollection. Keys and values are URL-encoded with
 * AntiXssEncoder, the result starts with '?', and pairs are joined by '&'. A null or empty
 * collection gives an empty string.
 */
using System.Collections.Specialized;
using System.Text;
using System.Web.Security.AntiXss;

namespace WeltaZo.Plugins.Services
{
    internal static class Extensions
    {
        public static string ToQueryString(this NameValueCollection col)
        {
            if (col == null || col.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < col.Count; i++)
            {
                string key = col.GetKey(i);
                key = AntiXssEncoder.UrlEncode(key);

                // A null key gets no "key=" prefix, so its values appear bare.
                string prefix = (key == null) ? string.Empty : (key + "=");

                string[] values = col.GetValues(i);
                // The '?' goes in on the first pass, so the length test below adds '&' only from
                // the second key on; for example {a=1, b=2} gives "?a=1&b=2".
                if (sb.Length == 0) sb.Append('?');

                if (sb.Length > 1) sb.Append('&');
                // A key with no values still yields "key=" with nothing after it.
                if (values == null || values.Length == 0)
                {
                    sb.Append(prefix);
                }
                else if (values.Length == 1)
                {
                    sb.Append(prefix);
                    sb.Append(AntiXssEncoder.UrlEncode(values[0]));
                }
                else
                {
                    // The key is repeated for each value; for example c with values x and y gives
                    // "c=x&c=y".
                    for (int j = 0; j < values.Length; j++)
                    {
                        if (j > 0) sb.Append('&');
                        sb.Append(prefix);
                        sb.Append(AntiXssEncoder.UrlEncode(values[j]));
                    }
                }
            }
            return sb.ToString();
        }
    }
}
