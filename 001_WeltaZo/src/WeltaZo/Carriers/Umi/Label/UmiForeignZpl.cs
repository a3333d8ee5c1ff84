/*
 * Builds this label's ZPL by appending the output of a Cn22Label after the base class's own ZPL.
 * The Cn22Label is built from the inherited tracking number, CN22 address lines, export data and
 * commodities. The constructor clears IsFlatOrInternational before any rendering.
 */
using System.Linq;
using System.Text;

namespace WeltaZo.Carriers.Umi.Label
{
    [Template(TemplateOption.DomesticAPO)]
    internal class UmiForeignZpl : WeltaZo.Carriers.Umi.Label.Endicia.DalsalorUmiVersionSevenDomestic
    {
        public UmiForeignZpl()
        {
            IsFlatOrInternational = false;
        }

        public override string ToZpl()
        {
            WeltaZo.Carriers.Umi.Label.Templates.Cn22Label zplConstructor = new WeltaZo.Carriers.Umi.Label.Templates.Cn22Label(TrackingNumber, CN22ShipFromAddressLines, CN22ShipToAddressLines, CN22Export, CN22Commodities);
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(base.ToZpl());
            stringBuilder.Append(zplConstructor.ToZpl());
            return stringBuilder.ToString();
        }
    }
}
