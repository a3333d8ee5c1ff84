/*
 * Edits the settings of one carrier account and converts them back into an SddAccountProperties
 * object. Page_Load acts only when a stored account is attached. It rebuilds six reference lists,
 * copies the stored values into the controls, then enables or disables the transmission fieldset
 * from the EDI type selection. Two handlers toggle the fieldsets at runtime through
 * SetFieldSetControls, which switches text boxes, drop-down lists and validators found directly
 * inside a fieldset. GetAccountProperties reads every control, enabled or not, into a new object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public class SpeeDeeAccountControl : AccountPropertiesUserControl
    {
        /// <summary>
        /// Container whose direct child controls SetFieldSetControls turns on or off according to
        /// the induction-address checkbox or the stored flag.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl InductionAddressFieldset;
        protected CheckBox EnableInductionAddressCheckBox;
        protected TextBox CompanyNameTextBox;
        protected RequiredFieldValidator CompanyNameTextBoxValidator;
        protected TextBox ContactNameTextBox;
        protected TextBox Address1TextBox;
        protected RequiredFieldValidator Address1TextBoxValidator;
        protected TextBox Address2TextBox;
        protected TextBox Address3TextBox;
        protected TextBox PhoneTextBox;
        protected TextBox CityTextBox;
        protected RequiredFieldValidator CityTextBoxValidator;
        protected TextBox ZipTextBox;
        protected RequiredFieldValidator ZipTextBoxValidator;
        protected RegularExpressionValidator ZipTextBoxRegularExpressionValidator;
        protected TextBox StateTextBox;
        protected RequiredFieldValidator StateTextBoxValidator;
        protected TextBox CountryTextBox;
        protected RequiredFieldValidator CountryTextBoxValidator;
        protected CheckBox AllowEZRCheckBox;
        protected DropDownList labelRef1DropDownList;
        protected TextBox labelRefText1TextBox;
        protected DropDownList labelRef2DropDownList;
        protected TextBox labelRefText2TextBox;
        /// <summary>
        /// Container toggled by SetTransmitionFileds according to the EDI type selection.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl TransmissionFieldset;
        protected DropDownList ediTypeDropDown;
        protected TextBox ftpUrlTextBox;
        protected RequiredFieldValidator UrlValidator;
        protected TextBox ftpUserNameTextBox;
        protected RequiredFieldValidator UserNameValidator;
        protected TextBox ftpPasswordTextBox;
        protected RequiredFieldValidator PasswordValidator;
        protected DropDownList SddEdiReferenceField1;
        protected DropDownList SddEdiReferenceField2;
        protected DropDownList SddEdiReferenceField3;
        protected DropDownList SddEdiReferenceField4;

        /// <summary>
        /// There is no postback check, so on every request the lists are rebuilt, which clears any
        /// selection, and the stored values are selected again; with no attached account, nothing
        /// here fills the lists.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (null != AccountProperties && null != AccountProperties.Item)
            {
                InitReferenceLists();
                var account = AccountProperties.Item as SddAccountProperties;
                LoadAccountProperties(account);
                SetTransmitionFileds();
            }
        }

        /// <summary>
        /// Label reference fields fall back to an empty string through ??. A drop-down's Text
        /// returns its selected value, so the EDI fields store table-qualified column names, or an
        /// empty string for None. Any EDI type other than FTP is saved as None.
        /// </summary>
        public override object GetAccountProperties()
        {
            var accountProperties = new SddAccountProperties
            {
                LabelRef1Field = labelRef1DropDownList.SelectedValue ?? string.Empty,
                LabelRef1Text = labelRefText1TextBox.Text,
                LabelRef2Field = labelRef2DropDownList.SelectedValue ?? string.Empty,
                LabelRef2Text = labelRefText2TextBox.Text,
                FtpServer = ftpUrlTextBox.Text,
                FtpUserName = ftpUserNameTextBox.Text,
                FtpPassword = ftpPasswordTextBox.Text,
                TransmissionType = GetEdiTransmissionType(ediTypeDropDown.Text),
                EdiRef1Field = SddEdiReferenceField1.Text,
                EdiRef2Field = SddEdiReferenceField2.Text,
                EdiRef3Field = SddEdiReferenceField3.Text,
                EdiRef4Field = SddEdiReferenceField4.Text,
                IsInductionAddress = EnableInductionAddressCheckBox.Checked,
                InductionCompanyName = CompanyNameTextBox.Text,
                InductionAddress1 = Address1TextBox.Text,
                InductionAddress2 = Address2TextBox.Text,
                InductionAddress3 = Address3TextBox.Text,
                InductionContactName = ContactNameTextBox.Text,
                InductionCity = CityTextBox.Text,
                InductionState = StateTextBox.Text,
                InductionZip = ZipTextBox.Text,
                InductionPhone = PhoneTextBox.Text,
                InductionCountry = CountryTextBox.Text,
                AllowEZR = AllowEZRCheckBox.Checked
            };
            return accountProperties;
        }

        /// <summary>
        /// A stored reference value is selected only when the list contains it; otherwise the list
        /// keeps its current selection, which right after InitReferenceLists is None at index 0.
        /// </summary>
        private void LoadAccountProperties(SddAccountProperties account)
        {
            if (labelRef1DropDownList.Items.FindByValue(account.LabelRef1Field) != null)
            {
                labelRef1DropDownList.ClearSelection();
                labelRef1DropDownList.SelectedValue = account.LabelRef1Field;
            }
            labelRefText1TextBox.Text = account.LabelRef1Text;

            if (labelRef2DropDownList.Items.FindByValue(account.LabelRef2Field) != null)
            {
                labelRef2DropDownList.ClearSelection();
                labelRef2DropDownList.SelectedValue = account.LabelRef2Field;
            }
            labelRefText2TextBox.Text = account.LabelRef2Text;

            ftpUrlTextBox.Text = account.FtpServer;
            ftpUserNameTextBox.Text = account.FtpUserName;
            ftpPasswordTextBox.Text = account.FtpPassword;

            // The four EDI lists follow the same found-or-keep rule, without clearing the
            // selection first.
            if (SddEdiReferenceField1.Items.FindByValue(account.EdiRef1Field) != null)
            {
                SddEdiReferenceField1.SelectedValue = account.EdiRef1Field;
            }

            if (SddEdiReferenceField2.Items.FindByValue(account.EdiRef2Field) != null)
            {
                SddEdiReferenceField2.SelectedValue = account.EdiRef2Field;
            }

            if (SddEdiReferenceField3.Items.FindByValue(account.EdiRef3Field) != null)
            {
                SddEdiReferenceField3.SelectedValue = account.EdiRef3Field;
            }

            if (SddEdiReferenceField4.Items.FindByValue(account.EdiRef4Field) != null)
            {
                SddEdiReferenceField4.SelectedValue = account.EdiRef4Field;
            }

            // The stored enum goes through ToString and GetEdiTransmissionType and back to text,
            // so FTP round-trips to "FTP" and any other member becomes "None"; setting Text
            // selects the item with that value.
            ediTypeDropDown.Text = GetEdiTransmissionType(account.TransmissionType.ToString()).ToString();

            // Unset nullable flags count as false, both for this checkbox and for enabling the
            // induction fieldset below.
            EnableInductionAddressCheckBox.Checked = account.IsInductionAddress.GetValueOrDefault();
            CompanyNameTextBox.Text = account.InductionCompanyName;
            Address1TextBox.Text = account.InductionAddress1;
            Address2TextBox.Text = account.InductionAddress2;
            Address3TextBox.Text = account.InductionAddress3;
            ContactNameTextBox.Text = account.InductionContactName;
            CityTextBox.Text = account.InductionCity;
            StateTextBox.Text = account.InductionState;
            ZipTextBox.Text = account.InductionZip;
            PhoneTextBox.Text = account.InductionPhone;

            // Induction fields start enabled only when the stored flag is true;
            // EnableInductionAddressCheckBox_CheckedChanged changes this afterwards.
            SetFieldSetControls(InductionAddressFieldset, account.IsInductionAddress.GetValueOrDefault());

            AllowEZRCheckBox.Checked = account.AllowEZR.GetValueOrDefault();
        }

        /// <summary>
        /// Maps text to a transmission type ignoring case. Null or empty gives None, "ftp" or "FTP"
        /// gives FTP, and every other string, including "None", also gives None.
        /// </summary>
        private TransmissionType GetEdiTransmissionType(string type)
        {
            if (string.IsNullOrEmpty(type)) return TransmissionType.None;
            switch (type.ToUpper())
            {
                case "FTP":
                    return TransmissionType.FTP;
                case "NONE":
                    return TransmissionType.None;
                default:
                    return TransmissionType.None;
            }
        }

        /// <summary>
        /// Re-evaluates the transmission fieldset whenever the EDI type selection changes.
        /// </summary>
        protected void ediTypeDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetTransmitionFileds();
        }

        /// <summary>
        /// Compares the selected item's display text, not its value, with "None", and any other
        /// choice enables the fieldset. Choosing None disables it and, when an account is attached,
        /// reloads all stored values into the controls, including the EDI type selection itself.
        /// </summary>
        private void SetTransmitionFileds()
        {
            if (ediTypeDropDown.SelectedItem.Text != "None")
            {
                SetFieldSetControls(TransmissionFieldset, true);
            }
            else
            {
                SetFieldSetControls(TransmissionFieldset, false);

                if (null != AccountProperties && null != AccountProperties.Item)
                {
                    var account = AccountProperties.Item as SddAccountProperties;
                    LoadAccountProperties(account);
                }
            }

            // Set after either branch so the selector stays usable even if disabling the fieldset
            // switched it off.
            ediTypeDropDown.Enabled = true;
        }

        /// <summary>
        /// Enables or disables the induction fields and their validators to match the checkbox.
        /// </summary>
        protected void EnableInductionAddressCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetFieldSetControls(InductionAddressFieldset, EnableInductionAddressCheckBox.Checked);
        }

        /// <summary>
        /// Walks only the fieldset's direct children, not nested containers, and sets Enabled on
        /// text boxes, drop-down lists and both validator types. Disabled validators are skipped
        /// during page validation, so a required or pattern check inside a disabled fieldset does
        /// not block submission. Other child controls, such as checkboxes, are left as they are.
        /// </summary>
        private void SetFieldSetControls(System.Web.UI.HtmlControls.HtmlGenericControl fieldSet, bool enable)
        {
            foreach (var setting in fieldSet.Controls)
            {
                var name = setting as TextBox;
                if (name != null)
                {
                    name.Enabled = enable;
                }

                var validator = setting as RequiredFieldValidator;
                if (validator != null)
                {
                    validator.Enabled = enable;
                }
                var regexValidator = setting as RegularExpressionValidator;
                if (regexValidator != null)
                {
                    regexValidator.Enabled = enable;
                }

                var list = setting as DropDownList;
                if (list != null)
                {
                    list.Enabled = enable;
                }
            }
        }

        /// <summary>
        /// Each of the six lists gets new items and a new None entry, so no ListItem instance, and
        /// thus no Selected flag, is shared between lists; None goes in at index 0 after sorting.
        /// </summary>
        protected void InitReferenceLists()
        {
            var lists = new[]
            {
                labelRef1DropDownList,
                labelRef2DropDownList,
                SddEdiReferenceField1,
                SddEdiReferenceField2,
                SddEdiReferenceField3,
                SddEdiReferenceField4
            };

            foreach (DropDownList list in lists)
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableReferenceFields());
                list.Items.Insert(0, None);
            }
        }

        /// <summary>
        /// Returns 17 new items sorted by display text, each mapping a display name to a
        /// table-qualified column. Unlike the OnTrac control's list, it also offers the Packer,
        /// Picker and Shipper package columns; for example, "Packer" sorts between "OrderNumber"
        /// and "PackageNumber".
        /// </summary>
        protected ListItem[] AvailableReferenceFields()
        {
            return new List<ListItem>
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
                new ListItem("Packer", "rstPackages.Packer"), 
                new ListItem("Picker", "rstPackages.Picker"), 
                new ListItem("ReferenceP1", "rstPackages.ReferenceP1"),
                new ListItem("ReferenceP2", "rstPackages.ReferenceP2"),
                new ListItem("Shipper", "rstPackages.Shipper"),
            }.OrderBy(x => x.Text).ToArray();
        }

        /// <summary>
        /// A fresh instance on every read; its empty value is what a list saves when no field is
        /// chosen.
        /// </summary>
        protected ListItem None
        {
            get { return new ListItem("None", string.Empty); }
        }
    }
}
