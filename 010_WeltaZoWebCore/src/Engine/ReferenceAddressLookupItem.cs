/*
 * Holds an immutable pairing of a lookup code and an AddressType, set once in the constructor and
 * exposed through read-only properties.
 */
using System.Xml.Serialization;
using WeltaZo.Integration.DataObjects.Shipping;


namespace WeltaZo.Web.Core.Engine
{
    internal class ReferenceAddressLookupItem
    {
        private readonly string codeField;

        private readonly AddressType itemField;

        /// <summary>
        /// Neither argument is checked, so a null code is stored as given.
        /// </summary>
        public ReferenceAddressLookupItem(string code, AddressType item)
        {
            this.codeField = code;
            this.itemField = item;
        }

        public string Code
        {
            get
            {
                return this.codeField;
            }
        }

        public AddressType Item
        {
            get
            {
                return this.itemField;
            }
        }



    }
}
