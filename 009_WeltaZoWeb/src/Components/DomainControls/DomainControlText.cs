/*
 * Plain text box control with the domain-text class. It accepts any text, subject only to the base
 * check that a required field is not empty.
 */
namespace WeltaZo.Web.Components.DomainControls
{
    public class DomainControlText : DomainTextBox
    {
        public DomainControlText():this(null,false,false,false){}

        public DomainControlText(string fieldName, bool required, bool readOnly, bool bold) : base("domain-text", fieldName, required, readOnly, bold) { }

        public override bool IsValid(out string errorMessage)
        {
            if (!base.IsValid(out errorMessage))
                return false;

            errorMessage = string.Empty;
            return true;
        }
    }
}
