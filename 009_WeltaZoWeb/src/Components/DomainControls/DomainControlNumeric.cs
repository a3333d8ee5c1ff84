/*
 * Text box control that accepts only the digits 0 to 9, up to a maximum length. It adds a CSS
 * class picked from that length.
 */
using System.Text.RegularExpressions;
using System.Web.Security.AntiXss;

namespace WeltaZo.Web.Components.DomainControls
{
    public class DomainControlNumeric : DomainTextBox
    {
        public int CharacterLimit { get; set; }

        public DomainControlNumeric() : this(null, false, false, false, int.MaxValue) {}

        public DomainControlNumeric(string fieldName, int characterLimit) : this(fieldName, false, false, false, characterLimit) {}

        public DomainControlNumeric(string fieldName, bool required, bool readOnly, bool bold, int characterLimit)
            : base("", fieldName, required, readOnly, bold)
        {
            // CharacterLimit is set before the class choice, but the choice reads the argument, so
            // the two always agree.
            CharacterLimit = characterLimit;

            // Limits 1, 2, 3, 4 and 8 get matching classes. Any other limit, such as int.MaxValue
            // from the plain Numeric type, gets domain-numeric.
            if (characterLimit == 1)
                textBox.CssClass += " domain-numeric1";
            else if (characterLimit == 2)
                textBox.CssClass += " domain-numeric2";
            else if (characterLimit == 3)
                textBox.CssClass += " domain-numeric3";
            else if (characterLimit == 4)
                textBox.CssClass += " domain-numeric4";
            else if (characterLimit == 8)
                textBox.CssClass += " domain-numeric8";
            else
                textBox.CssClass += " domain-numeric";
        }

        public override bool IsValid(out string errorMessage)
        {
            // The base check runs first, so an empty required field fails with "Input required."
            if (!base.IsValid(out errorMessage))
                return false;

            errorMessage = string.Empty;
            Regex regex = new Regex(@"^[0-9]*$");
            // The limit is only an upper bound. With a limit of 3, "12" passes and "1234" fails.
            // Signs, decimal points and spaces are rejected. An empty value matches, so an empty
            // field that is not required is valid.
            bool match = regex.IsMatch(textBox.Text) && textBox.Text.Length <= CharacterLimit;
            if (!match)
            {
                errorMessage = "Text contained non numeric characters";
            }
            return match;
        }
    }
}
