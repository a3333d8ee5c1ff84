/*
 * Builds this carrier's validation rule list for the given context, choosing the rules by a value
 * read from the context. One context gets a single rule tied to the contract-service-not-enabled
 * message. Another gets five package rules whose messages cover dimension length, a signature
 * service required with a signature card, the hazmat special service, hazmat items and the hazmat
 * item count. Any other context adds no rules in this constructor.
 */
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;

namespace aWo
{
    class DalsalorValidationRules : qg.rh
    {
        public DalsalorValidationRules(qg.qZ context)
            : base()
        {

            switch (context.rc)
            {
                case qg.qX.qF:
                    this.Add(new qg.qM { qT = qg.qE.qF, qN = WeltaZoProcessor.Validation.ShipmentRules.IsEzrAllowed, qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled });
                    break;
                case qg.qX.qG:
                    this.Add(new qg.qM { qT = qg.qE.qG, qN = qg.qy.qA, qW = MessageKeys.Exceptions.Validation.Package.DimensionLength });
                    this.Add(new qg.qM { qT = qg.qE.qG, qN = WeltaZoProcessor.Validation.ShipmentRules.HasSignatureForSignatureCard, qW = MessageKeys.Exceptions.Validation.SpecialService.MustIncludeASignatureRequiredSpecialService });
                    this.Add(new qg.qM { qT = qg.qE.qG, qN = WeltaZoProcessor.Validation.ShipmentRules.HasHazmatSpecialService, qW = MessageKeys.Exceptions.Validation.PackageHazmat.SpecialServiceIsRequired });
                    this.Add(new qg.qM { qT = qg.qE.qG, qN = WeltaZoProcessor.Validation.ShipmentRules.HasHazmatDetails, qW = MessageKeys.Exceptions.Validation.PackageHazmat.HazamatItemRequired });
                    this.Add(new qg.qM { qT = qg.qE.qG, qN = WeltaZoProcessor.Validation.ShipmentRules.IsHazmatCountWithinLimit, qW = MessageKeys.Exceptions.Validation.PackageHazmat.HazamatItemCountExceeded });
                    break;

            }
        }
    }
}
