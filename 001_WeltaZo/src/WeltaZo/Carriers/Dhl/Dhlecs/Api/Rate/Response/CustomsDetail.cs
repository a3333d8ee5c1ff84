/*
 * Describes one customs line item, with a description, origin country, hsCode, quantity, value,
 * currency and skuNumber, as a data contract; RateResponse keeps a list of these in
 * customsDetails. Strings default to null and the numeric members to 0 when their keys are absent,
 * and nothing here checks or converts any value.
 */
namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Response
{
    [System.Runtime.Serialization.DataContract]
    public class CustomsDetail
    {
        private string itemDescription;

        private string countryOfOrigin;

        private string hsCode;

        /// <summary>
        /// An int field: a payload without packagedQuantity leaves 0, so a missing key and an
        /// explicit quantity of 0 cannot be told apart here.
        /// </summary>
        private int packagedQuantity;

        /// <summary>
        /// itemValue is a plain double with no unit of its own; it only has meaning together with
        /// currency, which is stored separately and not checked against it.
        /// </summary>
        private double itemValue;

        private string currency;

        private string skuNumber;

        [System.Runtime.Serialization.DataMember(Name = "itemDescription")]
        public string ItemDescription
        {
            get
            {
                return this.itemDescription;
            }
            set
            {
                this.itemDescription = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "countryOfOrigin")]
        public string CountryOfOrigin
        {
            get
            {
                return this.countryOfOrigin;
            }
            set
            {
                this.countryOfOrigin = value;
            }
        }

        /// <summary>
        /// hsCode is kept as a string, so the text arrives as sent, leading zeros included; nothing
        /// here checks its length or characters.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "hsCode")]
        public string HsCode
        {
            get
            {
                return this.hsCode;
            }
            set
            {
                this.hsCode = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "packagedQuantity")]
        public int PackagedQuantity
        {
            get
            {
                return this.packagedQuantity;
            }
            set
            {
                this.packagedQuantity = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "itemValue")]
        public double ItemValue
        {
            get
            {
                return this.itemValue;
            }
            set
            {
                this.itemValue = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "currency")]
        public string Currency
        {
            get
            {
                return this.currency;
            }
            set
            {
                this.currency = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "skuNumber")]
        public string SkuNumber
        {
            get
            {
                return this.skuNumber;
            }
            set
            {
                this.skuNumber = value;
            }
        }
    }
}
