/*
 * Describes one customs line item: its description, quantity, value, weight, tariff number, origin
 * and category. Each property is written under its DataMember Name. EmitDefaultValue = false drops
 * a string key while it is null and a decimal key while it is 0. Members without that flag are
 * always written.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pos.Api.RequestModels
{
    [DataContract]
    internal class CustomsFormContent
    {
        private string itemDescription;
        private int itemQuantity;
        private decimal itemValue;
        private decimal itemTotalValue;
        private string weightUom;
        private decimal itemWeight;
        private decimal itemTotalWeight;
        private string hsTariffNumber;
        private string countryOfOrigin;
        private string itemCategory;
        private string itemSubcategory;

        [DataMember(Name = "itemDescription")]
        internal string ItemDescription
        {
            get => itemDescription;
            set => itemDescription = value;
        }

        [DataMember(Name = "itemQuantity")]
        internal int ItemQuantity
        {
            get => itemQuantity;
            set => itemQuantity = value;
        }

        /// <summary>
        /// An ItemValue of 0 is left out of the payload entirely. ItemTotalValue below has no such
        /// flag, so it is always sent, even as 0.
        /// </summary>
        [DataMember(Name = "itemValue", EmitDefaultValue = false)]
        internal decimal ItemValue
        {
            get => itemValue;
            set => itemValue = value;
        }

        [DataMember(Name = "itemTotalValue")]
        internal decimal ItemTotalValue
        {
            get => itemTotalValue;
            set => itemTotalValue = value;
        }

        [DataMember(Name = "weightUOM", EmitDefaultValue = false)]
        internal string WeightUOM
        {
            get => weightUom;
            set => weightUom = value;
        }

        /// <summary>
        /// As with ItemValue, a weight of 0 drops this key, while ItemTotalWeight is always sent.
        /// </summary>
        [DataMember(Name = "itemWeight", EmitDefaultValue = false)]
        internal decimal ItemWeight
        {
            get => itemWeight;
            set => itemWeight = value;
        }

        [DataMember(Name = "itemTotalWeight")]
        internal decimal ItemTotalWeight
        {
            get => itemTotalWeight;
            set => itemTotalWeight = value;
        }

        /// <summary>
        /// This wire name starts with upper-case letters, unlike the camel-case keys around it.
        /// Keep it exactly as written, because member names are matched case-sensitively.
        /// </summary>
        [DataMember(Name = "HSTariffNumber")]
        internal string HSTariffNumber
        {
            get => hsTariffNumber;
            set => hsTariffNumber = value;
        }

        /// <summary>
        /// The wire key spells "of" in lower case, unlike the field name. It must stay as written
        /// to match the payload.
        /// </summary>
        [DataMember(Name = "countryofOrigin")]
        internal string CountryofOrigin
        {
            get => countryOfOrigin;
            set => countryOfOrigin = value;
        }

        [DataMember(Name = "itemCategory", EmitDefaultValue = false)]
        internal string ItemCategory
        {
            get => itemCategory;
            set => itemCategory = value;
        }

        [DataMember(Name = "itemSubcategory", EmitDefaultValue = false)]
        internal string ItemSubcategory
        {
            get => itemSubcategory;
            set => itemSubcategory = value;
        }
    }
}
