using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using App.Shipping.Support;

namespace ShippingServices
{
    /// <summary>
    /// What a carrier module hands the carrier module service: the workers that ship, process and
    /// close for the carrier, its account repository, lookups, labels and account messages.
    /// </summary>
    internal interface ICarrierModule
    {
        ShipmentShipper GetShipmentShipper(WeltaZo.Core.Shipment shipment);
        PackageShipper GetPackageShipper(WeltaZo.Core.Shipment shipment, Package package);
        ShipmentProcessor GetShipmentProcessor();
        PackageProcessor GetPackageProcessor();
        CloseProcessor GetCloseProcessor();
        CloseTransmitter GetCloseTransmitter();
        CloseDocumentProvider GetCloseDocumentProvider();
        AccountManagerBase GetAccountRepository();
        Lookups.LookupResponse GetLookup(Lookups.LookupContext context);
        qg.rh cT(qg.qZ context);
        PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, Package package, LabelType labelType);
        void InitializeAccount(AccountIdentifier account, bool reset);
        AccountInitializationStatus GetAccountInitializationStatus(AccountIdentifier account);
        MessageProperties[] GetAccountMessages(AccountIdentifier account);
        void AcknowledgeAccountMessage(AccountIdentifier account, string messageType, string messageKey);
    }
}
