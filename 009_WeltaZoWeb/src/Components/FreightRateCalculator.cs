/*
 * Prices a freight shipment described by a dsBaseClass, but only when its carrier is generic and
 * the site has an active freight-rating account. GetFreightRate first runs the support checks
 * through IsFreightRateSupported, which may fill the account name and number on dsBase. It then
 * works out the total weight and freight class, writes the class back to dsBase and asks
 * Rating.GetRate for a rate, using the first returned row. Unsupported cases yield a zero rate,
 * while a missing rate throws an exception.
 */
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins;
using System;
using System.Text.RegularExpressions;
using System.Linq;

namespace WeltaZo.Web.Components
{
    public class FreightRateCalculator
    {
        /// <summary>
        /// When true, the rated weight is the sum of the Bill of Lading item weights and an empty
        /// item list is an error; when false, the rated weight is dsBase.ActualWeight.
        /// </summary>
        readonly bool useBillOfLadingOnly;
        protected readonly dsBaseClass dsBase;
        private Core.DataServices dataServices = new Core.DataServices();
        private Core.Rating rating = new Core.Rating();

        /// <summary>
        /// SiteName and RequestedService are required because the generic-carrier lookup in
        /// IsGenericCarrier is keyed on them.
        /// </summary>
        public FreightRateCalculator(dsBaseClass dsBase, bool useBillOfLadingOnly)
        {
            if (dsBase == null) throw new ArgumentNullException("dsBase");
            if (string.IsNullOrEmpty(dsBase.SiteName)) throw new ArgumentNullException("dsBase.SiteName");
            if (string.IsNullOrEmpty(dsBase.RequestedService)) throw new ArgumentNullException("dsBase.RequestedService");

            this.dsBase = dsBase;
            this.useBillOfLadingOnly = useBillOfLadingOnly;
        }

        public FreightRate GetFreightRate()
        {
            // Any failure in the checks counts as unsupported, so callers get a FreightRate with
            // empty codes and zero amounts instead of an exception.
            if (!IsFreightRateSupported()) return new FreightRate(string.Empty, string.Empty, 0, 0, 0, string.Empty);

            decimal freightTotalWeight = GetFreightTotalWeight();

            // The computed class is stored on dsBase before GetRate reads it, and it is also the
            // fallback in GetFreightClassForResult.
            dsBase.FreightClass = RatingHelper.GetFreightClass(dsBase);
            bool hasResidentialDelivery = RatingHelper.HasResidentialDelivery(dsBase);
            decimal declaredValue = RatingHelper.DeclaredValue(dsBase);

            var result = rating.GetRate(
                dsBase.SiteName, dsBase.AccountName, dsBase.AccountNumber,
                dsBase.ShipToAddress1, dsBase.ShipToCity, dsBase.ShipToState, dsBase.ShipToZip, dsBase.ShipToCountry,
                "0", dsBase.ActualWeight.ToString(), dsBase.Height.ToString(), dsBase.Length.ToString(), dsBase.Width.ToString(),
                dsBase.RequestedService, dsBase.CarrierAbbrev, dsBase.FreightClass.ToString(), dsBase.FreightCompany, dsBase.FreightDiscount.ToString(),
                freightTotalWeight.ToString(), hasResidentialDelivery, declaredValue, RatingHelper.GetDateOrToday(dsBase.ShipDate), dsBase.FreightShipmentMinimumRate, dsBase.FreightDetails,false
                );
            // A null result, no tables or an empty first table all mean no rate; only the first
            // row of the first table is used below.
            if (result == null || result.Tables.Count == 0 || result.Tables[0].Rows.Count == 0)
                throw new Exception("Freight rate not available");

            return new FreightRate(result.Tables[0].Rows[0]["SiteServiceCode"], result.Tables[0].Rows[0]["ServiceDescription"],
                result.Tables[0].Rows[0]["PubRate"], result.Tables[0].Rows[0]["NegRate"], result.Tables[0].Rows[0]["ShipWeight"], result.Tables[0].Rows[0]["ServiceLevel"])
            {
                FreightClass = GetFreightClassForResult(result)
            };
        }

