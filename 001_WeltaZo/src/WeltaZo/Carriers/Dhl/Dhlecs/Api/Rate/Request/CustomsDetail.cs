/*
 * Data contract describing one item for customs, held in the customsDetails list of RateRequest.
 * Every member has EmitDefaultValue = false, so null strings and zero numbers are left out of the
 * output. A fresh CustomsDetail with nothing set therefore serializes to an empty object.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request
{
    [DataContract]
    public class CustomsDetail
    {
        private string itemDescription;
        private string countryOfOrigin;
        private string hsCode;
        /// <summary>
        /// A quantity of 0 is omitted rather than sent, so a zero count cannot be expressed through
        /// this member.
        /// </summary>
        private int packagedQuantity;
        private string skuNumber;
        /// <summary>
        /// Stored as a double, so a value such as 19.99 is held as a binary approximation, not as
        /// an exact decimal.
        /// </summary>
        private double itemValue;
        private string currency;

        [DataMember(EmitDefaultValue = false, Name = "itemDescription")]
        public string ItemDescription
        {
            get { return itemDescription; }
            set { itemDescription = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "countryOfOrigin")]
        public string CountryOfOrigin
        {
            get { return countryOfOrigin; }
            set { countryOfOrigin = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "hsCode")]
        public string HsCode
        {
            get { return hsCode; }
            set { hsCode = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "packagedQuantity")]
        public int PackagedQuantity
        {
            get { return packagedQuantity; }
            set { packagedQuantity = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "skuNumber")]
        public string SkuNumber
        {
            get { return skuNumber; }
            set { skuNumber = value; }
        }

        /// <summary>
        /// ItemValue = 0.0 leaves itemValue out; ItemValue = 12.5 writes itemValue with the value
        /// 12.5.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "itemValue")]
        public double ItemValue
        {
            get { return itemValue; }
            set { itemValue = value; }
        }

        /// <summary>
        /// Kept as free text; it is not tied to or checked against any other currency field in the
        /// request.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "currency")]
        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }
    }
}
