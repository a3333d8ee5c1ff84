using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace WeltaZo.Plugins.Helpers
{
    /// <summary>
    /// Can be used in plugins to save and retrive serailzable objects to and from byte arrays
    /// </summary>
    public class ByteArrayConverter
    {
        /// <summary>
        /// Serializes and object and returns a byte array
        /// </summary>
        /// <param name="obj">The object to be turned into a byte array</param>
        /// <returns>A byte array of the serialize object</returns>
        public static byte[] ConvertObjToByteArray(object obj)
        {
            if (obj == null)
                return null;
            var bf = new BinaryFormatter();
            using (var ms = new MemoryStream())
            {
                bf.Serialize(ms, obj);
                return ms.ToArray();
            }
        }


        /// <summary>
        ///  Deserializes a byte array back into it's original object form
        /// </summary>
        /// <typeparam name="T">The type of return value</typeparam>
        /// <param name="array"> The object as a byte array </param>
        /// <returns> The deserialized object </returns>
        public static T ConvertByteArrayToObj<T>(byte[] array)
        {
            if (null == array || array.Length == 0) return default(T);
            var bf = new BinaryFormatter();

            using (var ms = new MemoryStream())
            {
                ms.Write(array, 0, array.Length);
                ms.Seek(0, SeekOrigin.Begin);
                return (T)bf.Deserialize(ms);
            }
        }
    }
}
