using System;
using System.Linq;
using System.Text;
using System.Collections.Specialized;
using System.Web.Security.AntiXss;

namespace bJR
{
	/// <summary>
	/// Provides extension methods for working with a NameValueCollection.
	/// </summary>
	internal static class NameValueCollectionExtensions
	{
		/// <summary>
		/// Constructs a URL query string from the NameValueCollection.
		/// </summary>
		/// <param name="col">NameValueCollection containing the querystring items.</param>
		/// <returns>Query string starting with a question mark.</returns>
		public static string ToQueryString(this NameValueCollection col)
		{
			// Null or empty input yields an empty string, with no leading question mark.
			if (col == null || col.Count == 0)
			{
				return String.Empty;
			}

			var sb = new StringBuilder();

			for (var i = 0; i < col.Count; i++)
			{
				var key = col.GetKey(i);
				key = AntiXssEncoder.UrlEncode(key);
				// A null key (value added without a name) emits only the value, with no "name="
				// prefix.
				var keyEquals = key != null ? key + "=" : String.Empty;
				// Will return null if no values with key.
				var values = col.GetValues(i);

				// Add ? if first iteration.
				if (sb.Length == 0)
				{
					sb.Append('?');
				}

				// Add & if not first iteration.
				if (sb.Length > 1)
				{
					sb.Append('&');
				}

				// Handle null or empty values (flags).
				if (values == null || values.Length == 0)
				{
					// A key with no values still appears, as "key=" or as an empty segment when
					// the key is null.
					sb.Append(keyEquals);
					continue;
				}

				// Handle single value.
				if (values.Length == 1)
				{
					sb.Append(keyEquals);
					sb.Append(AntiXssEncoder.UrlEncode(values[0]));
				}
				else
				{
					// Handle multiple values.
					for (var j = 0; j < values.Length; j++)
					{
						if (j > 0)
						{
							sb.Append('&');
						}
						sb.Append(keyEquals);
						sb.Append(AntiXssEncoder.UrlEncode(values[j]));
					}
				}
			}

			return sb.ToString();
		}
	}
}
