/*
 * Holds a raw reply string and turns it into a typed object through XmlHelper.Deserialize.
 */
namespace dfx
{
    using WeltaZo.Integration.Resources;
    using WeltaZo.Integration.DataObjects.Management;

    internal class DhlResponse
    {
        private string rawContent;

        public DhlResponse(string raw)
        {
            this.Raw = raw;
        }
        
        public string Raw
        {
            get
            {
                return rawContent;
            }
            private set
            {
                rawContent = value;
            }
        }

        /// <summary>
        /// Returns true only when deserialization succeeds with a non-null result, and any
        /// exception becomes false; a caller that then calls Deserialize parses the text a second
        /// time.
        /// </summary>
        public bool CanDeserialize<T>()
        {
            try
            {
                if (this.Deserialize<T>() != null)
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        public T Deserialize<T>()
        {
            return XmlHelper.Deserialize<T>(this.Raw);
        }
    }
}
