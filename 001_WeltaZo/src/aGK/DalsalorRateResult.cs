/*
 * Holds the total, negotiated and billing-weight figures from a rate response. The constructor
 * stores the rated shipments, package info and request, then calls SetDecimalValues once to read
 * the figures. After that, the properties only return the stored values; their setters are
 * private.
 */
namespace aGK
{
    using at;
    using System;
    using WeltaZo.Carriers.Uhs.Proxy;
    using System.Linq;
    using System.Collections.Generic;
    using WeltaZo.Carriers.Uhs.Proxy.Rate;

    /// <summary>
    /// DALSALOR' response of Rates
    /// </summary>
    internal class DalsalorRateResult
    {
        /// <summary>
        /// All three figures default to 0 and stay 0 whenever the response lacks them.
        /// </summary>
        private decimal totalCharges;

        private decimal negotiatedCharges;

        private decimal billingWeight;

        private WeltaZo.Carriers.Uhs.Proxy.Rate.RateRequest RateRequest;

        private IEnumerable<WeltaZo.Carriers.Uhs.Proxy.Rate.RatedShipmentType> RateResults;
        private UhsPackageRateInformation packageRateInfo;


        /// <summary>
        /// Instantiate a new instance of a DalsalorRateResult.
        /// </summary>
        /// <param name="rateResults">A collection of rates that corresponds to the rate request</param>
        /// <param name="uhsPackageRateInformation">The package information that was rated.</param>
        /// <param name="rateRequest">The rate request that produced the rates.</param>
        public DalsalorRateResult(IEnumerable<WeltaZo.Carriers.Uhs.Proxy.Rate.RatedShipmentType> rateResults, UhsPackageRateInformation uhsPackageRateInformation, WeltaZo.Carriers.Uhs.Proxy.Rate.RateRequest rateRequest)
        {
            this.RateRequest = rateRequest;
            this.RateResults = rateResults;
            this.packageRateInfo = uhsPackageRateInformation;
            this.SetDecimalValues();
        }

        private void SetDecimalValues()
        {
            // With no rated shipments, Total, Negotiated and BillingWeight all stay 0.
            if (this.RateResults == null || this.RateResults.Count() == 0)
            {
                return;
            }

            // Values are read only when there is exactly one rated shipment; with two or more, all
            // three stay 0. Count() enumerates RateResults each time it is called.
            if (this.RateResults.Count() == 1)
            {
                RatedShipmentType ratedShip = this.RateResults.ElementAt(0);

                // Each figure is read only when its nodes exist. A missing NegotiatedRateCharges
                // leaves Negotiated at 0, unlike DalsalorShipResult.NegotiatedCharge, which falls
                // back to the total.
                if (ratedShip != null && ratedShip.TotalCharges != null)
                {
                    this.Total = ratedShip.TotalCharges.MonetaryValue.ToD();
                }

                if (ratedShip.NegotiatedRateCharges != null && ratedShip.NegotiatedRateCharges.TotalCharge != null)
                {
                    this.Negotiated = ratedShip.NegotiatedRateCharges.TotalCharge.MonetaryValue.ToD();
                }

                if (ratedShip.BillingWeight != null && ratedShip.BillingWeight.Weight != null)
                {
                    this.BillingWeight = ratedShip.BillingWeight.Weight.ToD();
                }
            }
        }

        #region Public Properties

        public decimal Total
        {
            get { return this.totalCharges; }
            private set { this.totalCharges = value; }
        }

        public decimal Negotiated
        {
            get { return this.negotiatedCharges; }
            private set { this.negotiatedCharges = value; }
        }

        public decimal BillingWeight
        {
            get { return this.billingWeight; }
            private set { this.billingWeight = value; }
        }

        #endregion
    }
}
