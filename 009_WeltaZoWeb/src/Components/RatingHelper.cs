/*
 * Prices shipments by turning a dsBaseClass into calls on a shared Rating instance and returning
 * the DataSet it produces. Before most calls, SetBaseClassForRating rewrites fields of the passed
 * object in place from its special services, shipping settings and the clock, so callers see those
 * changed values afterward. A second path chooses an alternate service, taking it first from the
 * object and then from XML\AlternateRates.xml. It prices that service either as a rate shop group
 * or through a carrier account from DataServices, and stores the rates on the object.
 * SetPackageAlternateRate passes those stored values on, and does nothing unless AlternateService
 * was set first, as ApplyAlternateRate does.
 */
using System;
using System.Data;
using System.Linq;
using WeltaZo.Web.Core;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// Helper class for rating options.
    /// </summary>
    public class RatingHelper
    {
        /// <summary>Gets the rating based on the base class passed in for the given site.</summary>
        /// <param name="dsBase">The base class with rate information.</param>
        public static DataSet GetRateShop(dsBaseClass dsBase)
        {
            // Normalizes dsBase in place first, so the residential flag, declared value, freight
            // class, ship date and unboxed flag sent below already reflect special services and
            // defaults.
            SetBaseClassForRating(dsBase);

            // NEG is requested when the RateShopOnNegRates shipping setting equals
            // Boolean.TrueString ("True"), otherwise PUB. GetTotalOrderRateShop, GetRateShopArray
            // and ApplyAlternateRate apply the same rule.
            string rateType = SettingsHelper.ShippingSettingEquals("RateShopOnNegRates", Boolean.TrueString) ? "NEG" : "PUB";

            return
                rating.RateShopArray(dsBase.SiteName, dsBase.ShipToAddress1, dsBase.ShipToCity, dsBase.ShipToState,
                                                dsBase.ShipToZip, dsBase.ShipToCountry, "0", dsBase.ActualWeight.ToString(),
                                                dsBase.Height.ToString(), dsBase.Length.ToString(), dsBase.Width.ToString(),
                                                dsBase.RateShopGroup, rateType, dsBase.IsResidential,
                                                dsBase.DeclaredValue, dsBase.ShipDate, dsBase.InHandDate,
                                                dsBase.FreightClass, dsBase.FreightDetails, dsBase.IsUnboxed);
        }
        /// <summary>Gets the rating based on the base class passed in for the given site.</summary>
        /// <param name="dsBase">The base class with rate information.</param>
        public static DataSet GetTotalOrderRateShop(dsBaseClass dsBase)
        {
            
            string rateType = SettingsHelper.ShippingSettingEquals("RateShopOnNegRates", Boolean.TrueString) ? "NEG" : "PUB";

            // No SetBaseClassForRating call happens here, so dsBase reaches TotalOrderRateShop
            // with whatever field values the caller left in it.
            return rating.TotalOrderRateShop(dsBase, rateType);
           
        }
        

        /// <summary>Gets the rating based on the base class passed in for the given site.</summary>
        /// <param name="dsBase">The base class with rate information.</param>
        public static DataSet GetRateShopArray(dsBaseClass dsBase)
        {
            // Same normalization and RateShopArray request as GetRateShop, rating
            // dsBase.RateShopGroup with the NEG/PUB rule.
            SetBaseClassForRating(dsBase);

            string rateType = SettingsHelper.ShippingSettingEquals("RateShopOnNegRates", Boolean.TrueString) ? "NEG" : "PUB";

            return
                rating.RateShopArray(dsBase.SiteName, dsBase.ShipToAddress1, dsBase.ShipToCity, dsBase.ShipToState,
                                                dsBase.ShipToZip, dsBase.ShipToCountry, "0", dsBase.ActualWeight.ToString(),
                                                dsBase.Height.ToString(), dsBase.Length.ToString(), dsBase.Width.ToString(),
                                                dsBase.RateShopGroup, rateType, dsBase.IsResidential,
                                                dsBase.DeclaredValue, dsBase.ShipDate, dsBase.InHandDate,
                                                dsBase.FreightClass, dsBase.FreightDetails, dsBase.IsUnboxed);
        }

        /// <summary>
        /// Gets the rating based on the base class passed in for the given site.
        /// </summary>
        /// <param name="dsBase">The base class with rate information.</param>
        public static DataSet GetRate(dsBaseClass dsBase)
        {
            // Note:  This call should only request a single rate.
            SetBaseClassForRating(dsBase);

            // Single-service request for RequestedService with the caller's account and carrier.
            // The ship date goes through GetDateOrToday, so a past or unparseable date is sent as
            // the current time.
            return rating.GetRate(dsBase.SiteName, dsBase.AccountName, dsBase.AccountNumber, dsBase.ShipToAddress1,
                dsBase.ShipToCity, dsBase.ShipToState, dsBase.ShipToZip, dsBase.ShipToCountry, "0",
                dsBase.ActualWeight.ToString(), dsBase.Height.ToString(), dsBase.Length.ToString(), dsBase.Width.ToString(),
                dsBase.RequestedService, dsBase.CarrierAbbrev, dsBase.FreightClass.ToString(), dsBase.FreightCompany,
                dsBase.FreightDiscount.ToString(), dsBase.ActualWeight.ToString(), dsBase.IsResidential,
                dsBase.DeclaredValue, GetDateOrToday(dsBase.ShipDate), dsBase.FreightShipmentMinimumRate, dsBase.IsUnboxed);
        }

        /// <summary>
        /// This passes through to the web core rating request for a 'price'.
        /// </summary>
        /// <param name="dsBase">The ds base.</param>
        /// <returns>A price</returns>
        public static DataSet GetZeroRate(dsBaseClass dsBase)
        {
            // The zero-rate request receives the whole dsBase without the SetBaseClassForRating
            // step.
            DataSet DT = rating.GetZeroRate(dsBase);

            if (AppHelper.HasRows(DT))
            {
                // Only the first row is checked and patched. A DBNull column converts to an empty
                // string, so null and blank values both trigger the lookup.
                if (DT.Tables[0].Rows[0]["SiteServiceCode"].ToString().Length == 0 ||
                    DT.Tables[0].Rows[0]["ServiceDescription"].ToString().Length == 0)
                {
                    // Falls back to the site's own code and name for the requested service. When
                    // the summary is null, the row is returned with its blank fields.
                    SiteCarrierHelper.SiteServiceSummary siteServiceSummary =
                        SiteCarrierHelper.GetSiteServiceSummary(dsBase.SiteName, dsBase.RequestedService);

                    if (siteServiceSummary != null)
                    {
                        DT.Tables[0].Rows[0]["SiteServiceCode"] = siteServiceSummary.SiteServiceCode;
                        DT.Tables[0].Rows[0]["ServiceDescription"] = siteServiceSummary.SiteServiceName;
                        // AcceptChanges marks the patched row as unchanged, so later readers of
                        // the DataSet see the filled-in values as original data rather than
                        // pending edits.
                        DT.AcceptChanges();
                    }
                }
            }
            return DT;
        }
        
        /// <summary>Applies the alternate rate if exists.</summary>
        /// <param name="dsBase">The base class with rate information.</param>
        public static void ApplyAlternateRate(dsBaseClass dsBase)
        {
            // Any failure below, including lookups, reading the file and rating calls, is rethrown
            // with an "Alternate Rating " prefix and the original as the inner exception.
            try
            {
                // The chosen alternate is written back even when it is null, so a later
                // SetPackageAlternateRate call skips the package.
                dsBase.AlternateService = GetAlternateService(dsBase);
                if (String.IsNullOrEmpty(dsBase.AlternateService))
                    return;

                // Normalization happens only once an alternate exists. Without one, the method
                // returns before touching any other dsBase field.
                SetBaseClassForRating(dsBase);

                // An alternate that names a rate shop group for the site is rate shopped across
                // that group. Any other code is priced as a single service with a carrier account.
                if (IsRateShopGroup(dsBase.SiteName, dsBase.AlternateService))
                {
                    var rateType = SettingsHelper.ShippingSettingEquals("RateShopOnNegRates", Boolean.TrueString)
                                       ? "NEG"
                                       : "PUB";

                    // RateShop receives the group name where the other calls pass RequestedService
                    // or RateShopGroup.
                    var alternate = rating.RateShop(dsBase.SiteName, dsBase.ShipToAddress1, dsBase.ShipToCity,
                                                    dsBase.ShipToState, dsBase.ShipToZip, dsBase.ShipToCountry, "0",
                                                    dsBase.ActualWeight.ToString(), dsBase.Height.ToString(),
                                                    dsBase.Length.ToString(), dsBase.Width.ToString(),
                                                    dsBase.AlternateService, rateType, dsBase.IsResidential,
                                                    dsBase.DeclaredValue, dsBase.ShipDate, dsBase.InHandDate,
                                                    dsBase.FreightClass, dsBase.FreightDetails, dsBase.IsUnboxed);

                    // No rows leaves AltPubRate and AltNegRate at their earlier values, while
                    // AlternateService still holds the group name.
                    if (alternate == null || alternate.Tables.Count == 0 || alternate.Tables[0].Rows.Count == 0)
                        return;

                    // The group name is replaced by the concrete service code of the first
                    // returned row, and that row's rates go through MakeDecimalOrZero.
                    dsBase.AlternateService = alternate.Tables[0].Rows[0]["SiteServiceCode"].ToString();
                    dsBase.AltPubRate = InputHelper.MakeDecimalOrZero(alternate.Tables[0].Rows[0]["PubRate"]);
                    dsBase.AltNegRate = InputHelper.MakeDecimalOrZero(alternate.Tables[0].Rows[0]["NegRate"]);
                }
                else
                {
                    // A service with no carrier abbreviation for the site cannot be priced. The
                    // method stops with AlternateService set but no alternate rates.
                    var alternateCarrierAbbreviation = GetCarrierAbbreviation(dsBase.SiteName, dsBase.AlternateService);

                    if (String.IsNullOrEmpty(alternateCarrierAbbreviation))
                        return;

                    // Starts from the shipment's own account, which is kept while the alternate
                    // uses the same carrier.
                    var alternateAccountName = dsBase.AccountName;
                    var alternateAccountNumber = dsBase.AccountNumber;


                    // string.Equals is ordinal and case-sensitive, so abbreviations differing only
                    // in case count as different carriers and trigger the default-account lookup.
                    if (!dsBase.CarrierAbbrev.Equals(alternateCarrierAbbreviation))
                    {
                        // For a different carrier, the first default account row for that carrier
                        // on the site supplies the name and number. With no row, pricing stops.
                        var alternateAccounts = dataServices.ListSiteAccountDefault(dsBase.SiteName,
                                                                                    alternateCarrierAbbreviation);

                        if (alternateAccounts == null || alternateAccounts.Tables.Count == 0 ||
                            alternateAccounts.Tables[0].Rows.Count == 0)
                            return;

                        alternateAccountName = alternateAccounts.Tables[0].Rows[0]["AccountName"].ToString();
                        alternateAccountNumber = alternateAccounts.Tables[0].Rows[0]["AccountNumber"].ToString();
                    }

                    // Same argument layout as GetRate, but with the alternate service, its carrier
                    // abbreviation and the chosen account.
                    var alternateRate = rating.GetRate(dsBase.SiteName,
                                                       alternateAccountName,
                                                       alternateAccountNumber,
                                                       dsBase.ShipToAddress1, dsBase.ShipToCity, dsBase.ShipToState,
                                                       dsBase.ShipToZip, dsBase.ShipToCountry,
                                                       "0", dsBase.ActualWeight.ToString(), dsBase.Height.ToString(),
                                                       dsBase.Length.ToString(), dsBase.Width.ToString(),
                                                       dsBase.AlternateService, alternateCarrierAbbreviation,
                                                       dsBase.FreightClass.ToString(), dsBase.FreightCompany,
                                                       dsBase.FreightDiscount.ToString(),
                                                       dsBase.ActualWeight.ToString(), dsBase.IsResidential,
                                                       dsBase.DeclaredValue,
                                                       GetDateOrToday(dsBase.ShipDate), dsBase.FreightShipmentMinimumRate, dsBase.IsUnboxed);

                    // Takes PubRate and NegRate from the first row of the result.
                    dsBase.AltPubRate =
                        InputHelper.MakeDecimalOrZero(
                            alternateRate.Tables[0].Rows[0]["PubRate"]);
                    dsBase.AltNegRate =
                        InputHelper.MakeDecimalOrZero(
                            alternateRate.Tables[0].Rows[0]["NegRate"]);
                }
            }
            catch (Exception exception)
            {
                throw new Exception("Alternate Rating " + exception.Message, exception);
            }
        }

        /// <summary>
        /// Returns the parsed date when it is now or later. A past, missing or unparseable input
        /// yields DateTime.Now.
        /// </summary>
        public static DateTime GetDateOrToday(string input)
        {
            DateTime output;

            if (DateTime.TryParse(input, out output))
            {
                TimeSpan difference = (output - DateTime.Now);

                if (difference.Days < 0)
                    return DateTime.Now;

                // Days truncates toward zero, so a date 6 hours in the past gives Days 0 and
                // passes the first check, but TotalMinutes is -360 and catches it. An input one
                // hour ahead is returned unchanged.
                if (difference.TotalMinutes < 0)
                    return DateTime.Now;

                return output;
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Sets the package alternate rate.
        /// </summary>
        /// <param name="dsBase">The ds base.</param>
        public static void SetPackageAlternateRate(dsBaseClass dsBase)
        {
            // Does nothing without an alternate service, so it belongs after ApplyAlternateRate.
            // The stored AltPubRate and AltNegRate are sent with the order, shipment and current
            // package identifiers.
            if (String.IsNullOrEmpty(dsBase.AlternateService))
                return;

            rating.SetPackageAlternateRate(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage,
                dsBase.AlternateService, dsBase.AltPubRate, dsBase.AltNegRate);
        }
        
        #region Private
        /// <summary>
        /// Overwrites five fields of dsBase. An already-set residential or unboxed flag, a nonzero
        /// class and a parseable date are kept, but DeclaredValue prefers a special service amount
        /// over the stored value.
        /// </summary>
        private static void SetBaseClassForRating(dsBaseClass dsBase)
        {
            dsBase.IsResidential = HasResidentialDelivery(dsBase);
            dsBase.DeclaredValue = DeclaredValue(dsBase);
            dsBase.FreightClass = GetFreightClass(dsBase);
            // An unparseable ship date is replaced by the current time as a string, which
            // GetDateOrToday can parse again later.
            dsBase.ShipDate = ShipDateOrNow(dsBase);

            dsBase.IsUnboxed = IsUnboxed(dsBase);
        }
        /// <summary>
        /// An unparseable or empty ship date becomes DateTime.Now.ToString() in the current
        /// culture's format. A parseable one is returned as the original string.
        /// </summary>
        public static string ShipDateOrNow(dsBaseClass dsBase)
        {
            return !DateTime.TryParse(dsBase.ShipDate, out _) ? DateTime.Now.ToString() : dsBase.ShipDate;
        }

        /// <summary>
        /// Checks to determine if IsUnboxed was set or if the special service was set 
        /// </summary>
        /// <param name="dsBase">The ds base.</param>
        /// <returns><c>true</c> if it is unboxed, <c>false</c> otherwise.</returns>
        public static bool IsUnboxed(dsBaseClass dsBase)
        {
            //Check if the object is IsUnboxed
            if (dsBase.IsUnboxed == true)
                return true;
            // Names are matched case-insensitively with the invariant culture, and rows with a
            // null name are skipped. Any one of the three listed services marks the package
            // unboxed.
            if (dsBase.SpecialServicesDataSet.SpecialServicesTable.Any(x => x.SpecialServiceName != null && x.SpecialServiceName.Equals("Nonstandard Container", StringComparison.InvariantCultureIgnoreCase)))
                return true;

            if (dsBase.SpecialServicesDataSet.SpecialServicesTable.Any(x => x.SpecialServiceName != null && x.SpecialServiceName.Equals("Unboxed Parcel", StringComparison.InvariantCultureIgnoreCase)))
                return true;

            if (dsBase.SpecialServicesDataSet.SpecialServicesTable.Any(x => x.SpecialServiceName != null && x.SpecialServiceName.Equals("Additional Handling", StringComparison.InvariantCultureIgnoreCase)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Residential when the flag is already set or any special service row is named Residential
        /// Delivery, matched case-insensitively.
        /// </summary>
        public static bool HasResidentialDelivery(dsBaseClass dsBase)
        {
            if (dsBase.IsResidential)
                return true;

            return dsBase.SpecialServicesDataSet.SpecialServicesTable.FirstOrDefault(x => x.SpecialServiceName != null && x.SpecialServiceName.Equals("Residential Delivery", StringComparison.InvariantCultureIgnoreCase)) != null;
        }

        /// <summary>
        /// The first matching service in this order wins: Insurance, then Declared Value, then
        /// Asset Protection. The stored DeclaredValue is kept only when none is present. For
        /// example, Insurance at 500 and Declared Value at 200 give 500.
        /// </summary>
        public static decimal DeclaredValue(dsBaseClass dsBase)
        {
            var insurance = dsBase.SpecialServicesDataSet.SpecialServicesTable.FirstOrDefault(x => x.SpecialServiceName != null && x.SpecialServiceName.Equals("Insurance", StringComparison.InvariantCultureIgnoreCase));
            if (insurance != null)
                return insurance.Amount;

            var declareValue = dsBase.SpecialServicesDataSet.SpecialServicesTable.FirstOrDefault(x => x.SpecialServiceName != null && x.SpecialServiceName.Equals("Declared Value", StringComparison.InvariantCultureIgnoreCase));
            if (declareValue != null)
                return declareValue.Amount;

            var assetProtection = dsBase.SpecialServicesDataSet.SpecialServicesTable.FirstOrDefault(x => x.SpecialServiceName != null && x.SpecialServiceName.Equals("Asset Protection", StringComparison.InvariantCultureIgnoreCase));
            if (assetProtection != null)
                return assetProtection.Amount;

            return dsBase.DeclaredValue;
        }

        /// <summary>
        /// A nonzero stored class wins. Otherwise the DefaultClass setting is used if it parses to
        /// a nonzero decimal, and 70 is the final fallback. For example, a setting of "85" gives
        /// 85, while an empty, zero or non-numeric setting gives 70.
        /// </summary>
        public static decimal GetFreightClass(dsBaseClass dsBase)
        {
            if (dsBase.FreightClass != 0)
                return dsBase.FreightClass;

            decimal decimalClass;

            if (decimal.TryParse(DefaultClass, out decimalClass))
            {
                if (decimalClass != 0)
                    return decimalClass;
            }
            return 70;
        }

        /// <summary>
        /// True when the site has at least one rate shop group row under this name. A null or empty
        /// result counts as no group.
        /// </summary>
        private static bool IsRateShopGroup(string siteName, string target)
        {
            DataSet dtRateShopGroup = dataServices.ListRateShopGroupByName(siteName, target);

            if (dtRateShopGroup == null || dtRateShopGroup.Tables.Count == 0 || dtRateShopGroup.Tables[0].Rows.Count == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Returns the first row's CarrierAbbreviation, or null when the lookup yields nothing,
        /// which ApplyAlternateRate treats as unpriceable.
        /// </summary>
        private static string GetCarrierAbbreviation(string siteName, string siteServiceCode)
        {
            DataSet dsCarrierAbbreviation = SiteCarrierHelper.ListCarrierAbbreviationBySiteService(siteName, siteServiceCode);

            if (dsCarrierAbbreviation == null || dsCarrierAbbreviation.Tables.Count == 0 || dsCarrierAbbreviation.Tables[0].Rows.Count == 0)
                return null;

            return dsCarrierAbbreviation.Tables[0].Rows[0]["CarrierAbbreviation"].ToString();
        }

        /// <summary>
        /// An alternate already on dsBase takes precedence over the configuration file.
        /// </summary>
        private static string GetAlternateService(dsBaseClass dsBase)
        {
            if (!String.IsNullOrEmpty(dsBase.AlternateService))
                return dsBase.AlternateService;

            // The file is read from the XML folder under the application base directory on every
            // call. A missing file means no alternate.
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory + @"\XML\AlternateRates.xml";

            if (!System.IO.File.Exists(baseDirectory))
                return null;

            //get a list of all the rates checks.

            DataSet DataSet = new DataSet();
            DataSet.ReadXml(baseDirectory);

            if (DataSet.Tables.Count == 0 || DataSet.Tables[0].Rows.Count == 0)
                return null;

            // Matches the requested service and site, with quotes doubled so each value stays
            // inside its quoted literal in the DataTable filter expression.
            string filter = string.Format("SiteServiceCode='{0}' and SiteName='{1}'",
                                                      EscapeFilterValue(dsBase.RequestedService),
                                                      EscapeFilterValue(dsBase.SiteName));

            DataRow[] rows = DataSet.Tables[0].Select(filter);

            if (rows == null || rows.Length == 0)
                return null;

            // Only the first matching row counts, and its UseAlternateRate must be Y in either
            // case. Any other value, including N or blank, gives no alternate.
            if (String.Compare(rows[0]["UseAlternateRate"].ToString(), "Y", true) != 00)
                return null;

            return rows[0]["AltSiteServiceCode"].ToString();
        }

        /// <summary>
        /// a'b becomes a''b, which the filter reads back as a'b. Null stays null and formats into
        /// the filter as an empty string.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

        #region Private Config
        /// <summary>
        /// Read from the shipping settings on each access, and parsed by GetFreightClass.
        /// </summary>
        private static string DefaultClass
        {
            get
            {
                return SettingsHelper.GetShippingSetting("DefaultClass");
            }
        }
        #endregion

        /// <summary>
        /// Static instances shared by every call in the class, each created once with the type.
        /// </summary>
        private static readonly Rating rating = new Rating();
        private static readonly DataServices dataServices = new DataServices();
    }
}
