/*
 * Helper contracts and enumerations for charges: the level and pricing of a handling charge, a web
 * site's host, virtual directory and label-data endpoint, and a totalizer that sums a package data
 * set by one of thirteen formulas chosen through TotalizeOption.
 */
using System;
using System.ComponentModel;
using System.Web;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Plugins.Helpers {
    public enum HandlingChargeLeveloption {
        Shipment, Package
    }

    public enum HandlingChargeTypeOption {
        Fixed, FreightPercentage, TotalPercentage,
        FreightPercentageNegotiated, TotalPercentageNegotiated
    }

    public interface IWeltaZoWebSiteInfo {
        string Host { get; set; }
        /// <summary>
        /// The property is spelled VirtualDirectoy, and implementers must use that exact spelling.
        /// </summary>
        string VirtualDirectoy { get; set; }
        Uri GetLabelDataEndpoint { get; set; }
    }

    public interface ITotalizer {
        /// <summary>
        /// The option picks which terms are summed, as listed in each TotalizeOption Description.
        /// </summary>
        decimal GetTotal(PackageDataSet pkgDS, TotalizeOption option);
    }

    /// <summary>
    /// Members take values from 0, so Type1 is 0 and Type13 is 12, one less than the number in each
    /// member's comment, and anything stored or sent as a number carries the lower value. Type1 to
    /// Type9 use the shipment's published or negotiated rate, and Type10 to Type13 the alternate
    /// rate with no PkgSS term.
    /// </summary>
    public enum TotalizeOption {
        // 1 Amount
        [Description("Amount")]
            Type1,

        // 2 Amount + ShipPubRate
        [Description("Amount + ShipPubRate")]
            Type2,

        // 3 Amount + ShipPubRate + PackageHandlingCharge
        [Description("Amount + ShipPubRate + PackageHandlingCharge")]
            Type3,

        // 4 Amount + ShipPubRate + PkgSSPubRate
        [Description("Amount + ShipPubRate + PkgSSPubRate")]
            Type4,

        // 5 Amount + ShipPubRate + PackageHandlingCharge + PkgSSPubRate
        [Description("Amount + ShipPubRate + PackageHandlingCharge + PkgSSPubRate")]
            Type5,

        // 6 Amount + ShipNegRate
        [Description("Amount + ShipNegRate")]
            Type6,

        // 7 Amount + ShipNegRate + PackageHandlingCharge
        [Description("Amount + ShipNegRate + PackageHandlingCharge")]
            Type7,

        // 8 Amount + ShipNegRate + PkgSSNegRate
        [Description("Amount + ShipNegRate + PkgSSNegRate")]
            Type8,

        // 9 Amount + ShipNegRate + PackageHandlingCharge + PkgSSNegRate
        [Description("Amount + ShipNegRate + PackageHandlingCharge + PkgSSNegRate")]
            Type9,

        // 10 Amount + AltShipPubRate
        [Description("Amount + AltShipPubRate")]
            Type10,

        // 11 Amount + AltShipPubRate + PackageHandlingCharge
        [Description("Amount + AltShipPubRate + PackageHandlingCharge")]
            Type11,

        // 12 Amount + AltShipNegRate
        [Description("Amount + AltShipNegRate")]
            Type12,

        // 13 Amount + AltShipNegRate + PackageHandlingCharge
        [Description("Amount + AltShipNegRate + PackageHandlingCharge")]
            Type13
    }

}
