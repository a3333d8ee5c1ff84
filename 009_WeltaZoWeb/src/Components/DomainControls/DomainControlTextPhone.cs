/*
 * Text box control for phone numbers. The text must be 10 to 30 characters drawn from letters,
 * digits, whitespace and the characters ( ) # + . -. A static overload applies the same pattern to
 * a plain string.
 */
using System.Text.RegularExpressions;

namespace WeltaZo.Web.Components.DomainControls
{
    public class DomainControlTextPhone : DomainTextBox
    {
        public DomainControlTextPhone() : this(null, false, false, false) { }

        public DomainControlTextPhone(string fieldName, bool required, bool readOnly, bool bold) : base("domain-textPhone", fieldName, required, readOnly, bold) { }

        public override bool IsValid(out string errorMessage)
        {
            if (!base.IsValid(out errorMessage))
                return false;

            errorMessage = string.Empty;
            // "(555) 123-4567" has 14 allowed characters and passes. "555-1234" has only 8 and
            // fails. Empty text that is not required also reaches the pattern and fails.
            Regex regex = new Regex(@"^[a-zA-Z0-9()\#\+\s\.\-]{10,30}$");
            Match match = regex.Match(textBox.Text);
            if (!match.Success)
            {
                errorMessage = "Not valid for phone number";
            }
            return match.Success;
        }

        public static bool IsValid(string text,bool optional, out string errorMessage)
        {
            errorMessage = string.Empty;
            // Blank or whitespace text returns true only when optional is set. Otherwise it falls
            // through to the pattern, which rejects it.
            if (string.IsNullOrWhiteSpace(text))
                if (optional)
                    return true;

            Regex regex = new Regex(@"^[a-zA-Z0-9()\#\+\s\.\-]{10,30}$");
            Match match = regex.Match(text);
            if (!match.Success)
            {
                errorMessage = "Not valid for phone number";
            }
            return match.Success;
        }
    }
}
