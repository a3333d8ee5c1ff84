/*
 * Assembles a complete ProcessShipmentRequest for one shipment and handling unit. The builder
 * fills the authentication, transaction, client and version sections itself. It then runs five
 * processors in a fixed order (shipper, recipient, payment, freight detail, label). Each writes
 * its part into the same request object, and all share the same site, service, package and
 * accessorials. The request is returned without being sent.
 */
namespace WeltaZo.Carriers.Fxf.ProcessShipment
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using WeltaZo.Integration.DataObjects.Management;
	using WeltaZo.Integration.DataObjects.Rating;
	using WeltaZo.Integration.DataObjects.Shipping;
	using WeltaZo.Integration.Resources;
	using WeltaZo.Integration.Utilities;
	using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
	using WeltaZo.Common;
	using WeltaZo.Carriers.Services;
	using WeltaZo.Carriers.Fxf.Credentials;

	internal class ProcessShipmentRequestBuilder
    {
        #region Private Fields

        readonly Core.Shipment shipment;
        readonly Package package;
        readonly CarrierService service;

        readonly FwsCredentials fwsCredentials;
        readonly FxfAccountProperties accountProperties;
        readonly ShipmentAccessorials accessorials;
        readonly FreightUnit freightUnit;
        readonly int currentHandlingUnit;

        #endregion

        #region Constructor

        public ProcessShipmentRequestBuilder(FwsCredentials fwsCredentials, FxfAccountProperties accountProperties, Core.Shipment shipment, FreightUnit freightUnit, int currentHandlingUnit)
        {
            this.fwsCredentials = fwsCredentials;
            this.accountProperties = accountProperties;

            // The "as" cast yields a null SiteService when the requested service item is of
            // another type.
            this.service = new CarrierService(shipment.SiteName, shipment.ShipmentInfo.RequestedService.Item as SiteService);
            // Only package 1 is used, and the accessorials are built from the shipment info
            // together with that package.
            this.package = shipment.GetPackage(1);
            this.accessorials = new ShipmentAccessorials(shipment.ShipmentInfo, this.package);

            this.shipment = shipment;
            this.freightUnit = freightUnit;
            this.currentHandlingUnit = currentHandlingUnit;
        }

        #endregion

        #region Public Methods

        public ProcessShipmentRequest BuildRequest()
        {
            // SpecialServiceTypes starts as an empty array, not null.
            ProcessShipmentRequest request = new ProcessShipmentRequest
            {
                RequestedShipment = new RequestedShipment {
                    SpecialServicesRequested = new ShipmentSpecialServicesRequested { SpecialServiceTypes = new string[0] }
                }
            };

            // set authentication
            request.WebAuthenticationDetail = new WebAuthenticationDetail
            {
                ParentCredential = new WebAuthenticationCredential
                {
                    Key = this.fwsCredentials.Key,
                    Password = this.fwsCredentials.Password
                },
                UserCredential = new WebAuthenticationCredential
                {
                    Key = this.accountProperties.FwsUserKey,
                    Password = this.accountProperties.FwsUserPwd
                }
            };

            // set transaction detail
            request.TransactionDetail = new TransactionDetail {
                CustomerTransactionId = this.shipment.OrderNumber
            };

            // set client detail
            request.ClientDetail = new ClientDetail {
                AccountNumber = this.accountProperties.FwsAccountNumber,
                MeterNumber = this.accountProperties.MeterNumber,
            };

            // set version
            request.Version = new VersionId();

            // The site is looked up by name on every call and passed to each processor along with
            // the builder's stored objects.
            var site = SiteManager.Instance.GetSite(shipment.SiteName);
            // List order is the order in which the processors write into the request, so any
            // processor that reads what an earlier one set must stay after it.
            List<IShipmentRequestProcessor> processors = new List<IShipmentRequestProcessor> {
                new ShipperProcessor(site, this.fwsCredentials, this.accountProperties, service, shipment, package, this.accessorials, this.freightUnit, this.currentHandlingUnit), 
                new RecipientProcessor(site, this.fwsCredentials, this.accountProperties, service, shipment, package, this.accessorials, this.freightUnit, this.currentHandlingUnit),
                new PaymentProcessor(site, this.fwsCredentials, this.accountProperties, service, shipment, package, this.accessorials, this.freightUnit, this.currentHandlingUnit),
                new FreightDetailProcessor(site, this.fwsCredentials, this.accountProperties, service, shipment, package, this.accessorials, this.freightUnit, this.currentHandlingUnit),
                new LabelProcessor(site, this.fwsCredentials, this.accountProperties, service, shipment, package, this.accessorials, this.freightUnit, this.currentHandlingUnit),
            };

            foreach(IShipmentRequestProcessor p in processors)
            {
                // Each processor changes the request in place, since Process returns nothing.
                p.Process(request);
            }
            return request;
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Same check as in the processor base class: true only when the FDX certification entry
        /// exists and is enabled.
        /// </summary>
        public static bool IsCertificationMode()
        {
            CertificationInfo certificationInfo = WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
            if(certificationInfo != null && certificationInfo.Enabled)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
