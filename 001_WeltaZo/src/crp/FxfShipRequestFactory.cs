using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using cnr;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace crp
{
    /// <summary>
    /// This class builds the FXF ship request sent through FWS.
    /// </summary>
    internal class FxfShipRequestFactory
    {
        /// <summary>
        /// The FWS credentials
        /// </summary>
        private readonly cwp.FdxCredential fwsCredentials;
        /// <summary>
        /// The FXF account properties
        /// </summary>
        private readonly FxfAccountProperties accountProperties;
        /// <summary>
        /// The current weltazo shipment.
        /// </summary>
        private readonly WeltaZo.Core.Shipment shipment;
        /// <summary>
        /// The current weltazo shipment's first package.
        /// </summary>
        private readonly Package package;
        /// <summary>
        /// The current weltazo shipment's service.
        /// </summary>
        private readonly clh.clw service;
        /// <summary>
        /// The current weltazo shipment's accessorials.
        /// </summary>
        private readonly App.Shipping.Support.ShipmentReferenceLookup accessorials;
        /// <summary>
        /// The freight unit that is being processed
        /// </summary>
        private readonly FreightUnit freightUnit;
        /// <summary>
        /// The current handling unit index.
        /// </summary>
        private readonly int currentHandlingUnit;


        /// <summary>
        /// Initializes a new instance of the <see cref="FxfShipRequestFactory"/> class.
        /// </summary>
        /// <param name="fwsCredentials">The FWS credentials.</param>
        /// <param name="accountProperties">The FXF account properties.</param>
        /// <param name="shipment">The shipment.</param>
        public FxfShipRequestFactory(cwp.FdxCredential fwsCredentials, FxfAccountProperties accountProperties, WeltaZo.Core.Shipment shipment, FreightUnit freightUnit, int currentHandlingUnit)
        {
            // Keeps the credentials and account properties as passed in; they are copied into the
            // request's authentication and client details on every call.
            this.fwsCredentials = fwsCredentials;
            this.accountProperties = accountProperties;
            // Only package 1 is used. Every builder and the accessorial lookup get this same first
            // package, so details of later packages are never read here.
            this.package = shipment.GetPackage(1);
            // The requested service item is cast with "as", so a requested service that is not a
            // SiteService reaches the service wrapper as null rather than throwing.
            this.service = new clh.clw(shipment.SiteName, shipment.ShipmentInfo.RequestedService.Item as SiteService);
            this.accessorials = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);

            this.shipment = shipment;
            this.freightUnit = freightUnit;
            this.currentHandlingUnit = currentHandlingUnit;
        }


        /// <summary>
        /// Get the created Web Service ProcessShipmentRequest.
        /// </summary>
        /// <returns></returns>
        public ProcessShipmentRequest GetProcessShipmentRequest()
        {
            // The special service types start as an empty array, not null, so builders can read or
            // extend the list without checking for null first.
            ProcessShipmentRequest request = new ProcessShipmentRequest
            {
                RequestedShipment = new RequestedShipment
                {
                    SpecialServicesRequested = new ShipmentSpecialServicesRequested
                    {
                        SpecialServiceTypes = new string[] { }
                    }
                }
            };

            // The parent credential comes from the shared web service credentials. The user
            // credential comes from this account's own key and password.
            request.WebAuthenticationDetail = new WebAuthenticationDetail
            {
                ParentCredential = new WebAuthenticationCredential
                {
                    Key = fwsCredentials.Key,
                    Password = fwsCredentials.Password
                },
                UserCredential = new WebAuthenticationCredential
                {
                    Key = accountProperties.FwsUserKey,
                    Password = accountProperties.FwsUserPwd
                }
            };

            // The order number goes out as the customer transaction id, so the carrier's response
            // can be matched back to the order.
            request.TransactionDetail = new TransactionDetail
            {
                CustomerTransactionId = shipment.OrderNumber
            };

            request.ClientDetail = new ClientDetail
            {
                AccountNumber = accountProperties.FwsAccountNumber,
                MeterNumber = accountProperties.MeterNumber
            };

            request.Version = new VersionId();

            // The site is looked up by the shipment's site name once, and the same instance is
            // handed to every builder.
            WeltaZo.Integration.Managers.Site site = at.dD.dK.eA(shipment.SiteName);

            // The builders run in the order they are added. A later builder can overwrite or
            // extend what an earlier one set on the request, so changing the order can change the
            // request.
            var builders = new List<FxfShipRequestBuilderBase>();
            builders.Add(new WZ(site, fwsCredentials, accountProperties, service, shipment, package, accessorials, freightUnit, currentHandlingUnit));
            builders.Add(new Xb(site, fwsCredentials, accountProperties, service, shipment, package, accessorials, freightUnit, currentHandlingUnit));
            builders.Add(new cqN(site, fwsCredentials, accountProperties, service, shipment, package, accessorials, freightUnit, currentHandlingUnit));
            builders.Add(new cqS(site, fwsCredentials, accountProperties, service, shipment, package, accessorials, freightUnit, currentHandlingUnit));
            builders.Add(new cra(site, fwsCredentials, accountProperties, service, shipment, package, accessorials, freightUnit, currentHandlingUnit));

            foreach (var builder in builders)
            {
                // Each builder changes the shared request in place; the base builder's hp does
                // nothing unless overridden.
                builder.hp(request);
            }

            return request;
        }

        /// <summary>
        /// Determines whether the FDX certification mode is enabled.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the FDX certification is enabled; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsCertificationEnabled()
        {
            var certifications = WeltaZoConfig.GetCertificationInfo();
            // Only the first certification entry abbreviated "FDX" counts, compared without case.
            // If there is no such entry, or it is disabled, the result is false.
            CertificationInfo certificationInfo = certifications.FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));

            if (certificationInfo != null && certificationInfo.Enabled)
            {
                return true;
            }

            return false;
        }
    }
}
