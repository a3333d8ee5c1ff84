/*
 * Lists the two carriers that a SurePost final-mile delivery can name.
 */
namespace WeltaZo.Carriers.Dalsalor.Gateways
{
    public enum SurePostFinalMileDeliveryCarrier
    {
        USPS,
        DALSALOR,
    }
}
