/*
 * Money text box control with the domain-textMoney class. It accepts any text, numeric or not,
 * subject only to the base required check.
 */
namespace WeltaZo.Web.Components.DomainControls
{
    public class DomainControlTextMoney : DomainTextBox
    {
        public DomainControlTextMoney() : this(null, false, false, false) { }

        public DomainControlTextMoney(string fieldName, bool required, bool readOnly, bool bold) : base("domain-textMoney", fieldName, required, readOnly, bold) { }

        public override bool IsValid(out string errorMessage)
        {
            if (!base.IsValid(out errorMessage))
                return false;

            errorMessage = string.Empty;
            return true;
        }
    }
}
