/*
 * Carries one freight line to the Bill of Lading page as JSON. It is built either from a
 * FreightItem held in the session or from a row of the stored global BOL table, with every value
 * turned into a string. The handler sets the carrier flags and the hazmat contact after
 * construction. Each string property returns an empty string in place of null, so those members
 * are never serialized as null. Only the DataMember properties are written; the public lowercase
 * fields are their backing stores.
 */
namespace WeltaZo.Web
{
    using System.Data;
    using System.Runtime.Serialization;
    using Plugins.dsBaseClass;
    using Plugins.Helpers;

    /// <summary>
    /// Determines how all the freight items are rendered for client-side consumption on the Bill of Lading screen.
    /// </summary>
    [DataContract]
    public class JsonBolItem
    {
        /// <summary>
        /// Backing fields for the string properties below; a null stored here still reads back as
        /// an empty string.
        /// </summary>
        public string rowId;
        public string itemLookupId;
        public string nMFC;
        public string freightClass;
        public string weight;
        public string handlingUnits;
        public string handlingUnitsType;
        public string subUnits;
        public string subUnitsType;
        public string description;
        public string reference;
        public string hazmatcontact;
        public string hazmatphone;
        public bool hazardous;
        public string unitDisplayId;

        /// <summary>
        /// Used for a blank new row: every string reads as empty and every flag as false.
        /// </summary>
        public JsonBolItem()
        {
        }

        public JsonBolItem(FreightItem item)
        {
            // A null item is swapped for an all-empty, all-zero FreightItem, so the numeric fields
            // come out as "0".
            if (item == null)
            {
                item = new FreightItem()
                {
                    DescriptionOfGoods = string.Empty,
                    FreightClass = string.Empty,
                    HandlingUnits = 0,
                    HandlingUnitsUOM = string.Empty,
                    IsHazmat = false,
                    ItemId = string.Empty,
                    ItemReference = string.Empty,
                    NmfcItem = string.Empty,
                    SubUnits = 0,
                    SubUnitsUOM = string.Empty,
                    Weight = 0,
                    UnitID = string.Empty
                };
            }

            this.UnitDisplayId = item.UnitID ?? string.Empty;
            this.ItemLookupId = item.ItemId ?? string.Empty;
            this.NMFC = item.NmfcItem ?? string.Empty;
            this.FreightClass = item.FreightClass ?? string.Empty;
            // Numbers become text through ToString() in the current culture, e.g. a weight of 150
            // becomes "150".
            this.Weight = item.Weight.ToString();
            this.HandlingUnits = item.HandlingUnits.ToString();
            this.HandlingUnitsType = item.HandlingUnitsUOM != null ? item.HandlingUnitsUOM.ToString() : string.Empty;
            this.SubUnits = item.SubUnits.ToString();
            this.SubUnitsType = item.SubUnitsUOM != null ? item.SubUnitsUOM.ToString() : string.Empty;
            this.Description = item.DescriptionOfGoods ?? string.Empty;
            this.Reference = item.ItemReference ?? string.Empty;
            // Hazmat contact and phone are not taken from the item; GetCurrentList sets them from
            // the shipment's FreightDetails.
            this.Hazardous = item.IsHazmat;
        }

        /// <summary>
        /// Reads the GBOL-prefixed columns of a global BOL row. A missing column throws, and a
        /// DBNull value reads as an empty string.
        /// </summary>
        public JsonBolItem(DataRow row)
        {
            this.ItemLookupId = row["GBOLItemLookupID"].ToString();
            this.NMFC = row["GBOLNmfcItem"].ToString();
            this.FreightClass = row["GBOLFreightClass"].ToString();
            this.Weight = row["GBOLWeight"].ToString();
            this.HandlingUnits = row["GBOLShippingUnits"].ToString();
            this.HandlingUnitsType = row["GBOLShippingUnitsUOM"].ToString();
            this.SubUnits = row["GBOLSubUnits"].ToString();
            this.SubUnitsType = row["GBOLSubUnitsUOM"].ToString();
            this.Description = row["GBOLDescriptionOfGoods"].ToString();
            this.Reference = row["GBOLItemReference"].ToString();
            this.Hazardous = Plugins.Helpers.StringsAndNumbers.GetIndicator(row["GBOLHazmatFlag"]);
            this.HazmatContact = row["GBOLHazmatContact"].ToString();
            this.HazmatPhone = row["GBOLHazmatPhone"].ToString();
            // Stored rows carry no unit display ID, so it is always empty for items loaded this
            // way.
            this.UnitDisplayId = string.Empty;
        }

        [DataMember]
        public string UnitDisplayId
        {
            get { return unitDisplayId ?? string.Empty; }
            set { unitDisplayId = value; }
        }

        [DataMember]
        public string ItemLookupId
        {
            get { return this.itemLookupId ?? string.Empty; }
            set { this.itemLookupId = value; }
        }

        [DataMember]
        public string NMFC
        {
            get { return this.nMFC ?? string.Empty; }
            set { this.nMFC = value; }
        }

        [DataMember]
        public string FreightClass
        {
            get { return this.freightClass ?? string.Empty; }
            set { this.freightClass = value; }
        }

        [DataMember]
        public string Weight
        {
            get { return this.weight ?? string.Empty; }
            set { this.weight = value; }
        }

        [DataMember]
        public string HandlingUnits
        {
            get { return this.handlingUnits ?? string.Empty; }
            set { this.handlingUnits = value; }
        }

        [DataMember]
        public string HandlingUnitsType
        {
            get { return this.handlingUnitsType ?? string.Empty; }
            set { this.handlingUnitsType = value; }
        }

        [DataMember]
        public string SubUnits
        {
            get { return this.subUnits ?? string.Empty; }
            set { this.subUnits = value; }
        }

        [DataMember]
        public string SubUnitsType
        {
            get { return this.subUnitsType ?? string.Empty; }
            set { this.subUnitsType = value; }
        }

        [DataMember]
        public string Description
        {
            get { return this.description ?? string.Empty; }
            set { this.description = value; }
        }

        [DataMember]
        public string Reference
        {
            get { return this.reference ?? string.Empty; }
            set { this.reference = value; }
        }

        [DataMember]
        public bool Hazardous { get; set; }

        /// <summary>
        /// Neither constructor sets DisableHandlingUnits or SubUnitsRequired. The handler sets both
        /// to true for carrier "UPG", and they stay false otherwise.
        /// </summary>
        [DataMember]
        public bool DisableHandlingUnits { get; set; }

        [DataMember]
        public bool SubUnitsRequired { get; set; }

        /// <summary>
        /// From a FreightItem, contact and phone start empty and may be filled later by the
        /// handler.
        /// </summary>
        [DataMember]
        public string HazmatContact
        {
            get { return this.hazmatcontact ?? string.Empty; }
            set { this.hazmatcontact = value; }
        }

        [DataMember]
        public string HazmatPhone
        {
            get { return this.hazmatphone ?? string.Empty; }
            set { this.hazmatphone = value; }
        }
    }
}
