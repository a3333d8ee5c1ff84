/*
 * Base for the input controls built from shipment page items. It keeps the required, read-only and
 * bold flags as public fields. Subclasses supply the web control, an optional secondary control,
 * validation and unlocking.
 */
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Components.DomainControls
{
    public abstract class DomainControl : IDomainControl
    {
        public bool Required;
        public bool Readonly;
        public bool Bold;

        public DomainControl(bool required, bool readOnly, bool bold)
        {
            Required = required;
            Readonly = readOnly;
            Bold = bold;
        }

        public abstract WebControl GetControl();
        public abstract WebControl SecondaryControl();
        public abstract bool IsValid(out string errorMessage);
        public abstract void Unlock();
    }
}
