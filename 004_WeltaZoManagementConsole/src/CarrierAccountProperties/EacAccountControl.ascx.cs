/*
 * Edits carrier account settings for a package-rated account whose pro-number options are fixed.
 * It shows the stored pro-number range, prefix, suffix, increment, meter number and FTP login, and
 * turns the form back into a GenAccountProperties object. Page_Load fills and locks the three
 * option lists on the first request, then copies the stored account into the fields whenever the
 * base class supplies one. GetAccountProperties reads the fields back and hard-codes the values
 * that the locked lists stand for.
 */
namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    using WeltaZo.ManagementConsole.Components;
    using WeltaZo.Integration.DataObjects.Management;
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI;

    public class EacAccountControl : AccountPropertiesUserControl
    {
        #region Private Declarations

        protected DropDownList ratingDropDown;
		protected CheckBox ProNumberRequired;
        protected TextBox proNumberBeginTextBox;
        protected TextBox proNumberCurrentTextBox;
        protected TextBox proNumberEndTextBox;
        protected TextBox proNumberLengthTextBox;
        protected DropDownList levelDropDown;
        protected TextBox suffixTextBox;
        protected TextBox prefixTextBox;
        protected TextBox sequenceTextBox;
        protected DropDownList checkDigitDropDown;
        protected TextBox meterNumberTextBox;

        protected TextBox ftpUrlTextBox;
        protected TextBox ftpUserNameTextBox;
        protected TextBox ftpPasswordTextBox;
        #endregion

        #region Public Methods

        protected void Page_Load(object sender, EventArgs e)
        {
            // Each list gets exactly one item and is disabled, so its selected value is that item.
            // GetAccountProperties depends on this, because Enum.Parse on levelDropDown or
            // checkDigitDropDown throws on an empty or unknown value.
            if (!Page.IsPostBack)
            {
                this.ratingDropDown.Items.Add(RatingTypeOptions.Package.ToString());
                this.ratingDropDown.Enabled = false;

                this.levelDropDown.Items.Add(ProNumberAssignmentOption.System.ToString());
                this.levelDropDown.Enabled = false;
                this.checkDigitDropDown.Items.Add(ProNumerCheckDigitOption.Mod7.ToString());
                this.checkDigitDropDown.Enabled = false;
            }

            // properties as updated if DB
            if (AccountProperties != null && AccountProperties.Item != null)
            {
                // This runs on every request, postbacks included. Item must be a
                // GenAccountProperties: the as cast gives null for any other type, and
                // LoadAccountProperties reads its members without a check.
                GenAccountProperties account = AccountProperties.Item as GenAccountProperties;
                LoadAccountProperties(account);
            }
        }

        public override object GetAccountProperties()
        {
            // Rated true with FreightRateActive false is the package rating shown in the locked
            // rating list, and the pro number is always stored as required. Level and check digit
            // are parsed from the single list entries, so they come out as System and Mod7.
            return new GenAccountProperties
            {
                Rated = true,
                FreightRateActive = false,
                 ProNumberRequired = true,
                ProNumberBegin = proNumberBeginTextBox.Text,
                ProNumberEnd = proNumberEndTextBox.Text,
                ProNumberCurrent = proNumberCurrentTextBox.Text,
                ProNumberLength = proNumberLengthTextBox.Text,
                ProNumberFixedSuffix = suffixTextBox.Text,
                ProNumberFixedPrefix = prefixTextBox.Text,
                ProNumberIncrement = sequenceTextBox.Text,
                ProNumberLevel = (ProNumberAssignmentOption)Enum.Parse(typeof(ProNumberAssignmentOption), levelDropDown.Text),
                ProNumerCheckDigit = (ProNumerCheckDigitOption)Enum.Parse(typeof(ProNumerCheckDigitOption), checkDigitDropDown.Text),
                MeterNumber = meterNumberTextBox.Text,
                FtpUrl = ftpUrlTextBox.Text,
                FtpUserName = ftpUserNameTextBox.Text,
                FtpPassword = ftpPasswordTextBox.Text
            };
        }

        #endregion

        #region Private Methods

        private void LoadAccountProperties(GenAccountProperties account)
        {
			// The dropdowns are not set here because each one holds only its single fixed option.
			ProNumberRequired.Checked = true;
            ProNumberRequired.Enabled = false; // Pro Number is required and can't be unchecked
            proNumberBeginTextBox.Text = account.ProNumberBegin;
            proNumberEndTextBox.Text = account.ProNumberEnd;
            proNumberCurrentTextBox.Text = account.ProNumberCurrent;
            proNumberLengthTextBox.Text = account.ProNumberLength;
            suffixTextBox.Text = account.ProNumberFixedSuffix;
            prefixTextBox.Text = account.ProNumberFixedPrefix;
            sequenceTextBox.Text = account.ProNumberIncrement;
            meterNumberTextBox.Text = account.MeterNumber;

            ftpUrlTextBox.Text = account.FtpUrl;
            ftpUserNameTextBox.Text = account.FtpUserName;
            ftpPasswordTextBox.Text = account.FtpPassword;
        }

        #endregion
    }
}
