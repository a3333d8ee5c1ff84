using System.Text;
using WeltaZo.Integration.DataObjects.Shipping;

namespace App.Shipping.Support
{
    /// <summary>
    /// The text of a reserved field, set in pieces at given positions; a field made with a length
    /// keeps no text past it.
    /// </summary>
    internal class ReservedFieldValue
    {
        private readonly int length;
        private readonly StringBuilder text = new StringBuilder();

        public ReservedFieldValue()
        {
        }

        public ReservedFieldValue(int length)
        {
            this.length = length;
        }

        /// <summary>Writes the value from the position on, padding with spaces up to it.</summary>
        public void SetValue(int position, string value)
        {
            if (text.Length < position)
            {
                text.Append(' ', position - text.Length);
            }
            text.Remove(position, System.Math.Min(text.Length - position, (value ?? string.Empty).Length));
            text.Insert(position, value ?? string.Empty);
            if (length > 0 && text.Length > length)
            {
                text.Length = length;
            }
        }

        public override string ToString()
        {
            return text.ToString();
        }
    }

    /// <summary>The reserved field of a shipment.</summary>
    internal class ShipmentReservedFields
    {
        public ShipmentReservedFields(ShipmentIdentifier identifier)
        {
            Identifier = identifier;
        }

        public ShipmentIdentifier Identifier { get; private set; }

        public ReservedFieldValue ReservedField1 { get; set; }
    }

    /// <summary>The two reserved fields of a package, with its database id.</summary>
    internal class PackageReservedFields
    {
        public PackageReservedFields(PackageIdentifier identifier, int packageId)
        {
            Identifier = identifier;
            PackageId = packageId;
        }

        public PackageIdentifier Identifier { get; private set; }

        public int PackageId { get; private set; }

        public ReservedFieldValue ReservedField1 { get; set; }

        public ReservedFieldValue ReservedField2 { get; set; }
    }
}
