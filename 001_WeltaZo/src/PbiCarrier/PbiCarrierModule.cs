/*
 * Supplies the PBI objects the carrier framework asks for: rate and shipment requests and
 * responses, the shipment validator, package wrappers, the label voider and stored package labels.
 * Each factory method builds a new object on every call, and only the shipment request receives
 * the module's ModuleSettings. Label retrieval returns the stored label or throws a
 * CarrierModuleException.
 */
using System;
using System.Text;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;

namespace PbiCarrier
{
    internal class PbiCarrierModule : WeltaZo.CarrierModule.BaseCarrierModule
    {
        public override WeltaZo.CarrierModule.BaseRateRequest GetRateRequest()
        {
            return new PbiRateRequest();
        }

        public override WeltaZo.CarrierModule.BaseRateResponse GetRateResponse()
        {
            return new PbiRateResponse();
        }

        public override WeltaZo.CarrierModule.BaseShipmentRequest GetShipmentRequest()
        {
            return new PbiShipmentRequest(ModuleSettings);
        }

        public override WeltaZo.CarrierModule.BaseShipmentResponse GetShipmentResponse()
        {
            return new PbiShipmentResponse();
        }

        public override WeltaZo.ValidationRules.ValidationRuleCollection GetValidator(WeltaZo.ValidationRules.ValidationContext context)
        {
            return new Validation.PbiShipmentValidator(context);
        }

        public override WeltaZo.CarrierModule.BasePackage GetNewPackage(WeltaZo.Core.Shipment shipment, Package package)
        {
            return new PbiPackage(shipment, package);
        }

        public override PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, Package package, LabelType labelType)
        {
            using (var labelDao = new WeltaZo.Labels.LabelRepository())
            {
                // The label is looked up by the shipment's site, order and shipment numbers plus
                // the package number; a null or zero-length result counts as missing.
                var label = labelDao.GetLabel(shipment.SiteName, shipment.OrderNumber, shipment.ShipmentNumber, package.PackageIdentifier.PackageNumber);
                if (label == null || label.Length == 0)
                {
                    // The expiration only chooses the error message, and it is read with the
                    // package identifier's own site, order and shipment values.
                    var expirationDate = labelDao.GetLabelExpiration(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);

                    if (expirationDate != null)
                    {
                        var ts = expirationDate.Value.Subtract(DateTime.Now);
                        // Zero or fewer minutes left counts as expired: an expiration of 10:00
                        // read at 10:05 gives -5 minutes and the expired message, while a future
                        // expiration falls through to the not-found error.
                        if (ts.TotalMinutes <= 0)
                        {
                            throw new CarrierModuleException(string.Format("No label available. Package label expired at {0}", expirationDate.Value));
                        }
                    }

                    throw new CarrierModuleException("No label available. Package label not found");            
                }
                else
                {
                    // The label is always returned as EPL and marked Pack, whatever labelType was
                    // requested.
                    return new PackageLabel { Encoding = LabelEncoding.Epl, Label = label, LabelType = LabelType.Pack, Package = package, PackageIdentifier = package.PackageIdentifier };
                }
            }
        }

        public override WeltaZo.CarrierModule.BaseLabelVoider GetLabelVoider()
        {
            return new PbiLabelVoider();
        }
    }

}
