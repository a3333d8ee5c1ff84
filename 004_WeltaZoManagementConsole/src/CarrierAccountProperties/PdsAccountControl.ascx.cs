/*
 * Edits a GenAccountProperties account with rating, freight, pro-number and FTP settings. On the
 * first request, three drop-downs are bound to enum names. On every load the stored values are
 * copied in, and GetAccountProperties builds a new object from the form. The single rating
 * drop-down stands for two stored flags, Rated and FreightRateActive: SetRatingType maps the flags
 * to one choice and GetAccountProperties maps that choice back. Validate requires a freight
 * company only when Freight rating is chosen.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class PdsAccountControl : AccountPropertiesUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                ratingDropDown.DataSource = Enum.GetNames(typeof(RatingTypeOptions));
                ratingDropDown.DataBind();
                levelDropDown.DataSource = Enum.GetNames(typeof(ProNumberAssignmentOption));
                levelDropDown.DataBind();
                checkDigitDropDown.DataSource = Enum.GetNames(typeof(ProNumerCheckDigitOption));
                checkDigitDropDown.DataBind();
            }

            if (AccountProperties != null && AccountProperties.Item != null)
            {
                var ccv = AccountProperties.Item as GenAccountProperties;
                LoadAccountProperties(ccv);
            }
        }

        public override void Validate()
        {
            IsValid = true;
            // For example, Freight with an empty company marks both FreightCompanyRequired and the
            // control invalid. Package or None with an empty company passes.
            if (RatingType == RatingTypeOptions.Freight && freightCompanyTextBox.Text.Length == 0) 
            {
                FreightCompanyRequired.IsValid = false;
                IsValid = false;
            }
        }

        public override Object GetAccountProperties()
        {
            // The choice maps back to the flags as follows: None gives Rated false and
            // FreightRateActive false, Package gives true and false, and Freight gives true and
            // true. ProNumberRequired is always saved as true, which matches the checkbox that
            // LoadAccountProperties locks checked. FreightDiscount is given decimal.Zero as its
            // fallback.
            GenAccountProperties accountProperties = new GenAccountProperties
            {
                Rated = RatingType != RatingTypeOptions.None,
                FreightRateActive = RatingType == RatingTypeOptions.Freight,
                FreightCompany = freightCompanyTextBox.Text,
                FreightDiscount = FormHelper.GetDecimalValue(freightDiscountTextBox, decimal.Zero),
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
            return accountProperties;
        }

        private void LoadAccountProperties(GenAccountProperties account)
        {
            SetRatingType(account);
            freightCompanyTextBox.Text = account.FreightCompany;
            // A missing discount shows as 0.00. Otherwise two decimals are shown, so 5 becomes
            // 5.00 and 0.5 becomes 0.50.
            freightDiscountTextBox.Text = string.Format("{0:#0.00}", account.FreightDiscount ?? 0);
            // The checkbox is forced on and disabled, so it shows the fixed true value rather than
            // the stored one.
            ProNumberRequired.Checked = true;
            ProNumberRequired.Enabled = false;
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
            // If Rated is true and FreightRateActive is true, Freight is selected. If Rated is
            // true and FreightRateActive is not, Package is selected. If Rated is not true, None
            // is selected.
            if (account.Rated == true)
            {
                if (account.FreightRateActive == true)
                {
                    SetListSelection(ratingDropDown, RatingTypeOptions.Freight);
                }
                else
                {
                    SetListSelection(ratingDropDown, RatingTypeOptions.Package);
                }
            }
            else
            {
                SetListSelection(ratingDropDown, RatingTypeOptions.None);
            }
        }

        protected RatingTypeOptions RatingType
        {
            get
            {
                // The drop-down's text is a RatingTypeOptions name, because the list is bound from
                // Enum.GetNames.
                return (RatingTypeOptions)Enum.Parse(typeof (RatingTypeOptions), ratingDropDown.Text);
            }
        }

        /// <summary>
        /// Items are matched by the value's ToString, which for an enum is the member name. If no
        /// item matches, the list is left as it is.
        /// </summary>
        protected void SetListSelection<T>(DropDownList list, T value)
        {
            if (list == null)
            {
                return;
            }

            var li = list.Items.FindByValue(value.ToString());
            if (li != null)
            {
                li.Selected = true;
            }
        }

    }
}
