/*
 * Builds the LSO validation rules for one context. Each rule pairs a predicate over the shipment
 * data (qN) with a message key (qW). Which rules are added depends on context.rc: one set when it
 * holds its default value and another when it equals qg.qX.qG.
 */
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Rating;

namespace bUl
{
    internal class LsoValidators : qg.rh
    {
        public LsoValidators(qg.qZ context)
        {
            // The rules in this branch call ShippingRules.ShipmentRules checks on destination,
            // destination country, contract services and account verification, and all of them set
            // qT to qg.qE.qF.
            if (context.rc == default(qg.qX))
            {
                Add(new qg.qM
                    {
                        qT = qg.qE.qF,
                        qN = super => ShippingRules.ShipmentRules.PassesLsoValidation(super),
                        qW = MessageKeys.Exceptions.Validation.Shipment.ServiceDestination
                    });

                Add(new qg.qM
                    {
                        qT = qg.qE.qF,
                        qN = super => ShippingRules.ShipmentRules.HasValidDestinationCountry(super),
                        qW = MessageKeys.Exceptions.Validation.Shipment.ServiceDestinationCountryName
                    });

                // The Mexico, Plus and Noon rules share the ContractServiceNotEnabled key, so the
                // message alone does not show which service check failed.
                Add(new qg.qM
                {
                    qT = qg.qE.qF,
                    qN = super => ShippingRules.ShipmentRules.IsMexicoServiceEnabled(super),
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });

                Add(new qg.qM
                {
                    qT = qg.qE.qF,
                    qN = super => ShippingRules.ShipmentRules.IsPlusServiceEnabled(super),
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });

                Add(new qg.qM
                {
                    qT = qg.qE.qF,
                    qN = super => ShippingRules.ShipmentRules.IsNoonServiceEnabled(super),
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });

                Add(new qg.qM
                {
                    qT = qg.qE.qF,
                    qN = super => ShippingRules.ShipmentRules.IsAccountVerified(super),
                    qW = MessageKeys.Exceptions.Validation.Account.VerificationRequired
                });
            }

            // This is a separate if, not an else, so each set of rules is added by its own
            // independent comparison of context.rc.
            if (context.rc == qg.qX.qG)
            {
                // Unlike the other rules, this predicate comes from qg.qy.qA and not from
                // ShippingRules; it carries the DimensionLength message key.
                Add(new qg.qM
                    {
                        qT = qg.qE.qG,
                        qN = super => qg.qy.qA(super),
                        qW = MessageKeys.Exceptions.Validation.Package.DimensionLength
                    });

                Add(new qg.qM
                   {
                       qT = qg.qE.qG,
                       qN = super => ShippingRules.ShipmentRules.IsSaturdayDeliveryAllowed(super),
                       qW = MessageKeys.Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceAndDestination
                   });

                // Pairs the residential-delivery check with the ResidentialDeliveryRequired key;
                // like the two rules above it, it sets qT to qg.qE.qG.
                Add(new qg.qM
                {
                    qT = qg.qE.qG,
                    qN = super => ShippingRules.ShipmentRules.RequiresResidentialDelivery(super),
                    qW = MessageKeys.Exceptions.Validation.SpecialService.ResidentialDeliveryRequired
                });
            }

        }
    }
}
