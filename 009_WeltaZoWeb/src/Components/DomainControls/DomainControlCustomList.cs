/*
 * Drop-down control that starts with no items, so callers must fill it through the control that
 * GetControl returns. Read-only disables it, required adds a CSS class, and validation always
 * passes.
 */
using System.Web.Security.AntiXss;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Components.DomainControls
{
    public class DomainControlCustomList : DomainControl
    {
        private DropDownList dropDownList;

        public DomainControlCustomList() : this(null, false, false, false) { }

        public DomainControlCustomList(string fieldName, bool required, bool readOnly, bool bold)
            : base(required, readOnly, bold)
        {
            dropDownList = new DropDownList
            {
                CssClass = "domain-customList",
                ID = AntiXssEncoder.HtmlEncode(fieldName, false)
            };
            if (readOnly)
                dropDownList.Enabled = false;
            if (required)
                dropDownList.CssClass += " domain-required";
        }

        public override WebControl GetControl()
        {
            return dropDownList;
        }

        public override WebControl SecondaryControl()
        {
            return null;
        }

        public override bool IsValid(out string errorMessage)
        {
            errorMessage = string.Empty;
            // Required is not enforced, so an empty list or no selection still counts as valid.
            return true;
        }

        /// <summary>
        /// A list built read-only stays disabled after this call.
        /// </summary>
        public override void Unlock()
        {
            // nothing
        }
    }
}
