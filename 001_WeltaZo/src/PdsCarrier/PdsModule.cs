namespace PdsCarrier
{
    /// <summary>
    /// The PDS carrier: its accounts are generic carrier accounts, so it ships, rates and labels as
    /// the generic carrier does; its close sends the PDS manifest file.
    /// </summary>
    internal class PdsModule : cbO.cch
    {
        public override ShippingServices.CloseTransmitter GetCloseTransmitter()
        {
            return new PdsCarrierModule(CarrierName);
        }
    }
}
