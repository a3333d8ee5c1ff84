using System.Text;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Integration.Carriers
{
    /// <summary>
    /// The base of the mail class labels: each builds its ZPL layout (BuildZpl, or BuildZplLabel in
    /// the Priority Mail Express label) and fills it with the manifest label's fields
    /// (bfo.ManifestLabelBase.ReplaceFields, named bgz or ApplyLabelFields there).
    /// </summary>
    internal abstract class PackageLabelBase : bfo.ManifestLabelBase
    {
        protected PackageLabelBase(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package)
        {
        }

        public override string GetLabel()
        {
            return BuildZpl();
        }

        /// <summary>A label overrides this or BuildZplLabel.</summary>
        public virtual string BuildZpl()
        {
            return BuildZplLabel();
        }

        public virtual string BuildZplLabel()
        {
            return BuildZpl();
        }

        protected void bgz(StringBuilder label)
        {
            ReplaceFields(label);
        }

        protected void ApplyLabelFields(StringBuilder label)
        {
            ReplaceFields(label);
        }
    }
}
