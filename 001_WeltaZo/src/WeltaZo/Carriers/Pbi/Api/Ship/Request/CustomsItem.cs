/*
 * Describes one customs line as a flat data contract with three strings, an int quantity, a double
 * price and a nested UnitWeight, each mapped to an explicit serialized name. The properties only
 * store and return their fields and do no arithmetic between them.
 */
using System.Runtime.Serialization;


namespace WeltaZo.Carriers.Pbi.Api.Ship.Request
{
    [DataContract]
    public class CustomsItem
    {
        private string description;
        [DataMember(Name = "description")]
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }
        private string hsTariffCode;
        /// <summary>
        /// The serialized key is hSTariffCode, with a lower-case h and a capital S, which does not
        /// follow the property's casing. The name in the attribute, not the property name, decides
        /// the key.
        /// </summary>
        [DataMember(Name = "hSTariffCode")]
        public string HSTariffCode
        {
            get
            {
                return hsTariffCode;
            }
            set
            {
                hsTariffCode = value;
            }
        }
        private string originCountryCode;
        [DataMember(Name = "originCountryCode")]
        public string OriginCountryCode
        {
            get
            {
                return originCountryCode;
            }
            set
            {
                originCountryCode = value;
            }
        }
        private int quantity;
        [DataMember(Name = "quantity")]
        public int Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                quantity = value;
            }
        }
        /// <summary>
        /// Nothing in this class multiplies UnitPrice by Quantity. For example, 3 items at 4.5 give
        /// 13.5 only if a caller does that multiplication.
        /// </summary>
        private double unitPrice;
        [DataMember(Name = "unitPrice")]
        public double UnitPrice
        {
            get
            {
                return unitPrice;
            }
            set
            {
                unitPrice = value;
            }
        }
        /// <summary>
        /// Null until assigned, and when it is null the unitWeight key is still written, as null.
        /// </summary>
        private UnitWeight unitWeight;
        [DataMember(Name = "unitWeight")]
        public UnitWeight UnitWeight
        {
            get
            {
                return unitWeight;
            }
            set
            {
                unitWeight = value;
            }
        }
    }
}
