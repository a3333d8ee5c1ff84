/*
 * Edits Lso carrier account settings in a form. On the first request it fills the reference-field,
 * mode and label-type lists. On every request that has a saved item, it copies that item into the
 * controls. GetAccountProperties reads the controls back into a new LsoAccountProperties. Validate
 * checks the one account number that the chosen mode requires. The lists must exist before saved
 * values can be selected, which is why Page_Load runs the list setup first. On postback the lists
 * come back from view state, and the label-type list is disabled on every request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security.AntiXss;

using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;
using System.Web.UI.HtmlControls;
using Button = System.Web.UI.WebControls.Button;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    /// <summary>
    /// LSO account properties control.
    /// </summary>
    public class LsoAccountControl : AccountPropertiesUserControl
    {
        /// <summary>
        /// Mode choice. Its item values are LsoMode member names that GetAccountProperties and
        /// Validate parse back, while the shown texts can differ from them.
        /// </summary>
        protected DropDownList LsoMode;
        protected DropDownList LsoLabelType;
        protected TextBox customerNumberTextBox;
        /// <summary>
        /// Checks the customer number format; Validate consults it only in Legacy mode.
        /// </summary>
        protected RegularExpressionValidator RegularExpressionValidator5;
        protected DropDownList billingReference1DropDownList;
        protected DropDownList billingReference2DropDownList;
        protected DropDownList billingReference3DropDownList;
        protected DropDownList billingReference4DropDownList;
        protected TextBox ftpUrlTextBox;
        protected TextBox ftpUserNameTextBox;
        protected TextBox ftpPasswordTextBox;
        protected TextBox labelRefText1TextBox;
        protected DropDownList labelRef1DropDownList;
        protected TextBox labelRefText2TextBox;
        protected DropDownList labelRef2DropDownList;
        protected TextBox labelRefText3TextBox;
        protected DropDownList labelRef3DropDownList;
        protected TextBox billingAccountNumberTextBox;
        /// <summary>
        /// Checks the billing account number format; Validate consults it for every mode other than
        /// Legacy.
        /// </summary>
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected CheckBox isSimpleServiceEnabled;
        protected CheckBox EnablePublishRateRequest;
        protected CheckBox isVerified;
        /// <summary>
        /// Leads to the account verification page only when the saved mode is LsoWebService;
        /// LoadAccountProperties sets or clears it.
        /// </summary>
        protected HyperLink VerifyAccountLink;
        protected Label TransactionResult;
        protected CheckBox isMexicoServiceEnabled;
        protected CheckBox isPlusServiceEnabled;
        protected CheckBox isNoonServiceEnabled;

        /// <summary>
        /// Sets the modes available for the LSO link.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are built only on the first request, because clearing and refilling them on a
            // postback would drop the selections just posted.
            if (!this.Page.IsPostBack)
            {
                this.InitReferenceLists();
                this.InitializeMode();
                this.InitializeLabelType();
                this.TransactionResult.Visible = false;
            }

            // Runs after the list setup so that the saved reference and mode values have items to
            // be matched against.
            if (this.AccountProperties != null && this.AccountProperties.Item != null)
            {
                LsoAccountProperties lsoAccountProperties = this.AccountProperties.Item as LsoAccountProperties;
                this.LoadAccountProperties(lsoAccountProperties);
            }

            this.IntitializeVisibility();
        }

        /// <summary>
        /// Fills the mode list. The first item shows Internal but carries the value Legacy, so the
        /// enum name, not the shown text, reaches Enum.Parse. LsoWebService shows and stores the
        /// same name.
        /// </summary>
        public void InitializeMode()
        {
            this.LsoMode.Items.Clear();
            this.LsoMode.Items.Add(new ListItem("Internal", "Legacy"));
            this.LsoMode.Items.Add(new ListItem("LsoWebService", "LsoWebService"));
        }

        /// <summary>
        /// Offers a single label type whose value, Internal, is also the LsoLabelType name that
        /// GetAccountProperties parses.
        /// </summary>
        public void InitializeLabelType()
        {
            this.LsoLabelType.Items.Clear();
            this.LsoLabelType.Items.Add(new ListItem("Internal", "Internal"));
        }

        /// <summary>
        /// This part of the screen is not implemented - always disable.
        /// </summary>
        public void IntitializeVisibility()
        {
            this.LsoLabelType.Enabled = false;
        }

        /// <summary>
        /// Creates a LSO account properties instance from the form
        /// data, and returns the instance.
        /// </summary>
        /// <returns>
        /// LSO account properties.
        /// </returns>
        public override object GetAccountProperties()
        {
            // Builds a fresh object from the controls on each call, so nothing from the loaded
            // item carries over. DropDownList.Text returns the selected value, so both Enum.Parse
            // calls read member names such as Legacy; a value that is not a member name makes
            // Enum.Parse throw. Choosing the None item in a reference list saves an empty string.
            return new LsoAccountProperties
            { 
                CustomerNumber = this.customerNumberTextBox.Text,
                BillingReference1 = this.billingReference1DropDownList.SelectedValue,
                BillingReference2 = this.billingReference2DropDownList.SelectedValue,
                BillingReference3 = this.billingReference3DropDownList.SelectedValue,
                BillingReference4 = this.billingReference4DropDownList.SelectedValue,
                FtpServerName = this.ftpUrlTextBox.Text,
                FtpLogin = this.ftpUserNameTextBox.Text,
                FtpPassword = this.ftpPasswordTextBox.Text,
                LabelRef1Text = this.labelRefText1TextBox.Text,
                LabelRef1Field = this.labelRef1DropDownList.SelectedValue,
                LabelRef2Text = this.labelRefText2TextBox.Text,
                LabelRef2Field = this.labelRef2DropDownList.SelectedValue,
                LabelRef3Text = this.labelRefText3TextBox.Text,
                LabelRef3Field = this.labelRef3DropDownList.SelectedValue,
                MexicoServiceEnabled = this.isMexicoServiceEnabled.Checked,
                PlusServiceEnabled = this.isPlusServiceEnabled.Checked,
                NoonServiceEnabled = this.isNoonServiceEnabled.Checked,
                IsSimple = this.isSimpleServiceEnabled.Checked,
                BillingAccountNumber = this.billingAccountNumberTextBox.Text,
                IsVerified = this.isVerified.Checked,
                LsoMode = (LsoMode)Enum.Parse(typeof(LsoMode), this.LsoMode.Text),
                LsoLabelType = (LsoLabelType)Enum.Parse(typeof(LsoLabelType), this.LsoLabelType.Text),
                EnablePublishRateRequest = this.EnablePublishRateRequest.Checked
            };
        }

        private void LoadAccountProperties(
            LsoAccountProperties account)
        {
            // Only the web service mode gets a verification link. The site name comes from the
            // request's SiteName parameter, and both it and the account number are URL-encoded so
            // that characters such as & or spaces cannot break the query string.
            if (account.LsoMode == WeltaZo.Integration.DataObjects.Management.LsoMode.LsoWebService)
            {
                this.VerifyAccountLink.NavigateUrl =
                     string.Format("~/GoLive/LsoAccountVerification.aspx?SiteName={0}&AccountNumber={1}", 
                     AntiXssEncoder.UrlEncode(this.Request.Params["SiteName"].ToString()), 
                     AntiXssEncoder.UrlEncode(this.Account.AccountNumber));
            }
            else
            {
                // Every other mode leaves the link empty and disabled, so it cannot be followed.
                this.VerifyAccountLink.NavigateUrl = "";
                this.VerifyAccountLink.Enabled = false;
            }

            // Mode and label type are matched by item text against the enum name, while the
            // reference fields below are matched by item value.
            FormHelper.SetListSelectionByText(this.LsoMode, account.LsoMode.ToString());
            FormHelper.SetListSelectionByText(this.LsoLabelType, account.LsoLabelType.ToString());

            this.EnablePublishRateRequest.Checked = account.EnablePublishRateRequest;
            this.customerNumberTextBox.Text = account.CustomerNumber;
            
            FormHelper.SetListSelectionByValue(this.billingReference1DropDownList, account.BillingReference1);
            FormHelper.SetListSelectionByValue(this.billingReference2DropDownList, account.BillingReference2);
            FormHelper.SetListSelectionByValue(this.billingReference3DropDownList, account.BillingReference3);
            FormHelper.SetListSelectionByValue(this.billingReference4DropDownList, account.BillingReference4);

            this.ftpUrlTextBox.Text = account.FtpServerName;
            this.ftpUserNameTextBox.Text = account.FtpLogin;
            this.ftpPasswordTextBox.Text = account.FtpPassword;
            this.labelRefText1TextBox.Text = account.LabelRef1Text;
            
            FormHelper.SetListSelectionByValue(this.labelRef1DropDownList, account.LabelRef1Field);
            this.labelRefText2TextBox.Text = account.LabelRef2Text;
            
            FormHelper.SetListSelectionByValue(this.labelRef2DropDownList, account.LabelRef2Field);
            this.labelRefText3TextBox.Text = account.LabelRef3Text;
            
            FormHelper.SetListSelectionByValue(this.labelRef3DropDownList, account.LabelRef3Field);
            // The service flags are nullable. An unset flag shows as unchecked, and
            // GetAccountProperties then saves it as false rather than null.
            this.isMexicoServiceEnabled.Checked = account.MexicoServiceEnabled.GetValueOrDefault();
            this.isPlusServiceEnabled.Checked = account.PlusServiceEnabled.GetValueOrDefault();
            this.isNoonServiceEnabled.Checked = account.NoonServiceEnabled.GetValueOrDefault();
            this.isSimpleServiceEnabled.Checked = account.IsSimple.GetValueOrDefault();
            this.billingAccountNumberTextBox.Text = account.BillingAccountNumber;
            this.isVerified.Checked = account.IsVerified.GetValueOrDefault();
        }

        #region reference lists init

        /// <summary>
        /// Populates all appropriate reference lists with standard
        /// values.
        /// </summary>
        protected void InitReferenceLists()
        {
            // init the all reference lists with the standard entries
            var lists = new DropDownList[]
            {
                this.billingReference1DropDownList, 
                this.billingReference2DropDownList, 
                this.billingReference3DropDownList,
                this.billingReference4DropDownList,
                this.labelRef1DropDownList, 
                this.labelRef2DropDownList, 
                this.labelRef3DropDownList
            };

            // Each list gets its own items from a fresh AvailableReferenceFields call, plus a
            // fresh None item at index 0. None therefore comes first and is the default, and each
            // list ends up with 14 fields plus None, 15 items.
            foreach(var list in lists)
            {
                list.Items.Clear();

                list.Items.AddRange(this.AvailableReferenceFields());
                list.Items.Insert(0, this.None);
            }
        }

        /// <summary>
        /// Gets the standard reference fields that all drop downs should
        /// initially display.
        /// </summary>
        /// <returns>
        /// ListItem collection
        /// </returns>
        protected ListItem[] AvailableReferenceFields()
        {
            // The text is what the user sees. The value, a qualified field name, is what gets
            // saved and later matched by SetListSelectionByValue.
            var list = new List<ListItem>
            {
                new ListItem("OrderNumber", "rstOrders.OrderNumber"),
                new ListItem("FromReference", "rstShipments.FromReference"),
                new ListItem("InternalShipmentNumber", "rstShipments.InternalShipmentNumber"),
                new ListItem("ProductCode", "rstShipments.ProductCode"),
                new ListItem("ReferenceS1", "rstShipments.ReferenceS1"),
                new ListItem("ReferenceS2", "rstShipments.ReferenceS2"),
                new ListItem("ReferenceS3", "rstShipments.ReferenceS3"),
                new ListItem("ReferenceS4", "rstShipments.ReferenceS4"),
                new ListItem("ShipmentNumber", "rstShipments.ShipmentNumber"),
                new ListItem("ShipToCustomer", "rstShipments.ShipToCustomer"),
                new ListItem("ShipToReference", "rstShipments.ShipToReference"),
                new ListItem("PackageNumber", "rstPackages.PackageNumber"),
                new ListItem("ReferenceP1", "rstPackages.ReferenceP1"),
                new ListItem("ReferenceP2", "rstPackages.ReferenceP2"),
            };

            // Sorting by text gives alphabetical order whatever the order written above. For
            // example, FromReference comes first, ShipmentNumber precedes ShipToCustomer, and
            // ShipToReference comes last.
            return list.OrderBy(x => x.Text).ToArray();
        }

        /// <summary>
        /// Gets the "none" list item.
        /// </summary>
        protected ListItem None
        {
            get
            {
                // always return a new instance due to the DropDownList class
                // removing instances that are added to it
                return new ListItem("None", string.Empty);
            }
        }

        #endregion

        #region Validate

        /// <summary>
        /// Checks only the account number that the chosen mode needs: the customer number for
        /// Legacy, and the billing account number for every other mode. An empty box is marked
        /// invalid explicitly, because a RegularExpressionValidator accepts empty input and would
        /// pass a blank number. The control's IsValid then mirrors that one validator.
        /// </summary>
        public override void Validate()
        {
            // get the mode
            LsoMode mode = (LsoMode)Enum.Parse(typeof(LsoMode), this.LsoMode.Text);

            // display different validators based on mode

            if (mode == WeltaZo.Integration.DataObjects.Management.LsoMode.Legacy)
            {
                // hide/show based on text length in the control       
                if (string.IsNullOrEmpty(this.customerNumberTextBox.Text))
                {
                    this.RegularExpressionValidator5.IsValid = false;
                }
                else
                {
                    this.RegularExpressionValidator5.Validate();
                }

                this.IsValid = this.RegularExpressionValidator5.IsValid;
            }
            else
            {
                // hide/show based on text length in the control       
                if (string.IsNullOrEmpty(this.billingAccountNumberTextBox.Text))
                {
                    this.RegularExpressionValidator1.IsValid = false;
                }
                else
                {
                    this.RegularExpressionValidator1.Validate();
                }

                this.IsValid = this.RegularExpressionValidator1.IsValid;
            }
        }

        #endregion
    }
}
