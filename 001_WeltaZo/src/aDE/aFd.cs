/*
 * Turns the ship service's ShipmentResults into the values the rest of the program reads: total
 * charge, discount, itemized surcharges, transit days, billable weight, identifiers and document
 * images. The constructor computes the charges and decodes the documents once. The properties then
 * either return those stored values or read the results directly, with zero or empty fallbacks.
 * Surcharges are matched to the shipment's accessorials through DalsalorMapping's surcharge map,
 * and any part of the total not covered by them or the discount is reported as additional fees.
 */
namespace aDE
{
    using WeltaZo.Carriers.Upg.FreightShip;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class aFd
    {
        private decimal discount;
        private WeltaZo.Integration.SpecialServiceCharge[] charges;
        private byte[] labelImage;
        private byte[] billOfLadingImage;
        private readonly ShipmentResultsType results;
        private readonly App.Shipping.Support.ShipmentReferenceLookup accessorials;

        public aFd(ShipmentResultsType results, App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            this.results = results;
            this.accessorials = accessorials;
            // LoadCharges and LoadDocuments fill the private-set properties, so every stored value
            // exists once the constructor returns; null results leave them at their defaults.
            this.LoadCharges();
            this.LoadDocuments();
        }

        private void LoadCharges()
        {
            if (this.results != null)
            {
                // Without rate entries aFo stays null rather than becoming an empty array.
                if (this.results.Rate == null)
                {
                    if (this.results.TotalShipmentCharge != null)
                    {
                        this.aFl = App.Shipping.Support.ShipmentHelpers.ft(this.results.TotalShipmentCharge.MonetaryValue);
                    }
                }
                else
                {
                    // The discount is the Factor of the first rate whose type code is
                    // "AFTR_DSCNT", compared case-insensitively.
                    RateType discountRate = this.results.Rate.FirstOrDefault<RateType>(x => string.Compare(x.Type.Code, "AFTR_DSCNT", true) == 0);
                    if ((discountRate != null) && (discountRate.Factor != null))
                    {
                        this.aFl = App.Shipping.Support.ShipmentHelpers.ft(discountRate.Factor.Value);
                    }
                    List<WeltaZo.Integration.SpecialServiceCharge> list = new List<WeltaZo.Integration.SpecialServiceCharge>();
                    Dictionary<string, string[]> rateCodes = WeltaZo.Carriers.Upg.DalsalorMapping.CreateSurchargeMap();
                    foreach (RateType rate in this.results.Rate)
                    {
                        // A rate produces a charge only if it has a Factor and its code appears in
                        // the surcharge map.
                        if ((rate.Factor != null) && rateCodes.ContainsKey(rate.Type.Code))
                        {
                            // The map lists candidate accessorial names for each code. The first
                            // name present on the shipment receives the charge and the break ends
                            // the search, so each rate yields at most one charge, with equal
                            // negotiated and published amounts.
                            foreach (string accessorialName in rateCodes[rate.Type.Code])
                            {
                                if (this.accessorials.ContainsName(accessorialName))
                                {
                                    decimal factor = App.Shipping.Support.ShipmentHelpers.ft(rate.Factor.Value);
                                    list.Add(new WeltaZo.Integration.SpecialServiceCharge(accessorialName) { NegCharge = factor, PubCharge = factor });
                                    break;
                                }
                            }
                        }
                    }
                    if (this.results.TotalShipmentCharge != null)
                    {
                        decimal total = App.Shipping.Support.ShipmentHelpers.ft(this.results.TotalShipmentCharge.MonetaryValue);
                        decimal chargesTotal = list.Sum<WeltaZo.Integration.SpecialServiceCharge>(x => x.NegCharge);
                        // For example, a total of 500 with mapped charges of 40 and 10 and a
                        // discount of 300 leaves 150, which is added as an additional fees charge;
                        // a remainder of zero or less adds nothing.
                        decimal remainder = total - (chargesTotal + this.aFl);
                        if (remainder > decimal.Zero)
                        {
                            WeltaZo.Integration.SpecialServiceCharge item = new WeltaZo.Integration.SpecialServiceCharge(UpgSpecialServiceCatalog.ServiceNames.AdditionalFeesName) { NegCharge = remainder, PubCharge = remainder };
                            list.Add(item);
                        }
                    }
                    this.aFo = list.ToArray();
                }
            }
        }

        private void LoadDocuments()
        {
            if ((this.results != null) && ((this.results.Documents != null) && (this.results.Documents.Image != null)))
            {
                foreach (ImageFormsType image in this.results.Documents.Image)
                {
                    // Images with no content or no type are skipped. Codes "20" and "21" are
                    // decoded into aFA and "30" into aFx, other codes are ignored, and when
                    // several images share a target the last one wins.
                    if (!string.IsNullOrWhiteSpace(image.GraphicImage) && (image.Type != null))
                    {
                        switch (image.Type.Code)
                        {
                            case "20":
                            case "21":
                                this.aFA = Convert.FromBase64String(image.GraphicImage);
                                break;
                            case "30":
                                this.aFx = Convert.FromBase64String(image.GraphicImage);
                                break;
                        }
                    }
                }
            }
        }

        public decimal aEA
        {
            get
            {
                // Reads the results each time it is called; a missing total gives zero.
                if (this.results.TotalShipmentCharge == null)
                {
                    return decimal.Zero;
                }
                return App.Shipping.Support.ShipmentHelpers.ft(this.results.TotalShipmentCharge.MonetaryValue);
            }
        }

        public decimal aFl
        {
            get
            {
                return this.discount;
            }
            private set
            {
                this.discount = value;
            }
        }

        public WeltaZo.Integration.SpecialServiceCharge[] aFo
        {
            get
            {
                return this.charges;
            }
            private set
            {
                this.charges = value;
            }
        }

        public int aFq
        {
            get
            {
                if ((this.results == null) || (this.results.TimeInTransit == null))
                {
                    return 0;
                }
                // Days in transit pass through ShipmentHelpers.fr, and missing results or transit
                // data give 0.
                return App.Shipping.Support.ShipmentHelpers.fr(this.results.TimeInTransit.DaysInTransit);
            }
        }

        public decimal aFs
        {
            get
            {
                if ((this.results == null) || (this.results.BillableShipmentWeight == null))
                {
                    return decimal.Zero;
                }
                // Billable weight passes through ShipmentHelpers.ft, and missing results or weight
                // give zero.
                return App.Shipping.Support.ShipmentHelpers.ft(this.results.BillableShipmentWeight.Value);
            }
        }

        public string VZ
        {
            get
            {
                if (this.results == null)
                {
                    return string.Empty;
                }
                // This property and the two identifier properties below return an empty string,
                // never null, when the results or the field are missing.
                return (this.results.ShipmentNumber ?? string.Empty);
            }
        }

        public string Ns
        {
            get
            {
                if (this.results == null)
                {
                    return string.Empty;
                }
                return (this.results.OriginServiceCenterCode ?? string.Empty);
            }
        }

        public string aFu
        {
            get
            {
                if (this.results == null)
                {
                    return string.Empty;
                }
                return (this.results.BOLID ?? string.Empty);
            }
        }

        public byte[] aFx
        {
            get
            {
                return this.labelImage;
            }
            private set
            {
                this.labelImage = value;
            }
        }

        public byte[] aFA
        {
            get
            {
                return this.billOfLadingImage;
            }
            private set
            {
                this.billOfLadingImage = value;
            }
        }
    }
}
