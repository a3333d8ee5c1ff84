/*
 * Plain types for the total-order rate shopper. TotalOrderRate holds one rate row with every value
 * as a string. TotalOrderRateShopSettings holds which optional details to show.
 * TotalOrderRateShopGridMapping holds one static int per setting name.
 */
using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.MessageState;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Web.TotalOrderRateShop
{
    /// <summary>
    /// Serializable, and all values are kept as strings, so any formatting happens before a row is
    /// built.
    /// </summary>
    [Serializable]
    public class TotalOrderRate
    {
        public string Carrier { get; set; }
        public string Service { get; set; }
        public string Description { get; set; }
        public string Account { get; set; }
        public string PubRate { get; set; }
        public string NegRate { get; set; }
        public string ShipWeight { get; set; }
        public string Class { get; set; }
        public string Zone { get; set; }
        public string ServiceLevel { get; set; }
    }

    [Serializable]
    public class TotalOrderRateShopSettings
    {
        /// <summary>
        /// By default freight class, published rate, service days and zones are shown, and the
        /// negotiated rate is hidden.
        /// </summary>
        public TotalOrderRateShopSettings()
        {
            ShowFreightClass = true;
            ShowNegRate = false;
            ShowPubRate = true;
            ShowServiceDays = true;
            ShowZones = true;
        }

        public bool ShowServiceDays { get; set; }
        public bool ShowFreightClass { get; set; }
        public bool ShowZones { get; set; }
        public bool ShowPubRate { get; set; }
        public bool ShowNegRate { get; set; }
    }

    /// <summary>
    /// Abstract with a protected constructor, so only its static fields are used.
    /// </summary>
    public abstract class TotalOrderRateShopGridMapping
    {
        protected TotalOrderRateShopGridMapping()
        {
        }

        /// <summary>
        /// These are static and neither readonly nor const. An assignment changes them for every
        /// request in the application domain.
        /// </summary>
        public static int ShowPubRate = 4;
        public static int ShowNegRate = 5;
        public static int ShowFreightClass = 7;
        public static int ShowZone = 8;
        public static int ShowServiceLevel = 9;
    }
}
