/*
 * Edits carrier account settings for an account whose rating type and pro-number options can be
 * chosen. On the first request the three lists are filled with every name of their enum. When the
 * base class supplies a stored GenAccountProperties, its values are copied into the fields and
 * list selections. Validate requires a freight company only when Freight rating is selected.
 * GetAccountProperties and SetRatingType translate, in opposite directions, between the single
 * rating list and the two stored flags Rated and FreightRateActive.
 */
namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    using WeltaZo.ManagementConsole.Components;
    using WeltaZo.Integration.DataObjects.Management;
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI;

    public class PitAccountControl : AccountPropertiesUserControl
    {
        #region Private Declarations

        protected DropDownList ratingDropDown;
        protected TextBox freightCompanyTextBox;
        /// <summary>
        /// Validate marks this validator invalid so that its error message appears when Freight
        /// rating has no company.
        /// </summary>
        protected CustomValidator FreightCompanyRequired;
        protected TextBox freightDiscountTextBox;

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

        protected TextBox ftpUrlTextBox;
        protected TextBox ftpUserNameTextBox;
        protected TextBox ftpPasswordTextBox;
        #endregion

        #region Constructors

        #endregion

        #region Public Methods

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Binding the names makes each item's text and value the enum name.
                // SetListSelection matches that name through ToString, and RatingType and
                // GetAccountProperties parse it back with Enum.Parse.
                this.ratingDropDown.DataSource = Enum.GetNames(typeof(RatingTypeOptions));
                this.ratingDropDown.DataBind();

                this.levelDropDown.DataSource = Enum.GetNames(typeof(ProNumberAssignmentOption));
                this.levelDropDown.DataBind();

                this.checkDigitDropDown.DataSource = Enum.GetNames(typeof(ProNumerCheckDigitOption));
                this.checkDigitDropDown.DataBind();
            }

            // properties as updated if DB
            if (AccountProperties != null && AccountProperties.Item != null)
            {
                GenAccountProperties account = AccountProperties.Item as GenAccountProperties;
                LoadAccountProperties(account);
            }
        }

        public override void Validate()
        {
            // IsValid is reset first so a failure from an earlier call does not linger. The only
            // rule checked is a non-empty freight company when rating is Freight, so Package or
            // None pass with the box empty.
            IsValid = true;

            if (RatingType == RatingTypeOptions.Freight
                    && freightCompanyTextBox.Text.Length == 0)
            {
                this.FreightCompanyRequired.IsValid = false;
                IsValid = false;
            }
        }

        public override object GetAccountProperties()
        {
            // Rating maps to two flags: None gives Rated false and FreightRateActive false,
            // Package gives true and false, and Freight gives true and true. The pro number is
            // stored as required whatever the checkbox shows.
            return new GenAccountProperties
            {
                Rated = RatingType != RatingTypeOptions.None,
                FreightRateActive = RatingType == RatingTypeOptions.Freight,
                FreightCompany = freightCompanyTextBox.Text,
                FreightDiscount = FormHelper.GetDecimalValue(this.freightDiscountTextBox, decimal.Zero),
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
                FtpUrl = ftpUrlTextBox.Text,
                FtpUserName = ftpUserNameTextBox.Text,
                FtpPassword = ftpPasswordTextBox.Text

            };
        }

        #endregion

        #region Private Methods

        private void LoadAccountProperties(GenAccountProperties account)
        {
            SetRatingType(account);
            freightCompanyTextBox.Text = account.FreightCompany;
            // The format keeps at least one integer digit and two decimals, so 5 shows as 5.00 and
            // 0.5 as 0.50, and a missing discount shows as 0.00.
            this.freightDiscountTextBox.Text = string.Format("{0:#0.00}", account.FreightDiscount.GetValueOrDefault());

            ProNumberRequired.Checked = true;
            ProNumberRequired.Enabled = false; // Pro Number is required and can't be unchecked for PIT
            proNumberBeginTextBox.Text = account.ProNumberBegin;
            proNumberEndTextBox.Text = account.ProNumberEnd;
            proNumberCurrentTextBox.Text = account.ProNumberCurrent;
            proNumberLengthTextBox.Text = account.ProNumberLength;
            suffixTextBox.Text = account.ProNumberFixedSuffix;
            prefixTextBox.Text = account.ProNumberFixedPrefix;
            sequenceTextBox.Text = account.ProNumberIncrement;
            SetListSelection(levelDropDown, account.ProNumberLevel);
            SetListSelection(checkDigitDropDown, account.ProNumerCheckDigit);

            ftpUrlTextBox.Text = account.FtpUrl;
            ftpUserNameTextBox.Text = account.FtpUserName;
            ftpPasswordTextBox.Text = account.FtpPassword;
        }

        protected void SetRatingType(GenAccountProperties account)
        {
            // This is the inverse of the flag mapping in GetAccountProperties. A null flag counts
            // as false, so a null Rated selects None even when FreightRateActive is true.
            if (account.Rated.GetValueOrDefault())
            {
                if (account.FreightRateActive.GetValueOrDefault())
                {
                    SetListSelection(this.ratingDropDown, RatingTypeOptions.Freight);
                }
                else
                {
                    SetListSelection(this.ratingDropDown, RatingTypeOptions.Package);
                }
            }
            else
            {
                SetListSelection(this.ratingDropDown, RatingTypeOptions.None);
            }
        }

        protected RatingTypeOptions RatingType
        {
            get
            {
                // Text is the selected item's value, which is the enum name bound in Page_Load.
                // Enum.Parse throws if that value does not name a member.
                return (RatingTypeOptions)Enum.Parse(typeof(RatingTypeOptions), this.ratingDropDown.Text);
            }
        }

        protected void SetListSelection<T>(DropDownList list, T value)
        {
            if (list == null)
            {
                return;
            }

            // The item is matched by value against the enum name from ToString. If no item
            // matches, the current selection is left unchanged.
            ListItem item = list.Items.FindByValue(value.ToString());

            if (item != null)
            {
                item.Selected = true;
            }
        }
        #endregion
    }
}
