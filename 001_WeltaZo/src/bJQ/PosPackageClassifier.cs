using System;
using System.Collections.Generic;

namespace bJQ
{
    /// <summary>
    /// The USPS API codes of a POS package: the mail class of its service type code, its rate
    /// indicator, processing category and extra service codes (the labels and rate requests of
    /// bKD and bJR.bKh send them).
    /// </summary>
    internal class PosPackageClassifier
    {
        private static readonly Dictionary<string, string> DomesticMailClasses = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "PM", "PRIORITY_MAIL" },
            { "EX", "PRIORITY_MAIL_EXPRESS" },
            { "EM", "PRIORITY_MAIL_EXPRESS" },
            { "FC", "USPS_GROUND_ADVANTAGE" },
            { "GA", "USPS_GROUND_ADVANTAGE" },
            { "PS", "PARCEL_SELECT" },
            { "LW", "PARCEL_SELECT_LIGHTWEIGHT" },
            { "BB", "BOUND_PRINTED_MATTER" },
            { "BP", "BOUND_PRINTED_MATTER" },
            { "BS", "MEDIA_MAIL" },
            { "BL", "LIBRARY_MAIL" },
        };

        private static readonly Dictionary<string, string> InternationalMailClasses = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "PM", "PRIORITY_MAIL_INTERNATIONAL" },
            { "EX", "PRIORITY_MAIL_EXPRESS_INTERNATIONAL" },
            { "EM", "PRIORITY_MAIL_EXPRESS_INTERNATIONAL" },
            { "FC", "FIRST-CLASS_PACKAGE_INTERNATIONAL_SERVICE" },
            { "GA", "FIRST-CLASS_PACKAGE_INTERNATIONAL_SERVICE" },
        };

        private static readonly HashSet<string> EnvelopeRateIndicators = new HashSet<string> { "FE", "FA", "FP", "E4", "E6" };

        /// <summary>
        /// The API mail class of a service type code ("PM" gives PRIORITY_MAIL, or
        /// PRIORITY_MAIL_INTERNATIONAL abroad); an unknown code is sent as it is.
        /// </summary>
        public static string GetMailClass(string serviceTypeCode, bool international)
        {
            string mailClass;
            var table = international ? InternationalMailClasses : DomesticMailClasses;
            return table.TryGetValue(serviceTypeCode ?? string.Empty, out mailClass) ? mailClass : serviceTypeCode;
        }

        /// <summary>
        /// A machinable parcel is at most 27 x 17 x 17 inches and 25 lb (USPS DMM 201.7.5).
        /// </summary>
        public static bool IsMachinable(decimal weight, int length, int width, int height)
        {
            return weight <= 25m && length <= 27 && width <= 17 && height <= 17;
        }

        /// <summary>
        /// The flat rate product's indicator of the POS service (Edi.EdiCodeTables) or SP, single
        /// piece.
        /// </summary>
        public string GetRateIndicator(string mailClass, string abbreviation, int length, int width, int height)
        {
            string indicator;
            if (new Edi.EdiCodeTables().RateIndicators.TryGetValue(abbreviation ?? string.Empty, out indicator) && indicator != "SP")
            {
                return indicator;
            }
            return "SP";
        }

        /// <summary>
        /// FLATS for the flat rate envelopes, else MACHINABLE or NON_MACHINABLE by the size of the
        /// piece.
        /// </summary>
        public string GetProcessingCategory(string abbreviation, string serviceTypeCode, decimal weight, int length, int width, int height)
        {
            if (EnvelopeRateIndicators.Contains(GetRateIndicator(null, abbreviation, length, width, height)))
            {
                return "FLATS";
            }
            return IsMachinable(weight, length, width, height) ? "MACHINABLE" : "NON_MACHINABLE";
        }

        /// <summary>
        /// The extra service codes of the package's special services (ServiceCodeMapper), with
        /// USPS Tracking (920) when addTracking is set.
        /// </summary>
        public int[] GetExtraServices(string abbreviation, string serviceTypeCode, App.Shipping.Support.ShipmentReferenceLookup accessorials, bool addTracking)
        {
            return ServiceCodes.ServiceCodeMapper.bHg(serviceTypeCode, accessorials, addTracking);
        }
    }
}
