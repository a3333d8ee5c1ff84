using WeltaZo.Integration.DataObjects.Shipping;
using at;
using qg;
using Shipment = WeltaZo.Core.Shipment;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;

namespace blO
{
    /// <summary>
    /// The concrete service factory implementation of the PMD service plugin.    
    /// </summary>
    internal class PmdServiceFactory : dq
    {
        /// <inheritdoc />
        public override df cS()
        {
            return new blN();
        }

        /// <inheritdoc />
        public override gw dk(Shipment shipment, Package package)
        {
            return new boe(shipment, package);
        }

        /// <inheritdoc />
        public override PackageLabel cY(Shipment shipment, Package package, LabelType labelType)
        {
            blU packageLabel = new blU(shipment, package, labelType);
            return packageLabel.WS();
        }

        public override cZ dj(Shipment shipment)
        {
            return new PmdRequiredSpecialServices(shipment);
        }

        /// <inheritdoc />
        public override dc @do()
        {
            // The validator is built with this factory's carrier abbreviation.
            return new blP(this.bK);
        }

        public override rh cT(qZ context)
        {
            // Validations are created per context, so the set of rules depends on the context
            // kind.
            return new boo.PmdValidations(context);
        }
    }
}
