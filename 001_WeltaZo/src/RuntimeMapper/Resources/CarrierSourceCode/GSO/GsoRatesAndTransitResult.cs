/*
 * Holds the total transportation amount, billed units and zone from a GSO rate quote.
 */
namespace RuntimeMapper.Resources.CarrierSourceCode.GSO
{
    class GsoRatesAndTransitResult
    {
        public decimal TransportationAmount { get; set; }

        public int Units { get; set; }

        public int Zone { get; set; }
    }
}
