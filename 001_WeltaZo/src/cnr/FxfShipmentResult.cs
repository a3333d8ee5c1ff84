/*
 * Reads a carrier ship reply into flat values: a tracking number, net and list rates in US
 * dollars, billing weight in pounds, per-service surcharge amounts, joined label text, and
 * document images grouped by type. All parsing happens once, in the constructor. The object keeps
 * the reply, the shipment's accessorials, and the exchange rate from the rate detail read most
 * recently, which ToUsd uses. Net rates are read before list rates. Both passes add to one
 * SpecialServiceCharges array, with net amounts in NegCharge and list amounts in PubCharge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using at;
using ms = WeltaZo.Integration.SpecialServiceCharge;
using aR = App.Shipping.Support.ShipmentReferenceLookup;

namespace cnr
{
    internal class FxfShipmentResult
    {
        public string TrackingNumber { get; set; }

        public decimal NetBaseRate { get; set; }

        public decimal ListBaseRate { get; set; }

        public decimal NetTotalRate { get; set; }

        public decimal ListTotalRate { get; set; }

        public decimal BillingWeight { get; set; }

        public string Message { get; set; }

        public int RecordId { get; set; }

        /// <summary>
        /// This stays null unless a rate detail with a surcharge array was read. Only
        /// ApplySurcharges assigns it.
        /// </summary>
        public ms[] SpecialServiceCharges { get; private set; }

        /// <summary>
        /// When several bill-of-lading parts arrive, the last one read is kept.
        /// </summary>
        public byte[] BillOfLading { get; set; }

        public List<byte[]> CommercialInvoices { get; set; }

        public List<byte[]> UsmcaCertificates { get; set; }

        public List<byte[]> CertificatesOfOrigin { get; set; }

        public List<byte[]> Op900Documents { get; set; }

        public string LabelData { get; set; }

        /// <summary>
        /// The four lists are created before ParseResults runs, so adding to them cannot fail. With
        /// a null reply the lists stay empty and every other property keeps its default.
        /// </summary>
        public FxfShipmentResult(CompletedShipmentDetail results, aR accessorials)
        {
            this.shipmentDetail = results;
            this.accessorials = accessorials;
            this.CommercialInvoices = new List<byte[]>();
            this.CertificatesOfOrigin = new List<byte[]>();
            this.UsmcaCertificates = new List<byte[]>();
            this.Op900Documents = new List<byte[]>();
            this.ParseResults();
        }

        private void ParseResults()
        {
            if (this.shipmentDetail == null)
            {
                return;
            }
            if (this.shipmentDetail.MasterTrackingId != null)
            {
                // A master tracking id with a null number gives an empty string. Package tracking
                // ids may still replace it below.
                this.TrackingNumber = this.shipmentDetail.MasterTrackingId.TrackingNumber ?? string.Empty;
            }
            if (this.shipmentDetail.ShipmentRating != null && this.shipmentDetail.ShipmentRating.ShipmentRateDetails != null)
            {
                // The payor-account rate is preferred. The preferred-account rate is used only if
                // no payor-account rate is present.
                ShipmentRateDetail shipmentRateDetail = this.shipmentDetail.ShipmentRating.ShipmentRateDetails.FirstOrDefault((ShipmentRateDetail x) => x.RateType == ReturnedRateType.PAYOR_ACCOUNT_SHIPMENT);
                if (shipmentRateDetail == null)
                {
                    shipmentRateDetail = this.shipmentDetail.ShipmentRating.ShipmentRateDetails.FirstOrDefault((ShipmentRateDetail x) => x.RateType == ReturnedRateType.PREFERRED_ACCOUNT_SHIPMENT);
                }
                if (shipmentRateDetail != null)
                {
                    // The rate is stored before any ToUsd call, because ToUsd reads the field
                    // rather than taking the rate as an argument.
                    this.exchangeRate = shipmentRateDetail.CurrencyExchangeRate;
                    // The base rate is the total net charge minus total surcharges. For example,
                    // 250.00 with 40.00 of surcharges gives 210.00.
                    this.NetBaseRate = this.ToUsd(shipmentRateDetail.TotalNetCharge) - this.ToUsd(shipmentRateDetail.TotalSurcharges);
                    this.NetTotalRate = this.ToUsd(shipmentRateDetail.TotalNetCharge);
                    this.BillingWeight = this.ToPounds(shipmentRateDetail.TotalBillingWeight);
                    if (shipmentRateDetail.Surcharges != null)
                    {
                        this.ApplySurcharges(this.NetTotalRate, this.NetBaseRate, shipmentRateDetail.Surcharges, true);
                    }
                }
                // List rates come from the payor list detail. When it exists, its billing weight
                // and exchange rate replace the ones taken from the net detail.
                ShipmentRateDetail shipmentRateDetail2 = this.shipmentDetail.ShipmentRating.ShipmentRateDetails.FirstOrDefault((ShipmentRateDetail x) => x.RateType == ReturnedRateType.PAYOR_LIST_SHIPMENT);
                if (shipmentRateDetail2 != null)
                {
                    this.exchangeRate = shipmentRateDetail2.CurrencyExchangeRate;
                    this.ListBaseRate = this.ToUsd(shipmentRateDetail2.TotalNetCharge) - this.ToUsd(shipmentRateDetail2.TotalSurcharges);
                    this.ListTotalRate = this.ToUsd(shipmentRateDetail2.TotalNetCharge);
                    this.BillingWeight = this.ToPounds(shipmentRateDetail2.TotalBillingWeight);
                    if (shipmentRateDetail2.Surcharges != null)
                    {
                        this.ApplySurcharges(this.ListTotalRate, this.ListBaseRate, shipmentRateDetail2.Surcharges, false);
                    }
                }
            }
            if (this.shipmentDetail.CompletedPackageDetails != null)
            {
                // LabelData is still null during construction, so the builder starts empty.
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(this.LabelData ?? string.Empty);
                foreach (CompletedPackageDetail completedPackageDetail in this.shipmentDetail.CompletedPackageDetails)
                {
                    foreach (ShippingDocumentPart shippingDocumentPart in completedPackageDetail.Label.Parts)
                    {
                        // Each label part is decoded with the platform's default text encoding and
                        // ends with a line break.
                        stringBuilder.AppendLine(System.Text.Encoding.Default.GetString(shippingDocumentPart.Image));
                    }
                    // The tracking number is replaced by a package's first tracking id whenever
                    // that id is non-empty and different. The last such package wins: with master
                    // "M" and packages "M" then "P2", the result is "P2".
                    if (completedPackageDetail.TrackingIds != null && completedPackageDetail.TrackingIds.Length != 0 && !string.IsNullOrEmpty(completedPackageDetail.TrackingIds[0].TrackingNumber) && completedPackageDetail.TrackingIds[0].TrackingNumber != this.TrackingNumber)
                    {
                        this.TrackingNumber = completedPackageDetail.TrackingIds[0].TrackingNumber;
                    }
                }
                this.LabelData = stringBuilder.ToString();
            }
            if (this.shipmentDetail.ShipmentDocuments != null)
            {
                foreach (ShippingDocument shippingDocument in this.shipmentDetail.ShipmentDocuments)
                {
                    if (shippingDocument.Parts != null && shippingDocument.Parts.Length != 0)
                    {
                        foreach (ShippingDocumentPart shippingDocumentPart2 in shippingDocument.Parts)
                        {
                            if (shippingDocumentPart2 != null)
                            {
                                // Bill-of-lading types overwrite the single property. The other
                                // listed types append one image per part, and any document type
                                // not listed is ignored.
                                switch (shippingDocument.Type)
                                {
                                    case ReturnedShippingDocumentType.FEDEX_FREIGHT_STRAIGHT_BILL_OF_LADING:
                                    case ReturnedShippingDocumentType.VICS_BILL_OF_LADING:
                                        this.BillOfLading = shippingDocumentPart2.Image;
                                        break;
                                    case ReturnedShippingDocumentType.COMMERCIAL_INVOICE:
                                        this.CommercialInvoices.Add(shippingDocumentPart2.Image);
                                        break;
                                    case ReturnedShippingDocumentType.USMCA_CERTIFICATION_OF_ORIGIN:
                                        this.UsmcaCertificates.Add(shippingDocumentPart2.Image);
                                        break;
                                    case ReturnedShippingDocumentType.CERTIFICATE_OF_ORIGIN:
                                        this.CertificatesOfOrigin.Add(shippingDocumentPart2.Image);
                                        break;
                                    case ReturnedShippingDocumentType.OP_900:
                                        this.Op900Documents.Add(shippingDocumentPart2.Image);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Assigns each incoming surcharge to at most one special service, then books any
        /// unexplained remainder as additional fees. The isNegRates flag chooses whether NegCharge
        /// or PubCharge is written.
        /// </summary>
        private void ApplySurcharges(decimal totalRate, decimal baseRate, Surcharge[] incomingSurcharges, bool isNegRates)
        {
            // Starting from the existing array lets the list-rate pass update the entries made in
            // the net-rate pass, instead of replacing them.
            List<ms> list = new List<ms>(this.SpecialServiceCharges ?? new ms[0]);
            Dictionary<SurchargeType, string[]> dictionary = SurchargeServiceMap.GetSurchargeServices();
            foreach (Surcharge surcharge in incomingSurcharges)
            {
                if (dictionary.ContainsKey(surcharge.SurchargeType))
                {
                    string[] array2 = dictionary[surcharge.SurchargeType];
                    for (int j = 0; j < array2.Length; j++)
                    {
                        string specialServiceName = array2[j];
                        // The candidate names are tried in map order. Only a name the shipment's
                        // accessorials contain receives the amount.
                        if (this.accessorials.ContainsName(specialServiceName))
                        {
                            decimal num = this.ToUsd(surcharge.Amount);
                            // Names are matched case-insensitively. If two surcharges map to the
                            // same service, the later amount overwrites the earlier one instead of
                            // adding to it.
                            ms ms = list.FirstOrDefault((ms x) => string.Compare(x.SpecialServiceName, specialServiceName, true) == 0);
                            if (ms == null)
                            {
                                ms = new ms(specialServiceName);
                                list.Add(ms);
                            }
                            if (isNegRates)
                            {
                                ms.NegCharge = num;
                            }
                            else
                            {
                                ms.PubCharge = num;
                            }
                            // The break stops at the first matching name, so a surcharge is never
                            // counted under two services.
                            break;
                        }
                    }
                }
            }
            // The remainder is the total minus the base and the itemized charges. For example, a
            // total of 250, a base of 210 and 30 itemized leave 10 for additional fees. A zero or
            // negative remainder adds nothing.
            decimal d = list.Sum((ms x) => isNegRates ? x.NegCharge : x.PubCharge);
            decimal d2 = totalRate - (d + baseRate);
            if (d2 > decimal.Zero)
            {
                ms ms2 = list.FirstOrDefault((ms x) => string.Compare(x.SpecialServiceName, AdditionalFeesName, true) == 0);
                if (ms2 == null)
                {
                    ms2 = new ms(AdditionalFeesName);
                    list.Add(ms2);
                }
                if (isNegRates)
                {
                    ms2.NegCharge = d2;
                }
                else
                {
                    ms2.PubCharge = d2;
                }
            }
            this.SpecialServiceCharges = list.ToArray();
        }

        /// <summary>
        /// Amounts already in USD pass through. Otherwise the stored rate is used: divide when it
        /// runs from USD into the currency, multiply when it runs from the currency into USD. The
        /// result is rounded to 2 places using Math.Round's default midpoint-to-even rule. For
        /// example, 135.00 CAD with a USD-to-CAD rate of 1.35 gives 100.00.
        /// </summary>
        private decimal ToUsd(Money money)
        {
            if (string.Compare(money.Currency, "USD", true) == 0)
            {
                return money.Amount;
            }
            if (this.exchangeRate != null)
            {
                // The USD side of the rate is compared case-insensitively, but the other currency
                // must match the amount's currency exactly.
                if (string.Compare(this.exchangeRate.FromCurrency, "USD", true) == 0 && this.exchangeRate.IntoCurrency == money.Currency)
                {
                    return Math.Round(money.Amount / this.exchangeRate.Rate, 2);
                }
                if (string.Compare(this.exchangeRate.IntoCurrency, "USD", true) == 0 && this.exchangeRate.FromCurrency == money.Currency)
                {
                    return Math.Round(money.Amount * this.exchangeRate.Rate, 2);
                }
            }
            // With no usable rate, the amount is returned in its own currency without conversion.
            return money.Amount;
        }

        private decimal ToPounds(Weight weight)
        {
            if (weight.Units == WeightUnits.KG)
            {
                // The decimal constructor with scale 4 gives 2.2046, and the product is not
                // rounded; for example, 10 kg gives 22.046. Any unit other than KG is returned
                // unchanged.
                return weight.Value * new decimal(22046, 0, 0, false, 4);
            }
            return weight.Value;
        }

        /// <summary>
        /// This is the service name that holds any part of the total not explained by the base rate
        /// and the mapped surcharges.
        /// </summary>
        private const string AdditionalFeesName = "Additional Fees and Charges";

        private readonly CompletedShipmentDetail shipmentDetail;

        private readonly aR accessorials;

        /// <summary>
        /// The rate is overwritten by each rate detail read, so later conversions use the detail
        /// read last.
        /// </summary>
        private CurrencyExchangeRate exchangeRate;
    }
}
