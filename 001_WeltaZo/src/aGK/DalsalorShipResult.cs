namespace aGK
{
    using at;
    using System;
    using System.Linq;
    using WeltaZo.Carriers.Uhs.Proxy;
    using WeltaZo.Carriers.Uhs.Proxy.Ship;
    using System.Collections.Generic;
    using WeltaZo.Integration.DataObjects.Shipping;

    /// <summary>
    /// Provides data from a response of a shipment creation confirmation via DALSALOR.
    /// </summary>
    internal class DalsalorShipResult
    {
        /// <summary>
        /// The shipment identification number from the response, read once in the constructor.
        /// </summary>
        private string globallyUniqueIdentifierNumber;
        private readonly ShipmentResultsType results;
        private List<DalsalorShipPackageResult> dalsalorPackageResults;
        private readonly App.Shipping.Support.ShipmentReferenceLookup shipment;
        private UhsShipRequestResult request;

        /// <summary>
        /// Instantiate a new instance of a DALSALORShipResult.
        /// </summary>
        /// <param name="results">A reference to a shipment creation confirmation results.</param>
        public DalsalorShipResult(ShipmentResultsType results, WeltaZo.Integration.DataObjects.Shipping.Shipment shipment, UhsShipRequestResult shipRequest)
        {
            this.results = results;
            // Wraps the shipment info into the App.Shipping.Support.ShipmentReferenceLookup type when the result is built.
            this.shipment = new App.Shipping.Support.ShipmentReferenceLookup(shipment);
            this.dalsalorPackageResults = new List<DalsalorShipPackageResult>();
            this.request = shipRequest;
            // Packages are handled before the guid is set; both read results, so a null results
            // value throws here.
            this.HandlePackages();
            this.SetGuid();
        }

        /// <summary>
        /// Provides the guid for the shipment, if it exists.
        /// </summary>
        private void SetGuid()
        {

            this.ShipmentGuid = this.results.ShipmentIdentificationNumber;


        }

        /// <summary>
        /// Handle additional results data that is contained within package confirmations.
        /// </summary>
        private void HandlePackages()
        {
            // No package results, or no request identifiers, leaves PackageConfirmations empty but
            // not null.
            if (this.results.PackageResults == null || this.results.PackageResults.Count() == 0)
            {
                return;
            }

            if (this.request.PackageIdentifiers == null || this.request.PackageIdentifiers.Count() == 0)
            {
                return;
            }

            // Results are paired with identifiers by position, so the carrier must return packages
            // in request order. If it returns more packages than identifiers, ElementAt throws.
            for (int i = 0; i < this.results.PackageResults.Count(); i++)
            {
                DalsalorShipPackageResult dalsalorResult = new DalsalorShipPackageResult();

                PackageResultsType packageResult = this.results.PackageResults[i];

                PackageIdentifier identifier = this.request.PackageIdentifiers.ElementAt(i);

                if (packageResult.ShippingLabel != null)
                {
                    // An empty image string is kept as null, so callers only need to test for
                    // null.
                    if (!String.IsNullOrEmpty(packageResult.ShippingLabel.GraphicImage))
                    {
                        dalsalorResult.ImageData = packageResult.ShippingLabel.GraphicImage;
                    }
                }

                dalsalorResult.PackageTrackingNum = packageResult.TrackingNumber;
                dalsalorResult.SensorId = packageResult.SensorID;

                dalsalorResult.Identifier = identifier;

                this.dalsalorPackageResults.Add(dalsalorResult);
            }
        }

        /// <summary>
        /// The total charge contained within the shipment confirmation response.
        /// </summary>
        public virtual decimal TotalCharge
        {
            get
            {
                // Zero when the carrier sends no charges.
                if (this.results.ShipmentCharges == null)
                {
                    return decimal.Zero;
                }
                return this.results.ShipmentCharges.TotalCharges.MonetaryValue.ToD();
            }
        }
        /// <summary>
        /// The negotiated rate charge total within the shipment confirmation (This charge represents the account negotiated charge).
        /// </summary>
        public virtual decimal NegotiatedCharge
        {
            get
            {
                // Without negotiated charges, this falls back to the published total, so it never
                // reports less than what was returned.
                if (this.results.NegotiatedRateCharges == null)
                {
                    return this.TotalCharge;
                }
                return this.results.NegotiatedRateCharges.TotalCharge.MonetaryValue.ToD();
            }
        }
        /// <summary>
        /// The billing weight of the shipment.
        /// </summary>
        public virtual decimal BilledWeight
        {
            get
            {
                // Zero when no billing weight is present.
                if (this.results == null || this.results.BillingWeight == null)
                {
                    return decimal.Zero;
                }

                return this.results.BillingWeight.Weight.ToD();
            }
        }

        /// <summary>
        /// Provides the globally unique id associated with the shipment creation. This is used when doing an acceptance
        /// request.
        /// </summary>
        public virtual string ShipmentGuid
        {
            get { return this.globallyUniqueIdentifierNumber; }
            private set { this.globallyUniqueIdentifierNumber = value; }
        }
        /// <summary>
        /// A list of the package confirmations contained within the results of the shipment creation.
        /// </summary>
        public List<DalsalorShipPackageResult> PackageConfirmations
        {
            get { return this.dalsalorPackageResults; }
            private set { this.dalsalorPackageResults = value; }
        }

        public virtual UhsShipRequestResult ShipmentRequest
        {
            get => this.request;
            private set => this.request = value;
        }
    }
}
