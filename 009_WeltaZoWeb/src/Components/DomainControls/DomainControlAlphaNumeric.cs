/*
 * Text box control that accepts only ASCII letters and digits at exactly the configured length. It
 * also adds a CSS class chosen from that length.
 */
using System.Text.RegularExpressions;
using System.Web.Security.AntiXss;

namespace WeltaZo.Web.Components.DomainControls
{
    public class DomainControlAlphaNumeric : DomainTextBox
    {
        public int CharacterLimit { get; set; }

        public DomainControlAlphaNumeric() : this(null, false, false, false, int.MaxValue) {}

        public DomainControlAlphaNumeric(string fieldName, int characterLimit) : this(fieldName, false, false, false, characterLimit) {}

        public DomainControlAlphaNumeric(string fieldName, bool required, bool readOnly, bool bold, int characterLimit)
            : base("", fieldName, required, readOnly, bold)
        {
            // Limits 1 to 4 each get their own class. Any other limit, including 8 and
            // int.MaxValue, falls back to domain-alphaNumeric8.
            if (characterLimit == 1)
                textBox.CssClass += " domain-alphaNumeric1";
            else if (characterLimit == 2)
                textBox.CssClass += " domain-alphaNumeric2";
            else if (characterLimit == 3)
                textBox.CssClass += " domain-alphaNumeric3";
            else if (characterLimit == 4)
                textBox.CssClass += " domain-alphaNumeric4";
            else
                textBox.CssClass += " domain-alphaNumeric8";

            CharacterLimit = characterLimit;
        }

        public override bool IsValid(out string errorMessage)
        {
            // The base check runs first, so an empty required field fails with its own message
            // before the pattern is tried.
            if (!base.IsValid(out errorMessage))
                return false;

            errorMessage = string.Empty;
            Regex regex = new Regex(@"^[a-zA-Z0-9]*$");
            // The length must equal CharacterLimit exactly. With a limit of 3, "AB1" passes but
            // "AB" fails. A length mismatch gives the same message as a bad character.
            bool match = regex.IsMatch(textBox.Text) && textBox.Text.Length == CharacterLimit;
            if (!match)
            {
                errorMessage = "Text was not Alpha Numeric";
            }
            return match;
        }
    }
}
