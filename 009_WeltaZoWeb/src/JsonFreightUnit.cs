/*
 * Carries one freight unit to the client as JSON, either as a blank unit for a new row or built
 * from a FreightUnit record. Dimensions and weight are held as strings, and each string property
 * reads null as an empty string. ToString serializes the object itself, writing only the
 * DataMember properties.
 */
namespace WeltaZo.Web
{
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.Text;
    using Plugins.dsBaseClass;

    [DataContract]
    public class JsonFreightUnit
    {
        /// <summary>
        /// Backing fields for the properties below; the getters turn a null stored here into an
        /// empty string.
        /// </summary>
        public string rowId;
        public string weight;
        public string unitType;
        public string reference1;
        public string reference2;
        public string length;
        public string width;
        public string height;
        public string dimUOM;
        public string weightUOM;
        public string unitId;

        /// <summary>
        /// A new unit defaults to inches and pounds, with every other value empty.
        /// </summary>
        public JsonFreightUnit()
        {
            this.UnitId = string.Empty;
            this.UnitType = "";
            this.Weight = string.Empty;
            this.DimUOM = "IN";
            this.WeightUOM = "LB";
            this.Length = string.Empty;
            this.Width = string.Empty;
            this.Height = string.Empty;
            this.Reference1 = string.Empty;
            this.Reference2 = string.Empty;
        }

        public JsonFreightUnit(FreightUnit item)
        {
            // A null unit is replaced by one with zero dimensions and weight and empty text, so
            // each number shows as "0".
            if (item == null)
            {
                item = new FreightUnit()
                {
                    DimHeight = 0,
                    DimLength = 0,
                    DimWidth = 0,
                    Ref1 = string.Empty,
                    Ref2 = string.Empty,
                    UnitId = string.Empty,
                    UnitUOM = "",
                    Weight = 0
                };
            }

            this.UnitId = item.UnitId ?? string.Empty;
            this.UnitType = item.UnitUOM != null ? item.UnitUOM.ToString() : string.Empty;
            this.Length = item.DimLength.ToString();
            this.Width = item.DimWidth.ToString();
            this.Height = item.DimHeight.ToString();
            // The units of measure come from the record itself; the "IN" and "LB" defaults of the
            // blank constructor do not apply here.
            this.DimUOM = item.DimUOM.ToString();
            this.Weight = item.Weight.ToString();
            this.WeightUOM = item.WeightUOM.ToString();
            this.Reference1 = item.Ref1 ?? string.Empty;
            this.Reference2 = item.Ref2 ?? string.Empty;
        }

        [DataMember]
        public string UnitId
        {
            get { return this.unitId ?? string.Empty; }
            set { this.unitId = value; }
        }

        [DataMember]
        public string UnitType
        {
            get { return this.unitType ?? string.Empty; }
            set { this.unitType = value; }
        }

        [DataMember]
        public string Length
        {
            get { return this.length ?? string.Empty; }
            set { this.length = value; }
        }

        [DataMember]
        public string Width
        {
            get { return this.width ?? string.Empty; }
            set { this.width = value; }
        }

        [DataMember]
        public string Height
        {
            get { return this.height ?? string.Empty; }
            set { this.height = value; }
        }

        [DataMember]
        public string Weight
        {
            get { return this.weight ?? string.Empty; }
            set { this.weight = value; }
        }

        [DataMember]
        public string DimUOM
        {
            get { return this.dimUOM ?? string.Empty; }
            set { this.dimUOM = value; }
        }

        [DataMember]
        public string WeightUOM
        {
            get { return this.weightUOM ?? string.Empty; }
            set { this.weightUOM = value; }
        }

        [DataMember]
        public string Reference1
        {
            get { return this.reference1 ?? string.Empty; }
            set { this.reference1 = value; }
        }

        [DataMember]
        public string Reference2
        {
            get { return this.reference2 ?? string.Empty; }
            set { this.reference2 = value; }
        }

        public override string ToString()
        {
            // Serializes this instance with the same DataContract rules the handler uses. The
            // bytes are decoded as UTF-8, the encoding the JSON serializer writes.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(JsonFreightUnit));

            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                serializer.WriteObject(memoryStream, this);
                return Encoding.UTF8.GetString(memoryStream.ToArray()); 
            }
        }
    }
}
