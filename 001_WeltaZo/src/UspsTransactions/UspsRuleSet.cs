namespace UspsTransactions
{
    using Rules;
    /// <summary>
    /// Rule set for postal shipments; the rules added depend only on the validation scope, so a
    /// context of any other scope gets an empty set.
    /// </summary>
    internal class UspsRuleSet : Rules.RuleSet
    {
        public UspsRuleSet(Rules.ValidationContext context) {
            // Shipment-scope rules check the account transaction type, then export details for
            // destinations that count as a US state other than PR and VI.
            if (context.Scope == Rules.ValidationScope.Shipment) {
                Add(new Rule { Level = RuleLevel.Shipment, Check = AccountRules.TransactionTypeSupported, MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Account.TransactionTypeNotSupported });
                Add(new Rule { Level = RuleLevel.Shipment, Check = AccountRules.CustomerIdPresent, MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Account.CustomerIDRequired });
                Add(new Rule { Level = RuleLevel.Shipment, Check = ShipmentRules.ExportPresent, MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.ShipmentExport.IsRequired });
                Add(new Rule { Level = RuleLevel.Shipment, Check = ShipmentRules.DescriptionOfGoodsPresent, MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.ShipmentExport.DescriptionOfGoodsRequired });
                Add(new Rule { Level = RuleLevel.Shipment, Check = ShipmentRules.ExportReasonPresent, MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.ShipmentExport.ExportReasonCodeMustBeValid });
            }
            // Package-scope rules require all three dimensions for site services, then a commodity
            // list of at most 30 lines when export data is present.
            if (context.Scope == Rules.ValidationScope.Package) {
                Add(new Rule { Level = RuleLevel.Package, Check = ShipmentRules.LengthPresent, MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionRequiredLength });
                Add(new Rule { Level = RuleLevel.Package, Check = ShipmentRules.WidthPresent, MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionRequiredWidth });
                Add(new Rule { Level = RuleLevel.Package, Check = ShipmentRules.HeightPresent, MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionRequiredHeight });
                Add(new Rule { Level = RuleLevel.Package, Check = CommonRules.DimensionLengthValid, MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionLength });
                Add(new Rule { Level = RuleLevel.Commodity, Check = ShipmentRules.CommoditiesPresent, MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.PackageCommodity.IsRequired });
                Add(new Rule { Level = RuleLevel.Commodity, Check = ShipmentRules.CommodityCountWithinLimit, MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.PackageCommodity.MaxItemsForCombinedUspsFormCn22 });
            }
        }
    }
}
