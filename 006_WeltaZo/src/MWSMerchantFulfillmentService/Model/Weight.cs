using MWSClientCsRuntime;
using System.Xml.Serialization;

namespace MWSMerchantFulfillmentService.Model
{
    /// <summary>
    /// Data type for the weight sent in merchant fulfillment requests. The element order is Value
    /// then Unit, fixed both by the XmlElement Order values and by
    /// ReadFragmentFrom/WriteFragmentTo; keep all three in step.
    /// </summary>
    public class Weight : AbstractMwsObject
    {
        private decimal _value;
        private string _unit;

        /// <summary>
        /// Gets and sets the Value property.  
        ///  Magnitude of the weight.
        /// </summary>
        [XmlElement(Order = 0)]
        public decimal Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Sets the Value property.
        /// </summary>
        /// <param name="value">Magnitude of the weight.</param>
        /// <returns>this instance.</returns>
        public Weight WithValue(decimal value)
        {
            _value = value;
            return this;
        }

        /// <summary>
        /// Checks if Value property is set.
        /// </summary>
        /// <returns>true if Value property is set.</returns>
        public bool IsSetValue()
        {
            // Only a positive value counts as set, so a weight explicitly assigned 0 or a negative
            // amount reports as not set.
            return this._value > 0M;
        }

        /// <summary>
        /// Gets and sets the Unit property.  
        ///  Unit of the weight
        /// </summary>
        [XmlElement(Order = 1)]
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// Sets the Unit property.
        /// </summary>
        /// <param name="unit">Unit of the weight</param>
        /// <returns>this instance.</returns>
        public Weight WithUnit(string unit)
        {
            _unit = unit;
            return this;
        }

        /// <summary>
        /// Checks if Unit property is set.
        /// </summary>
        /// <returns>true if Unit property is set.</returns>
        public bool IsSetUnit()
        {
            // Unit counts as set whenever it is non-null, including an empty string.
            return this._unit != null;
        }

        /// <summary>
        /// Reads values from a <see cref="IMwsReader"/>.
        /// </summary>
        /// <remarks>
        /// Read values in the following order: Value, Unit
        /// 
        /// If any complex properties need to be read, ReadFragmentFrom must be called on IMwsReader for each of them in the above order;
        /// </remarks>
        /// <param name="reader">Reader to read from</param> 
        public override void ReadFragmentFrom(IMwsReader reader)
        {
            // Reads must follow the same Value, Unit order that WriteFragmentTo writes.
            _value = reader.Read<decimal>("Value");
            _unit = reader.Read<string>("Unit");
        }

        /// <summary>
        /// Writes values to a <see cref="IMwsWriter"/>.
        /// </summary>
        /// <remarks>
        /// Write values in the following order: Value, Unit
        /// 
        /// If any complex properties need to be read, WriteFragmentTo must be called on IMwsWriter for each of them in the above order;
        /// </remarks>
        /// <param name="writer">Writer to write to</param> 
        public override void WriteFragmentTo(IMwsWriter writer)
        {
            writer.Write("Value", _value);
            writer.Write("Unit", _unit);
        }

        /// <summary>
        /// Writes <see cref="IMwsObject"/> to a <see cref="IMwsWriter"/>.
        /// </summary>
        /// <remarks>
        /// Calls WriteStartElement(namespaceUri, localName) followed by WriteFragmentTo(), and finally WriteEndElement() on writer.
        /// </remarks> 
        /// <param name="writer">Writer to write to</param> 
        public override void WriteTo(IMwsWriter writer) 
        {
            // Writes this object as a "Weight" element in the MerchantFulfillment namespace, with
            // its fields written through WriteFragmentTo.
            writer.Write("https://mws.amazonservices.com/MerchantFulfillment/2015-06-01", "Weight", this);
        }

        public Weight(decimal value, string unit)
        {
            _value = value;
            _unit = unit;
        }

        /// <summary>
        /// XmlSerializer needs a parameterless constructor. Objects built here start with Value 0
        /// and Unit null, so both IsSet checks return false.
        /// </summary>
        public Weight() 
        {
        }
    }
}
