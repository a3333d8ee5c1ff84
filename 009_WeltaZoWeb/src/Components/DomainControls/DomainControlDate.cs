/*
 * Text box control whose text must parse as a date, checked after the base required check.
 */
using System;

namespace WeltaZo.Web.Components.DomainControls
{
    public class DomainControlDate : DomainTextBox
    {
        public DomainControlDate():this(null,false,false,false){}

        public DomainControlDate(string fieldName, bool required, bool readOnly, bool bold) : base("domain-date", fieldName, required, readOnly, bold) { }

        public override bool IsValid(out string errorMessage)
        {
            if (!base.IsValid(out errorMessage))
                return false;

            errorMessage = string.Empty;
            DateTime dt;              
            // TryParse uses the current culture, so the same text can pass or fail depending on
            // the server's settings. The parsed value is thrown away.
            if (DateTime.TryParse(textBox.Text, out dt))
                return true;

            errorMessage = "Unable to parse date from text.";
            return false;
        }
    }
}
