/*
 * Drop-down control filled with the country names from ListOfCountryNames. It is disabled when
 * read-only and gets a CSS class when required. It has no secondary control and always passes
 * validation.
 */
using System.Web.Security.AntiXss;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Components.DomainControls
{
    public class DomainControlCountryList : DomainControl
    {
        private DropDownList listBox;

        public DomainControlCountryList():this(null, false,false, false){}

        public DomainControlCountryList(string fieldName, bool required, bool readOnly, bool bold)
            : base(required, readOnly, bold)
        {
            listBox = new DropDownList()
                          {
                              CssClass = "domain-countryList",
                              ID = AntiXssEncoder.HtmlEncode(fieldName, false)
                          };
            // The items are added once, in the constructor, so each instance holds its own copy of
            // the list.
            listBox.Items.AddRange(ListOfCountryNames.ToListItems());

            if(readOnly)
                listBox.Enabled = false;
            if (required)
                listBox.CssClass += " domain-required";
        }

        public override WebControl GetControl()
        {
            return listBox;
        }

        public override WebControl SecondaryControl()
        {
            return null;
        }

        public override bool IsValid(out string errorMessage)
        {
            errorMessage = string.Empty;
            // No selection is checked, so Required only affects styling here.
            return true;
        }

        /// <summary>
        /// A list disabled in the constructor stays disabled after this call.
        /// </summary>
        public override void Unlock()
        {
            // nothing
        }
    }
}
