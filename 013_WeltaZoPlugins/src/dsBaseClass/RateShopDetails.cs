/*
 * Holds the outcome of one rate shop: a shopped flag, a name, a package count, a list of candidate
 * rate items and one selected item kept apart from that list. Items can only be appended or
 * cleared. SetOptimalSelection stores the reference it is given without checking that it is in the
 * list. ClearRateShopItems leaves the selection as it is, so clear both when starting over.
 */
using System.Collections.Generic;

namespace WeltaZo.Plugins.dsBaseClass
{
    [System.Serializable()]
    public class RateShopDetails
    {
        #region Fields (2) 

        private RateShopItem optimalSelection;
        /// <summary>
        /// Readonly reference, so ClearRateShopItems empties this same list in place rather than
        /// replacing it.
        /// </summary>
        private readonly List<RateShopItem> rateShopItems = new List<RateShopItem>();

        #endregion Fields 

        #region Constructors (1) 

        public RateShopDetails()
        {
            RateShopped = false;
            RateShopName = string.Empty;
            PackageCount = 0;
        }

        #endregion Constructors 

        #region Properties (5) 

        public bool RateShopped { get; set; }

        public string RateShopName { get; set; }

        public int PackageCount { get; set; }

        public RateShopItem OptimalSelection
        {
            get { return optimalSelection; }
        }

        public IEnumerable<RateShopItem> AvailableRates
        {
            // Returns the live list itself, so callers enumerating it see later additions and
            // clears.
            get { return rateShopItems; }
        }

        #endregion Properties 

        #region Methods (5) 

        public void AddRateShopItem(RateShopItem item)
        {
            rateShopItems.Add(item);
        }

        public void AddRateShopItems(IEnumerable<RateShopItem> items)
        {
            rateShopItems.AddRange(items);
        }

        public void ClearRateShopItems()
        {
            rateShopItems.Clear();
        }

        public void ClearOptimalSelection()
        {
            optimalSelection = null;
        }

        public void SetOptimalSelection(RateShopItem item)
        {
            optimalSelection = item;
        }

        #endregion Methods 
    }
}
