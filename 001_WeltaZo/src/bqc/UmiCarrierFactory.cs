using at;
using WeltaZo.Carriers.Umi.Label;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using qg;

namespace bqc
{
    internal class UmiCarrierFactory : dq
    {
        public override db dn()
        {
            return new UmiInvoiceNumberProvider();
        }
        public override dc @do()
        {
            return new UmiCloseProcessor(bK);
        }
        public override df cS()
        {
            return new UmiAccountManager();
        }
        public override gw dk(Shipment shipment, Package package)
        {
            return new UmiPackageLabelData(shipment, package);
        }
        public override cZ dj(Shipment shipment)
        {
            return new brv(shipment);
        }
        public override PackageLabel cY(Shipment shipment, Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
        {
            // The label is always ZPL built from the DALSALOR Ready label, so labelType is not used.
            UmiDalsalorReadyLabel dalsalorReady = bsz.bvU.WS(shipment, package);
            return dv(package.PackageIdentifier, dalsalorReady.ToZpl());
        }
        public override rh cT(qZ context)
        {
            return new bsc.bsb(context);
        }
    }
}
