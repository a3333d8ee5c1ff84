using System;
using Newtonsoft.Json;

namespace WeltaZo.Carriers.Sds.Api
{
    /// <summary>
    /// Reads the partner API's JSON bodies into the data contracts.
    /// </summary>
    internal static class JsonText
    {
        /// <summary>
        /// False, with the reason, when the text is not the JSON of a T.
        /// </summary>
        public static bool deserializeText<T>(this string text, out T value, out Exception error) where T : class
        {
            try
            {
                value = JsonConvert.DeserializeObject<T>(text);
                error = value == null ? new FormatException("Empty response") : null;
            }
            catch (Exception ex)
            {
                value = null;
                error = ex;
            }
            return error == null;
        }
    }
}
