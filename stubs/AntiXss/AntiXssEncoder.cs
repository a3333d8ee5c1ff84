// Stand-in for System.Web.Security.AntiXss.AntiXssEncoder of .NET Framework's System.Web, which Mono's
// System.Web does not have; compiled into 017, whose Support page encodes the settings it saves with it (and
// the management console's FormHelper its messages).
using System;

namespace System.Web.Security.AntiXss
{
    public static class AntiXssEncoder
    {
        /// <summary>
        /// Percent-encodes (UTF-8) every character but the unreserved ones: letters, digits, '-', '.', '_'
        /// and '~'.
        /// </summary>
        public static string UrlEncode(string input)
        {
            return input == null ? null : Uri.EscapeDataString(input);
        }

        /// <summary>
        /// Encodes the HTML markup characters (&lt;, &gt;, &amp;, quotes) as entities.
        /// </summary>
        public static string HtmlEncode(string input, bool useNamedEntities)
        {
            return HttpUtility.HtmlEncode(input);
        }
    }
}
