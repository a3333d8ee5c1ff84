/*
 * Text box control that accepts a value only when MailAddress can parse it and the parsed Address
 * equals the whole input.
 */
using System.Net.Mail;

namespace WeltaZo.Web.Components.DomainControls
{
    public class DomainControlTextEmail : DomainTextBox
    {
        public DomainControlTextEmail() : this(null, false, false, false) { }

        public DomainControlTextEmail(string fieldName, bool required, bool readOnly, bool bold) : base("domain-textEmail", fieldName, required, readOnly, bold) { }

        public override bool IsValid(out string errorMessage)
        {
            if (!base.IsValid(out errorMessage))
                return false;

            errorMessage = string.Empty;
            try
            {
                MailAddress email = new MailAddress(textBox.Text);
                bool match = (email.Address == textBox.Text);
                if (!match)
                {
                    errorMessage = "Not a valid email address format.";
                }
                return match;
            }
            catch
            {
                // A parse failure returns false with an empty errorMessage. This includes empty
                // text in a field that is not required, because the base check lets it through.
                return false;
            }
        }
    }
}
