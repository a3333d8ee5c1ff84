/*
 * Check box control for yes/no fields. It is disabled when read-only, has no secondary control and
 * always passes validation.
 */
using System.Web.Security.AntiXss;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Components.DomainControls
{
    public class DomainControlIndicator : DomainControl
    {
        CheckBox checkBox;

        public DomainControlIndicator():this(null,false,false, false){}

        public DomainControlIndicator(string fieldName, bool required, bool readOnly, bool bold)
            : base(required, readOnly, bold)
        {
            checkBox = new CheckBox
            {
                CssClass = ".domain-indicator", 
                ID = AntiXssEncoder.HtmlEncode(fieldName, false)
            };
            // Required adds no CSS class here, unlike the other controls.
            if(readOnly)
                checkBox.Enabled = false;
        }

        public override WebControl GetControl()
        {
            return checkBox;
        }

        public override WebControl SecondaryControl()
        {
            return null;
        }

        public override bool IsValid(out string errorMessage)
        {
            // Required is never checked, so an unticked required box is still valid.
            errorMessage = string.Empty;
            return true;
        }

        public override void Unlock()
        {
            // nothing
        }
    }
}