        /// <summary>
        /// True when the freight items span more than one distinct class; for example, classes 50,
        /// 50 and 70 give two groups. No items means false.
        /// </summary>
        private bool IsMultiClass()
        {
            if (dsBase.FreightDetails.FreightItems.Count() > 0)
            {
                var groups = dsBase.FreightDetails.FreightItems.Select(x => x.FreightClass).Distinct();
                return groups.Count() > 1;
            }
            return false;
        }

        /// <summary>
        /// Prefers the class returned with the rate and marks it with "*" on multi-class shipments,
        /// so "70" becomes "70*". An empty returned class falls back to the class computed on
        /// dsBase.
        /// </summary>
        private string GetFreightClassForResult(System.Data.DataSet result)
        {
            if (!string.IsNullOrEmpty(result.Tables[0].Rows[0]["FreightClass"].ToString()))
            {
                if (IsMultiClass())
                {
                    return result.Tables[0].Rows[0]["FreightClass"].ToString() + "*";
                }
                return result.Tables[0].Rows[0]["FreightClass"].ToString();
            }
            return dsBase.FreightClass.ToString();
        }

        /// <summary>
        /// For example, Bill of Lading items of 100.5 and 200 give 300.5. The exception thrown here
        /// is not caught inside GetFreightRate.
        /// </summary>
        private decimal GetFreightTotalWeight()
        {
            if (useBillOfLadingOnly)
            {
                if (dsBase.FreightDetails.FreightItems.Count() == 0)
                {
                    throw new ArgumentException("Freight rating for this account requires Bill Of Lading items.");
                }
                return dsBase.FreightDetails.FreightItems.Sum(x => x.Weight);
            }

            return dsBase.ActualWeight;
        }

        public bool IsFreightRateSupported()
        {
            try
            {
                // Every failure, not only WeltaZoException, counts as unsupported here.
                VerifyFreightRateSupported();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks run in order and the first failure throws: generic carrier, not in a rate shop
        /// group, generic site account present, freight company set, freight rating active. The
        /// account fill happens before the last two checks, so it stays on dsBase even when they
        /// fail.
        /// </summary>
        public void VerifyFreightRateSupported()
        {
            if (!IsGenericCarrier) throw new WeltaZoException("Not a generic carrier");

            var rateShopGroup = dataServices.ListServicesInRateShopGroup(dsBase.SiteName, dsBase.CarrierAbbrev);
            if (rateShopGroup != null && rateShopGroup.Tables.Count > 0 && rateShopGroup.Tables[0].Rows.Count > 0)
                throw new WeltaZoException("Rate Shop Group not supported");

            var genaricSite = dataServices.ListSiteGenericAccount(dsBase.SiteName, dsBase.CarrierAbbrev);
            if (genaricSite == null || genaricSite.Tables.Count == 0 || genaricSite.Tables[0].Rows.Count == 0) throw new WeltaZoException($"Account not found for {dsBase.CarrierAbbrev}");
            // The generic account is copied only when both name and number are empty; a partly set
            // account is left as given.
            if (string.IsNullOrEmpty(dsBase.AccountName) && string.IsNullOrEmpty(dsBase.AccountNumber))
            {
                dsBase.AccountName = genaricSite.Tables[0].Rows[0]["AccountName"].ToString();
                dsBase.AccountNumber = genaricSite.Tables[0].Rows[0]["AccountNumber"].ToString();
            }

            if (string.IsNullOrEmpty(genaricSite.Tables[0].Rows[0]["FreightCompany"].ToString()))
                throw new WeltaZoException("Freight Company required for rating");
            if (!Convert.ToBoolean(genaricSite.Tables[0].Rows[0]["FreightRateActive"])) throw new WeltaZoException("Freight rating is not active");
        }

        /// <summary>
        /// A CarrierID of 9000 or more counts as generic, so 9001 is generic and 100 is not. Each
        /// read queries the lookup again and throws when no carrier row exists.
        /// </summary>
        private bool IsGenericCarrier
        {
            get
            {
                var carrier = SiteCarrierHelper.ListCarrierAbbreviationBySiteService(dsBase.SiteName, dsBase.RequestedService);
                if (carrier == null || carrier.Tables.Count == 0 || carrier.Tables[0].Rows.Count == 0) throw new WeltaZoException("Carrier not found");
                return (Convert.ToInt32(carrier.Tables[0].Rows[0]["CarrierID"]) >= 9000);
            }
        }
    }
}
