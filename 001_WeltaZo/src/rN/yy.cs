using WeltaZo.Integration.DataObjects.Shipping;

namespace rN
{
    /// <summary>An address type with the one-letter code stored for it in ReferenceType.</summary>
    internal class yy
    {
        public yy(string code, AddressType type)
        {
            yC = code;
            yE = type;
        }

        public string yC { get; private set; }

        public AddressType yE { get; private set; }
    }

    /// <summary>The order, workstation, ship-to country and site account ids of a new shipment.</summary>
    internal class yF
    {
        public int yM { get; set; }
        public int yP { get; set; }
        public int yS { get; set; }
        public int yV { get; set; }
    }
}
