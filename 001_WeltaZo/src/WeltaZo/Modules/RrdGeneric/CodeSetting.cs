/*
 * Plain settings holder pairing an on/off flag with a code and its description; the properties
 * read and write their fields directly, with no validation or defaults.
 */
namespace WeltaZo.Modules.RrdGeneric
{
    class CodeSetting
    {
        private bool enabled;
        private string code;
        private string description;

        public bool Enabled 
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }
    }
}
