/*
 * Carries one quoted service from a rate shop: the NegRate and PubRate amounts, carrier, service
 * and account identifiers, ship weight, and an optional zone and service level.
 */
namespace WeltaZo.Plugins.dsBaseClass
{
    [System.Serializable()]
    public class RateShopItem
    {
        #region Constructors (1) 

        public RateShopItem()
        {
        }

        #endregion Constructors 

        #region Properties (10) 

        public decimal NegRate { get; set; }

        public decimal PubRate { get; set; }

        public string CarrierAbbreviation { get; set; }

        public string SiteServiceCode { get; set; }

        public string ServiceDescription { get; set; }

        public string AccountNumber { get; set; }

        public string AccountName { get; set; }

        public decimal ShipWeight { get; set; }

        public int? Zone { get; set; }

        public int? ServiceLevel { get; set; }

        #endregion Properties 

        #region Methods (1) 

        // Public Methods (1) 

        public RateShopItem ShallowCopy()
        {
            // MemberwiseClone copies every property's value, and strings are immutable, so setting
            // any property on the copy leaves the original unchanged.
            return (RateShopItem) MemberwiseClone();
        }

        #endregion Methods 
    }
}
