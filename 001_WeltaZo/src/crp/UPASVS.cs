/*
 * Turns a completed freight shipment reply into flat values: the tracking number, net and list
 * charges converted to US dollars, the billable weight in pounds, an itemized surcharge array, the
 * joined label text and the shipping documents sorted by type. All parsing runs once, inside the
 * constructor, through processResponse, so the properties hold their final values as soon as the
 * object exists. Rates come first from the payor account detail, or from the preferred account
 * detail when that is missing, and then from the payor list detail. Both rate passes write into
 * one shared itemized array, one pass filling mA and the other mx. FxfSurchargeMapping supplies
 * the table that links carrier surcharge types to display names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace crp
{
    internal class FxfShipmentResult
    {
        private string trackingNumber;
        private decimal totalCharges;
        private decimal baseCharges;
        private decimal listBaseCharges;
        private decimal listTotalCharges;
        private decimal billableWeight;
        private String origin;
        private int packages;
        /// <summary>
        /// Built up across both rate passes. It stays null unless some rate detail carries
        /// surcharges, because only then is UpdateItemizedAccessorialCharges called.
        /// </summary>
        private at.ms[] itemizedCharges;
        /// <summary>
        /// Holds only the last bill of lading part seen, because each such part replaces it.
        /// </summary>
        private byte[] reportData;
        /// <summary>
        /// These four lists are created in the constructor, so after construction they are empty
        /// rather than null when no matching document arrives.
        /// </summary>
        private List<byte[]> customsInvoiceData;
        private List<byte[]> certOfOriginData;
        private List<byte[]> nafataCertOfOrigin;
        private List<byte[]> receiptDocuments;
        /// <summary>
        /// Null when the reply has no package details; otherwise it holds each label part's text,
        /// each followed by a line break.
        /// </summary>
        private string completedPackageLabelsData;
        private readonly WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.CompletedShipmentDetail results;
        private readonly at.aR accessorials;
        /// <summary>
        /// Name of the catch-all entry that takes whatever part of a total is not covered by the
        /// base charge and the mapped surcharges. It is matched ignoring case, so both rate passes
        /// reuse one entry.
        /// </summary>
        private static String otherChargesLabel = "Additional Fees and Charges";
        /// <summary>
        /// Shared state read by ConvertToUSD. Each rate pass sets it from its own rate detail
        /// before converting, so the list pass converts with the list detail's rate, not the net
        /// one.
        /// </summary>
        private WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.CurrencyExchangeRate usdCurrencyExchangeRate;

        /// <summary>
        /// The lists must exist before processResponse runs, because it appends to them. With null
        /// results the object keeps zero charges, a null tracking number and empty lists.
        /// </summary>
        public FxfShipmentResult(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.CompletedShipmentDetail results, at.aR accessorials)
        {
            this.results = results;
            this.accessorials = accessorials;


            this.customsInvoiceData = new List<byte[]>();
            this.certOfOriginData = new List<byte[]>();
            this.nafataCertOfOrigin = new List<byte[]>();
            this.receiptDocuments = new List<byte[]>();

            this.processResponse();
        }

        private void processResponse()
        {

            if (this.results == null)
            {
                return;
            }

            // Tracking number

            if (this.results.MasterTrackingId != null)
            {
                // A null number becomes an empty string. If MasterTrackingId itself is null, the
                // field stays null until a package tracking ID is found below.
                this.TrackingNumber = this.results.MasterTrackingId.TrackingNumber ?? string.Empty;
            }

            #region Rates

            if (this.results.ShipmentRating != null && this.results.ShipmentRating.ShipmentRateDetails != null)
            {
                // The first payor account detail is used. The preferred account detail is
                // consulted only when no payor account detail exists.
                var payorList = this.results.ShipmentRating.ShipmentRateDetails.FirstOrDefault(x => x.RateType == WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.ReturnedRateType.PAYOR_ACCOUNT_SHIPMENT);
                if (payorList == null)
                {
                    payorList = this.results.ShipmentRating.ShipmentRateDetails.FirstOrDefault(x => x.RateType == WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.ReturnedRateType.PREFERRED_ACCOUNT_SHIPMENT);
                }

                if (payorList != null)
                {
                    // Currency exchange
                    usdCurrencyExchangeRate = payorList.CurrencyExchangeRate;

                    // The exchange rate assigned just above must be set before these conversions.
                    // The base is the net total minus the surcharges, so the base plus the
                    // surcharge total equals the net charge. Example: TotalNetCharge 500 USD and
                    // TotalSurcharges 100 USD give BaseCharges 400 and totalCharges 500.
                    this.BaseCharges = ConvertToUSD(payorList.TotalNetCharge) - ConvertToUSD(payorList.TotalSurcharges);
                    this.totalCharges = ConvertToUSD(payorList.TotalNetCharge);
                    // When a list detail also exists, its weight overwrites this value below.
                    this.BillableWeight = ConvertKgsToLbs(payorList.TotalBillingWeight);

                    if (payorList.Surcharges != null)
                    {
                        // Passing isNegRates as true sends these amounts into each entry's mA.
                        UpdateItemizedAccessorialCharges(totalCharges, this.BaseCharges, payorList.Surcharges, true);
                    }
                }

                // The list detail is read independently of the account detail, so one reply can
                // fill both the net and the list figures.
                var payorAccount = this.results.ShipmentRating.ShipmentRateDetails.FirstOrDefault(x => x.RateType == WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.ReturnedRateType.PAYOR_LIST_SHIPMENT);
                if (payorAccount != null)
                {
                    // Currency exchange
                    usdCurrencyExchangeRate = payorAccount.CurrencyExchangeRate;

                    this.ListBaseCharges = ConvertToUSD(payorAccount.TotalNetCharge) - ConvertToUSD(payorAccount.TotalSurcharges);
                    this.listTotalCharges = ConvertToUSD(payorAccount.TotalNetCharge);
                    // Replaces any weight taken from the account detail.
                    this.BillableWeight = ConvertKgsToLbs(payorAccount.TotalBillingWeight);

                    if (payorAccount.Surcharges != null)
                    {
                        // Passing isNegRates as false writes into mx. The array is seeded from
                        // itemizedCharges, so this lands on the same entries the earlier pass
                        // created.
                        UpdateItemizedAccessorialCharges(listTotalCharges, this.ListBaseCharges, payorAccount.Surcharges, false);
                    }
                }
            }

            #endregion

            if (this.results.CompletedPackageDetails != null)
            {
                // Seeded with any earlier text. At construction the field is null, so the builder
                // starts empty.
                StringBuilder packageLabelsData = new StringBuilder(this.completedPackageLabelsData ?? string.Empty);
                foreach (var detail in this.results.CompletedPackageDetails)
                {
                    // Each label part's bytes are decoded with the platform's default code page
                    // and appended with a line break.
                    foreach (var part in detail.Label.Parts)
                    {
                        packageLabelsData.AppendLine(Encoding.Default.GetString(part.Image));
                    }
                    // For each package, the first tracking ID replaces the current value when it
                    // is non-empty and different, so the last such package wins. Example: master
                    // A, then packages B and C, gives C; a package repeating the current number
                    // changes nothing.
                    if (detail.TrackingIds != null && detail.TrackingIds.Length > 0 && !string.IsNullOrEmpty(detail.TrackingIds[0].TrackingNumber) && detail.TrackingIds[0].TrackingNumber != this.TrackingNumber)
                    {
                        this.TrackingNumber = detail.TrackingIds[0].TrackingNumber;
                    }
                }

                this.completedPackageLabelsData = packageLabelsData.ToString();
            }

            // Documents

            if (this.results.ShipmentDocuments != null)
            {
                foreach (var document in this.results.ShipmentDocuments)
                {
                    // Documents without parts are skipped, and null parts are skipped below. Every
                    // remaining part is filed by its document's type.
                    if (document.Parts == null || document.Parts.Length == 0)
                    {
                        continue;
                    }

                    foreach (var part in document.Parts)
                    {
                        if (part == null)
                        {
                            continue;
                        }

                        // The type is checked for each part, so a commercial invoice with two
                        // parts adds two list items.
                        switch (document.Type)
                        {
                            case WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.ReturnedShippingDocumentType.FEDEX_FREIGHT_STRAIGHT_BILL_OF_LADING:
                            case WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.ReturnedShippingDocumentType.VICS_BILL_OF_LADING:
                                // Both bill of lading types share one slot. Each part overwrites
                                // it, so only the last part of the last such document survives.
                                this.reportData = part.Image;
                                break;
                            case WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.ReturnedShippingDocumentType.COMMERCIAL_INVOICE:
                                this.customsInvoiceData.Add(part.Image);
                                break;
                            case WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.ReturnedShippingDocumentType.NAFTA_CERTIFICATE_OF_ORIGIN:
                                this.nafataCertOfOrigin.Add(part.Image);
                                break;
                            case WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.ReturnedShippingDocumentType.CERTIFICATE_OF_ORIGIN:
                                this.certOfOriginData.Add(part.Image);
                                break;
                            // Any document type not listed in this switch is dropped.
                            case WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.ReturnedShippingDocumentType.OP_900:
                                this.receiptDocuments.Add(part.Image);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges one rate detail's surcharges into itemizedCharges, writing amounts into mA when
        /// isNegRates is true and into mx otherwise. Any remainder of totalRate not covered by
        /// baseRate and the mapped amounts is then booked under otherChargesLabel.
        /// </summary>
        private void UpdateItemizedAccessorialCharges(decimal totalRate, decimal baseRate, WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Surcharge[] incomingSurcharges, Boolean isNegRates)
        {
            // Starting from the existing array lets the net and list passes share entries by name
            // instead of creating duplicates.
            var surcharges = new List<at.ms>(this.itemizedCharges ?? new at.ms[] { });
            var incomingAccessorialCharges = FxfSurchargeMapping.GetSurchargeTypeMapping();

            foreach (var incomingSurcharge in incomingSurcharges)
            {
                // Surcharge types missing from the mapping are not itemized. Their amount ends up
                // in the remainder computed below.
                if (incomingAccessorialCharges.ContainsKey(incomingSurcharge.SurchargeType))
                {
                    var possibleSurchargeNames = incomingAccessorialCharges[incomingSurcharge.SurchargeType];
                    foreach (var possibleSurchargeName in possibleSurchargeNames)
                    {
                        // Candidate names are tried in order, and only the first one for which
                        // accessorials.aS returns true is used. If none qualifies, the amount
                        // falls into the remainder.
                        if (this.accessorials.aS(possibleSurchargeName))
                        {
                            var actualSurchargeName = possibleSurchargeName;
                            var amount = ConvertToUSD(incomingSurcharge.Amount);
                            // Existing entries are matched on lk, ignoring case.
                            var currentSurcharge = surcharges.FirstOrDefault(x => string.Compare(x.lk, actualSurchargeName, true) == 0);
                            if (currentSurcharge == null)
                            {
                                currentSurcharge = new at.ms(actualSurchargeName);
                                surcharges.Add(currentSurcharge);
                            }

                            if (isNegRates)
                            {
                                // This assigns rather than adds. A second incoming surcharge that
                                // resolves to the same name replaces the first amount, and the
                                // replaced amount then counts toward the remainder.
                                currentSurcharge.mA = amount;
                            }
                            else
                            {
                                currentSurcharge.mx = amount;
                            }

                            // Stopping at the first accepted name books each incoming surcharge at
                            // most once.
                            break;
                        }
                    }
                }
            }

            // Sums this pass's column over every entry, including entries carried over from the
            // earlier pass and any catch-all entry already present.
            decimal existingTotal = surcharges.Sum(x => isNegRates ? x.mA : x.mx);
            // Example: totalRate 500, baseRate 400 and a mapped fuel surcharge of 60 give
            // unmatched 40, which is booked under otherChargesLabel.
            decimal unmatched = totalRate - (existingTotal + baseRate);

            // A zero or negative remainder adds nothing, and leaves any existing catch-all value
            // for this column as it was.
            if (unmatched > 0)
            {
                var currentSurcharge = surcharges.FirstOrDefault(x => string.Compare(x.lk, otherChargesLabel, true) == 0);
                if (currentSurcharge == null)
                {
                    currentSurcharge = new at.ms(otherChargesLabel);
                    surcharges.Add(currentSurcharge);
                }

                if (isNegRates)
                {
                    currentSurcharge.mA = unmatched;
                }
                else
                {
                    currentSurcharge.mx = unmatched;
                }
            }

            // The rebuilt array replaces the field and carries forward the entries from earlier
            // passes.
            this.itemizedCharges = surcharges.ToArray();
        }

        /// <summary>
        /// Returns the amount unchanged when it is already in US dollars (checked ignoring case) or
        /// when no rate matches. Otherwise it divides by a USD-to-currency rate or multiplies by a
        /// currency-to-USD rate, rounding to two decimal places.
        /// </summary>
        private decimal ConvertToUSD(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Money money)
        {
            if (string.Compare(money.Currency, "USD", true) == 0)
            {
                return money.Amount;
            }
            else if (usdCurrencyExchangeRate != null)
            {
                if ((string.Compare(usdCurrencyExchangeRate.FromCurrency, "USD", true) == 0) &&
                    (usdCurrencyExchangeRate.IntoCurrency == money.Currency))
                {
                    // Example: 135.00 CAD with a rate from USD into CAD of 1.35 gives 135 / 1.35 =
                    // 100.00. The foreign currency code is compared case-sensitively, unlike the
                    // USD checks.
                    return Math.Round(money.Amount / usdCurrencyExchangeRate.Rate, 2);
                }
                else if ((string.Compare(usdCurrencyExchangeRate.IntoCurrency, "USD", true) == 0) &&
                         (usdCurrencyExchangeRate.FromCurrency == money.Currency))
                {
                    // Example: 100.00 CAD with a rate from CAD into USD of 0.74 gives 74.00.
                    return Math.Round(money.Amount * usdCurrencyExchangeRate.Rate, 2);
                }
            }
            // A non-USD amount with no matching rate falls through unconverted and is reported in
            // its original currency.
            return money.Amount;
        }

        /// <summary>
        /// Only KG is converted, at 2.2046 pounds per kilogram and without rounding; any other
        /// unit's value is returned as is. Example: 100 KG gives 220.46.
        /// </summary>
        private decimal ConvertKgsToLbs(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Weight weight)
        {
            if (weight.Units == WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.WeightUnits.KG)
            {
                return weight.Value * (decimal)2.2046;
            }
            else
            {
                return weight.Value;
            }
        }

        public string TrackingNumber
        {
            get
            {
                return this.trackingNumber;
            }
            set
            {
                this.trackingNumber = value;
            }
        }

        public decimal BaseCharges
        {
            get
            {
                return this.baseCharges;
            }
            set
            {
                this.baseCharges = value;
            }
        }

        public decimal ListBaseCharges
        {
            get
            {
                return this.listBaseCharges;
            }
            set
            {
                this.listBaseCharges = value;
            }
        }

        public decimal TotalCharges
        {
            get
            {
                return this.totalCharges;
            }
            set
            {
                this.totalCharges = value;
            }
        }

        public decimal ListTotalCharges
        {
            get
            {
                return this.listTotalCharges;
            }
            set
            {
                this.listTotalCharges = value;
            }
        }


        public decimal BillableWeight
        {
            get
            {
                return this.billableWeight;
            }
            set
            {
                this.billableWeight = value;
            }
        }

        public string Origin
        {
            get { return origin; }
            set { origin = value; }
        }

        public int Packages
        {
            get
            {
                return this.packages;
            }
            set
            {
                this.packages = value;
            }
        }

        public at.ms[] ItemizedCharges
        {
            get
            {
                return this.itemizedCharges;
            }
            private set
            {
                this.itemizedCharges = value;
            }
        }

        public byte[] ReportData
        {
            get
            {
                return this.reportData;
            }
            set
            {
                this.reportData = value;
            }
        }

        public List<byte[]> CustomsInvoiceData
        {
            get
            {
                return this.customsInvoiceData;
            }
            set
            {
                this.customsInvoiceData = value;
            }
        }

        public List<byte[]> NaftaCertOfOriginData
        {
            get
            {
                return this.nafataCertOfOrigin;
            }
            set
            {
                this.nafataCertOfOrigin = value;
            }
        }

        public List<byte[]> CertOfOriginData
        {
            get
            {
                return this.certOfOriginData;
            }
            set
            {
                this.certOfOriginData = value;
            }
        }

        public List<byte[]> ReceiptDocuments
        {
            get
            {
                return this.receiptDocuments;
            }
            set
            {
                this.receiptDocuments = value;
            }
        }

        public string CompletedPackageLabelsData
        {
            get { return completedPackageLabelsData; }
            set { completedPackageLabelsData = value; }
        }
    }

    /// <summary>
    /// Each carrier surcharge type maps to an ordered array of candidate display names.
    /// UpdateItemizedAccessorialCharges uses the first candidate for which accessorials.aS returns
    /// true.
    /// </summary>
    internal sealed class FxfSurchargeMapping
    {
        /// <summary>
        /// Builds a new dictionary on every call, so a caller's changes never reach later lookups.
        /// Add throws on a repeated key, so each surcharge type may appear only once below.
        /// </summary>
        public static Dictionary<WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType, string[]> GetSurchargeTypeMapping()
        {
            Dictionary<WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType, string[]> surchargeMappings =
                new Dictionary<WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType, string[]>();

            // Each entry here lists a single candidate. Adding more names to an array makes them
            // fallbacks, tried in order.
            surchargeMappings.Add(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType.FUEL, new string[] { "Fuel Surcharge" });
            surchargeMappings.Add(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType.INSIDE_DELIVERY, new string[] { "Inside Delivery" });
            surchargeMappings.Add(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType.INSIDE_PICKUP, new string[] { "Inside Pickup" });
            surchargeMappings.Add(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType.LIMITED_ACCESS_DELIVERY, new string[] { "Limited Access Delivery" });
            surchargeMappings.Add(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType.LIMITED_ACCESS_PICKUP, new string[] { "Limited Access Pickup" });
            surchargeMappings.Add(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType.LIFTGATE_DELIVERY, new string[] { "Liftgate Service Delivery" });
            surchargeMappings.Add(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType.LIFTGATE_PICKUP, new string[] { "Liftgate Service Pickup" });
            surchargeMappings.Add(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType.RESIDENTIAL_DELIVERY, new string[] { "Residential Delivery" });
            surchargeMappings.Add(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType.RESIDENTIAL_PICKUP, new string[] { "Residential Pickup" });
            surchargeMappings.Add(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType.EXTREME_LENGTH, new string[] { "Extreme Length" });
            surchargeMappings.Add(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType.PROTECTION_FROM_FREEZING, new string[] { "Freezable Protection" });
            surchargeMappings.Add(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType.COD, new string[] { "Collect On Delivery" });
            surchargeMappings.Add(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType.DANGEROUS_GOODS, new string[] { "Hazardous Materials" });
            surchargeMappings.Add(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType.FREIGHT_GUARANTEE, new string[] { "Freight Gaurantee" });
            surchargeMappings.Add(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.SurchargeType.INSURED_VALUE, new string[] { "Declared Value" });

            return surchargeMappings;
        }

        public FxfSurchargeMapping()
        {
        }
    }
}
