/*
 * Static validation predicates over a qZ context, each returning false only when one freight
 * requirement is broken. Every rule passes when the context or its gC is null. Five of the seven
 * also pass when gC has no special services; HasShipToPhoneForDirectDelivery and
 * FreightCollectBillsRecipient skip that check. FreightOrderValidator registers each predicate
 * with its own message key.
 */
using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using qg;

namespace WeltaZo.Integration.Services.OrderValidators
{
        internal sealed class FreightOrderRules
        {
                private FreightOrderRules()
                {
                }

                static FreightOrderRules()
                {
                }

                /// <summary>
                /// Fails only when special services are present but FreightDetail is null; a
                /// zero-length SpecialServices array counts as having none.
                /// </summary>
                public static bool HasFreightDetail(qZ context)
                {
                        if (context == null || context.gC == null)
                        {
                                return true;
                        }
                        if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
                        {
                                return true;
                        }
                        if (context.gC.FreightDetail == null)
                        {
                                return false;
                        }
                        return true;
                }
                /// <summary>
                /// Only a null, empty or whitespace ship-to phone leads to the lookup. The rule
                /// then fails if ContainsName is true for any of the four Freight Direct names
                /// checked below.
                /// </summary>
                public static bool HasShipToPhoneForDirectDelivery(qZ context)
                {
                        if (context == null || context.gC == null)
                        {
                                return true;
                        }
                        if (string.IsNullOrWhiteSpace(context.gC.ShipToAddress.PhoneNumber))
                        {
                                App.Shipping.Support.ShipmentReferenceLookup aR = new App.Shipping.Support.ShipmentReferenceLookup(context.gC, context.gE);
                                if (aR.ContainsName("FedEx Freight Direct Basic"))
                                {
                                        return false;
                                }
                                if (aR.ContainsName("FedEx Freight Direct Basic by Appointment"))
                                {
                                        return false;
                                }
                                if (aR.ContainsName("FedEx Freight Direct Standard"))
                                {
                                        return false;
                                }
                                if (aR.ContainsName("FedEx Freight Direct Premium"))
                                {
                                        return false;
                                }
                        }
                        return true;
                }
                /// <summary>
                /// When special services are present, requires a FreightDetail with at least one
                /// freight unit; a null detail, a null unit list and an empty list all fail.
                /// </summary>
                public static bool HasFreightUnits(qZ context)
                {
                        if (context == null || context.gC == null)
                        {
                                return true;
                        }
                        if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
                        {
                                return true;
                        }
                        if (context.gC.FreightDetail == null || context.gC.FreightDetail.FreightUnits == null || Enumerable.Count<FreightUnit>(context.gC.FreightDetail.FreightUnits) == 0)
                        {
                                return false;
                        }
                        return true;
                }
                /// <summary>
                /// Same shape as HasFreightUnits but checks FreightItems: a null detail, a null
                /// item list or an empty item list fails.
                /// </summary>
                public static bool HasFreightItems(qZ context)
                {
                        if (context == null || context.gC == null)
                        {
                                return true;
                        }
                        if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
                        {
                                return true;
                        }
                        if (context.gC.FreightDetail == null || context.gC.FreightDetail.FreightItems == null || Enumerable.Count<FreightItem>(context.gC.FreightDetail.FreightItems) == 0)
                        {
                                return false;
                        }
                        return true;
                }
                /// <summary>
                /// Every freight item must have a UnitId that matches, ignoring case, the UnitId of
                /// some freight unit; the first blank or unmatched item fails the rule. A null
                /// detail, unit list or item list passes here and is caught by the earlier rules
                /// instead. Example: items "u1" and "U2" against a single unit "U1" fail on "U2".
                /// </summary>
                public static bool FreightItemsHaveUnits(qZ context)
                {
                        if (context == null || context.gC == null)
                        {
                                return true;
                        }
                        if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
                        {
                                return true;
                        }
                        if (context.gC.FreightDetail != null && context.gC.FreightDetail.FreightUnits != null && context.gC.FreightDetail.FreightItems != null)
                        {
                                FreightItem[] freightItems = context.gC.FreightDetail.FreightItems;
                                for (int i = 0; i < freightItems.Length; i++)
                                {
                                        FreightItem fi = freightItems[i];
                                        if (string.IsNullOrWhiteSpace(fi.UnitId))
                                        {
                                                return false;
                                        }
                                        if (Enumerable.FirstOrDefault(context.gC.FreightDetail.FreightUnits, (FreightUnit x) => string.Compare(x.UnitId, fi.UnitId, true) == 0) == null)
                                        {
                                                return false;
                                        }
                                }
                        }
                        return true;
                }
                /// <summary>
                /// Applies only when a special service named "Billing Options" (ignoring case) has
                /// a first option value of "T" or "R". In that case the ReferenceValue built from
                /// it must have a non-empty SecondValue. Any other first value, such as "S", or no
                /// options at all, passes.
                /// </summary>
                public static bool HasBillToAccountNumber(qZ context)
                {
                        if (context == null || context.gC == null)
                        {
                                return true;
                        }
                        if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
                        {
                                return true;
                        }
                        // FirstOrDefault takes the first match, so if several "Billing Options"
                        // entries exist only the first is checked.
                        SpecialService specialService = Enumerable.FirstOrDefault(context.gC.SpecialServices, (SpecialService x) => x.SpecialServiceName.Equals("Billing Options", StringComparison.InvariantCultureIgnoreCase));
                        if (specialService == null)
                        {
                                return true;
                        }
                        if (specialService.SpecialServiceOptions == null || specialService.SpecialServiceOptions.Length == 0)
                        {
                                return true;
                        }
                        if (string.Compare(specialService.SpecialServiceOptions[0].Value, "T", true) != 0 && string.Compare(specialService.SpecialServiceOptions[0].Value, "R", true) != 0)
                        {
                                return true;
                        }
                        App.Shipping.Support.ReferenceValue au = new App.Shipping.Support.ReferenceValue(specialService);
                        if (string.IsNullOrEmpty(au.SecondValue))
                        {
                                return false;
                        }
                        return true;
                }
                /// <summary>
                /// Unlike the rules above, this one runs even without special services. When
                /// FreightTerms equals "collect" ignoring case, a "Billing Options" reference must
                /// exist with OptionValue "R" ignoring case; a missing reference or another value
                /// such as "T" fails. Any other terms, or a null FreightDetail, pass.
                /// </summary>
                public static bool FreightCollectBillsRecipient(qZ context)
                {
                        if (context == null || context.gC == null)
                        {
                                return true;
                        }
                        if (context.gC.FreightDetail == null)
                        {
                                return true;
                        }
                        if (string.Compare(context.gC.FreightDetail.FreightTerms, "collect", true) == 0)
                        {
                                App.Shipping.Support.ShipmentReferenceLookup aR = new App.Shipping.Support.ShipmentReferenceLookup(context.gC);
                                // Here the option is read through
                                // ShipmentReferenceLookup.FindByName and its OptionValue, not from
                                // the SpecialServices array as HasBillToAccountNumber does.
                                App.Shipping.Support.ReferenceValue au = aR.FindByName("Billing Options");
                                if (au == null)
                                {
                                        return false;
                                }
                                return string.Compare(au.OptionValue, "R", true) == 0;
                        }
                        return true;
                }
        }
}
