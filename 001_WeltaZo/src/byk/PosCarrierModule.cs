using System;
using System.Text;
using System.IO.Compression;
using WeltaZo.Core;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Core.Management;
using WeltaZo.Core.Rating;
using WeltaZo.Core.Rating.SpecialServices;
using WeltaZo.Core.Reporting;
using WeltaZo.Core.Reporting.Generators;
using WeltaZo.Core.Reporting.Interfaces;
using WeltaZo.Core.Shipping;
#endif
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Handlers.Ajax;
#endif
using Newtonsoft.Json;
using Shipment = WeltaZo.Core.Shipment;
using AccountIdentifier = WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier;
namespace byk
{
    /// <summary>
    /// Carrier module that creates the POS rating, label, tracking and account services.
    /// </summary>
    internal class PosCarrierModule : ShippingServices.CarrierModule
    {
        public override ShippingServices.CloseProcessor GetCloseProcessor()
        {
            return new PosCloseManager();
        }

        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new PosAccountPropertiesManager();
        }

        public override ShippingServices.CloseTransmitter GetCloseTransmitter()
        {
            return new bzA(this.CarrierName);
        }

        /// <summary>
        /// The tracking object depends on how the shipment's account is classified.
        /// </summary>
        public override ShippingServices.PackageShipper GetPackageShipper(Shipment shipment, Package package)
        {
            if (PosHelper.UsesApi2Configuration(shipment))
            {
                return new bJQ.bKD(shipment, package);
            }
            return new PosBarcodeGenerator(shipment, package);
        }

        public override ShippingServices.PackageProcessor GetPackageProcessor()
        {
            return new bJQ.PosPackageVoider();
        }

        public override PackageLabel GetPackageLabel(Shipment shipment, Package package, LabelType labelType)
        {
            // For this kind of shipment the label is not requested again; the stored label data is
            // read back.
            if (PosHelper.UsesApi2Configuration(shipment))
            {
                using (zq.ShippingDocumentTBL uspsLabelData = new zq.ShippingDocumentTBL())
                {
                    WeltaZo.Integration.DataAccess.ShippingDocument labelDetails = uspsLabelData.getDocumentEx(shipment.SiteName, shipment.OrderNumber, shipment.ShipmentNumber, package.PackageIdentifier.PackageNumber);
                    // A missing record and an empty label byte array are both treated as "no
                    // label".
                    if (labelDetails == null || labelDetails.CompleteDocument == null || labelDetails.CompleteDocument.Length == 0)
                    {
                        DateTime? curfewTime = uspsLabelData.getDocumentExpiresAtTime(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);
                        // If the curfew time has already passed, the error reports the expiry;
                        // otherwise, including when there is no curfew, it reports "not found".
                        if (curfewTime.HasValue == true)
                        {
                            DateTime time = (DateTime)curfewTime;
                            TimeSpan timeDiff = time.Subtract(DateTime.Now);
                            // Zero minutes left counts as expired.
                            if (timeDiff.TotalMinutes <= 0)
                            {
                                throw new CarrierModuleException(string.Format("No label available. Package label expired at {0}", curfewTime.Value));
                            }
                        }

                        throw new CarrierModuleException("No label available. Package label not found");

                    }
                    PackageLabel existingPackageLabel = new PackageLabel()
                    {
                        Encoding = labelDetails.ShippingDocumentTypeId == 8 ? LabelEncoding.Gif : LabelEncoding.Binary,
                        Label = labelDetails.CompleteDocument,
                        LabelType = labelDetails.ShippingDocumentTypeId == 8 ? LabelType.Extended : LabelType.Normal,
                        Package = package,
                        PackageIdentifier = package.PackageIdentifier
                    };
                    return existingPackageLabel;
                }
            }
            else if (PosHelper.UsesAccountTrackingNumbers(shipment))
            {
                UspsEvsLabelTemplate bUsendLabelRequest = new UspsEvsLabelTemplate(shipment, package);
                return this.CreatePackageLabel(package.PackageIdentifier, bUsendLabelRequest.GetLabelTemplate());
            }
            // Any shipment that matches neither check uses this request, and it is the only path
            // that takes the requested label type into account.
            bFi bIsconLabelRequest = new bFi(shipment, package, labelType);
            return this.CreatePackageLabel(package.PackageIdentifier, bIsconLabelRequest.ToString());
        }

        /// <summary>
        /// No POS rules: the POS rule set (Pos/Domain/Services/Validation/USPSShipmentValidationRules.cs)
        /// is written on another rule framework and service data type that stand nowhere, so it is
        /// left out and POS shipments get the common shipment and package rules only.
        /// </summary>
        public override qg.rh cT(qg.qZ context)
        {
#if POS_RULE_SET // the POS rule set (bJg.bJf: Pos/Domain/Services/Validation/USPSShipmentValidationRules.cs) rests on a rule framework that stands nowhere
            return new bJg.bJf(context);
#else
            return null;
#endif
        }

        /// <summary>
        /// Checks account connectivity. It does nothing when the message type or key is empty.
        /// </summary>
        public override void AcknowledgeAccountMessage(AccountIdentifier account, string messageType, string messageKey)
        {
            if (string.IsNullOrEmpty(messageType) || string.IsNullOrEmpty(messageKey))
                return;

            PosAccountPropertiesManager.GetAccountProperties(account);

            // The message type is compared without regard to case.
            if (string.Compare(messageType, "PingPdx", true) == 0)
            {
                // The message key is read as a query string, and its Mode value picks the
                // connection pool.
                string socketPoolName = System.Web.HttpUtility.ParseQueryString(messageKey)["Mode"];
                if (!string.IsNullOrEmpty(socketPoolName))
                {
                    // Only a case-insensitive match on "Test" selects the test pool; any other
                    // non-empty mode uses Production.
                    Pos.Domain.Services.Notification.PdxNotificationDataClient bUspsPdxSocketConnectionPool = new Pos.Domain.Services.Notification.PdxNotificationDataClient(string.Compare(socketPoolName, UspsPdxMode.Test.ToString(), true) == 0 ? UspsPdxMode.Test : UspsPdxMode.Production);

                    Pos.Domain.Services.Notification.ConnectionStatus bConnectionResult = bUspsPdxSocketConnectionPool.GetConnectionStatusToPdxManifestUrl();
                    // Only the two failure results raise an exception; any other result returns
                    // normally.
                    if (bConnectionResult == Pos.Domain.Services.Notification.ConnectionStatus.Unauthorised)
                    {
                        throw new CarrierModuleException("Invalid credentials");
                    }
                    else if (bConnectionResult == Pos.Domain.Services.Notification.ConnectionStatus.ConnectionFailed)
                    {
                        throw new CarrierModuleException("Connection failed");
                    }
                }
            }
        }

    }
}
