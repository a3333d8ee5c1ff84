namespace UspsTransactions
{
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using Rules;
#endif
    using qg;
    /// <summary>
    /// Rule set for postal shipments; the rules added depend only on the validation scope, so a
    /// context of any other scope gets an empty set.
    /// </summary>
    internal class UspsRuleSet : qg.rh
    {
        public UspsRuleSet(qg.qZ context) {
            // Shipment-scope rules check the account transaction type, then export details for
            // destinations that count as a US state other than PR and VI.
            if (context.rc == qg.qX.qF) {
                Add(new qM { qT = qE.qF, qN = AccountRules.TransactionTypeSupported, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Account.TransactionTypeNotSupported });
                Add(new qM { qT = qE.qF, qN = AccountRules.CustomerIdPresent, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Account.CustomerIDRequired });
                Add(new qM { qT = qE.qF, qN = ShipmentRules.ExportPresent, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.ShipmentExport.IsRequired });
                Add(new qM { qT = qE.qF, qN = ShipmentRules.DescriptionOfGoodsPresent, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.ShipmentExport.DescriptionOfGoodsRequired });
                Add(new qM { qT = qE.qF, qN = ShipmentRules.ExportReasonPresent, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.ShipmentExport.ExportReasonCodeMustBeValid });
            }
            // Package-scope rules require all three dimensions for site services, then a commodity
            // list of at most 30 lines when export data is present.
            if (context.rc == qg.qX.qG) {
                Add(new qM { qT = qE.qG, qN = ShipmentRules.LengthPresent, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionRequiredLength });
                Add(new qM { qT = qE.qG, qN = ShipmentRules.WidthPresent, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionRequiredWidth });
                Add(new qM { qT = qE.qG, qN = ShipmentRules.HeightPresent, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionRequiredHeight });
                Add(new qM { qT = qE.qG, qN = qy.qA, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionLength });
                Add(new qM { qT = qE.qI, qN = ShipmentRules.CommoditiesPresent, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.PackageCommodity.IsRequired });
                Add(new qM { qT = qE.qI, qN = ShipmentRules.CommodityCountWithinLimit, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.PackageCommodity.MaxItemsForCombinedUspsFormCn22 });
            }
        }
    }
}
