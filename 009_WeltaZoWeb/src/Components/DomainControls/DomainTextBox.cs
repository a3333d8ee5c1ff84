/*
 * Shared base for the text-box controls. It builds the TextBox with the encoded domain class and
 * field name. Read-only boxes get a CSS class and a readonly HTML attribute. It also provides the
 * required-field check that the text-box controls here call before applying their own rule.
 */
using System;
using System.Web.Security.AntiXss;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Components.DomainControls
{
    public abstract class DomainTextBox : DomainControl
    {
        protected TextBox textBox;

        public DomainTextBox(string domainClass, string fieldName, bool required, bool readOnly, bool bold)
            : base(required, readOnly, bold)
        {
            textBox = new TextBox
                                    {
                                        CssClass = AntiXssEncoder.HtmlEncode(domainClass, false),
                                        ReadOnly = false,
                                        ID = AntiXssEncoder.HtmlEncode(fieldName, false)
                                    };
            if (readOnly)
            {
                // The leading space matters: Unlock removes the class by matching "
                // domain-readOnly" with that space included.
                textBox.CssClass += " domain-readOnly";
                textBox.Attributes.Add("readonly", "true");
            }
            if (required)
                textBox.CssClass += " domain-required";
        }

        public override WebControl GetControl()
        {
            return textBox;
        }

        public override WebControl SecondaryControl()
        {
            return null;
        }

        public override void Unlock()
        {
            textBox.Attributes["readonly"] = "false";
            // Renaming the class or dropping its leading space in the constructor would leave it
            // in place after Unlock.
            textBox.CssClass = textBox.CssClass.Replace(" domain-readOnly", "");
        }

        public override bool IsValid(out string errorMessage)
        {
            if (Required)
            {
                // IsNullOrEmpty counts whitespace as input, so "  " satisfies a required field.
                if (string.IsNullOrEmpty(textBox.Text))
                {
                    errorMessage = "Input required.";
                    return false;
                }
            }
            errorMessage = string.Empty;
            return true;
        }
    }
}
