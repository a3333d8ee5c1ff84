/*
 * Builds the DHL rule set for one validation context, choosing which predicates to register from
 * context.rc. When rc is qg.qX.qF, the shipment-level checks from DhlShipmentValidators are added,
 * plus ValidateCommodityList. When rc is qg.qX.qG, the per-package dimension, dangerous-goods and
 * commodity checks from DhlPackageValidators are added. Any other value registers nothing. Each
 * entry is a qg.qM holding a qg.qE value in qT, the predicate in qN and a message key in qW, and
 * it is added through the inherited Add.
 */
using WeltaZo.Carriers.Dhl.Proxy.Ship.Request;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Carriers.Dhl.ShipValidation
{
    internal class DhlShipValidators : qg.rh
    {
        public DhlShipValidators(qg.qZ context)
        {
            // Add validators specific to this shipping context
            if (context.rc == qg.qX.qF)
            {
                // The Express and Ecommerce checks test opposite service kinds against different
                // account types, yet both report ContractServiceNotEnabled.
                Add(new qg.qM { qT = qg.qE.qF, qN = DhlShipmentValidators.ValidateExpressServiceEnabled, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled });
                Add(new qg.qM { qT = qg.qE.qF, qN = DhlShipmentValidators.ValidateEcommerceServiceEnabled, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled });
                Add(new qg.qM { qT = qg.qE.qK, qN = DhlShipmentValidators.ValidateDutyAndTaxBilling, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Shipment.SpecialServiceParameter });
                Add(new qg.qM { qT = qg.qE.qH, qN = DhlShipmentValidators.ValidateShipmentExport, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.ShipmentExport.IsRequired });
                Add(new qg.qM { qT = qg.qE.qH, qN = DhlShipmentValidators.ValidateExporterIdentification, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.ShipmentExport.ExporterIdentificationIsRequired });
                // ValidateCommodityList sits in the shipment-level set even though it lives in
                // DhlPackageValidators, and it is tagged qg.qE.qI like the other commodity rules.
                Add(new qg.qM { qT = qg.qE.qI, qN = DhlPackageValidators.ValidateCommodityList, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.PackageCommodity.IsRequired });
                // ValidateDeclaredValue also covers commodity totals, because it falls back to
                // DhlShipmentValidators.ValidateCommodityValue, which has no entry of its own.
                Add(new qg.qM { qT = qg.qE.qF, qN = DhlShipmentValidators.ValidateDeclaredValue, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.SpecialService.DeclaredValueRequired });
                Add(new qg.qM { qT = qg.qE.qF, qN = DhlShipmentValidators.ValidateSinglePieceContractService, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Account.ContractServiceForSinglePieceShipments });
                Add(new qg.qM { qT = qg.qE.qF, qN = DhlShipmentValidators.ValidateRegistrationNumbers, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.SpecialService.IssuingCountryNotValid });
            }
            if (context.rc == qg.qX.qG)
            {
                // Width, height and length each get their own entry, so each dimension is paired
                // with its own message key.
                Add(new qg.qM { qT = qg.qE.qG, qN = DhlPackageValidators.ValidateWidth, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionRequiredWidth });
                Add(new qg.qM { qT = qg.qE.qG, qN = DhlPackageValidators.ValidateHeight, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionRequiredHeight });
                Add(new qg.qM { qT = qg.qE.qG, qN = DhlPackageValidators.ValidateLength, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionRequiredLength });
                // Both dangerous-goods rules run the same surcharge lookup. The option rule
                // reports a missing limit and the weight rule an exceeded one, so a package needs
                // both to pass.
                Add(new qg.qM { qT = qg.qE.qG, qN = DhlPackageValidators.ValidateDangerousGoodsOption, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.PackageHazmat.DangerousGoodsOptionNotAvailableForService });
                Add(new qg.qM { qT = qg.qE.qG, qN = DhlPackageValidators.ValidateDangerousGoodsWeight, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.PackageHazmat.HazamatMaximumPackageWeightExceeded });
                Add(new qg.qM { qT = qg.qE.qI, qN = DhlPackageValidators.ValidateHarmonizedCode, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.PackageCommodity.HarmonizedCodeIsRequired });
                Add(new qg.qM { qT = qg.qE.qI, qN = DhlPackageValidators.ValidateCommodityValues, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.PackageCommodity.CommodityValueMustBeGreaterThanZero });
                Add(new qg.qM { qT = qg.qE.qI, qN = DhlPackageValidators.ValidateCommodityQuantity, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.PackageCommodity.CommodityQuantityMustBeGreaterThanZero });
                Add(new qg.qM { qT = qg.qE.qI, qN = DhlPackageValidators.ValidateInvoiceLineNumber, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.PackageCommodity.DHLInvoiceLineNumberExceedsMax });
            }
        }
    }
}
