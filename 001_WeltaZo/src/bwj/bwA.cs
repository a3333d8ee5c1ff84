using WeltaZo.Integration.Database;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Core;

namespace bwj
{
    internal class bwA : at.dq
    {
        public override at.db dn() { return new bwm(); }

        public override at.df cS() { return new bwu(); }

        public override qg.rh cT(qg.qZ context) { return new bwZ.bwX(context); }

        public override at.gw dk(Shipment shipment, Package package) { return new bwC(shipment, package); }

        /// <summary>
        /// Builds the label for one package. Shipments matched by bwi.bwk get their label from
        /// bwi.bwl, and ShiptLabelBuilder is never run for them.
        /// </summary>
        public override PackageLabel cY(Shipment shipment, Package package, LabelType labelType)
        {
            if (bwi.bwk(shipment)) return bwi.bwl(shipment, package);
            ShiptLabelBuilder builder = new ShiptLabelBuilder(shipment, package, labelType);
            // The builder's text is only produced here, so a label type other than ZPL throws at
            // this point.
            return dv(package.PackageIdentifier, builder.ToString());
        }

        public override at.hj dm() { return new bwW(); }

        public override at.jg dl() { return base.dl(); }
    }
}
