/*
 * Edits the settings of one carrier account in a web form and turns them back into a
 * CalAccountProperties object. On the first request Page_Load fills every drop-down list. On every
 * request it then copies the attached stored account, if there is one, into the controls and calls
 * SetVisibility. The account-mode list picks between two groups of controls. Legacy mode enables
 * the sequence, tracking-number, label, FTP and label-reference fields, and any other mode enables
 * the account-type, OWS credential and customer-reference fields. GetAccountProperties reads all
 * controls whatever their enabled state, so values in the disabled group are saved as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public class OntracAccountControl : AccountPropertiesUserControl
    {
        /// <summary>
        /// Holds the two mode choices added by LoadServiceAccountTypeList; its selection drives
        /// SelectAccountMode and, through it, both SetVisibility and the saved AccountMode.
        /// </summary>
        protected DropDownList AccountModeList;
        protected DropDownList AccountTypeList;
        protected TextBox owsAccountNumberTextBox;
        protected TextBox owsPasswordTextBox;
        protected DropDownList owsCustomerReference1List;
        protected DropDownList owsCustomerReference2List;
        protected DropDownList owsCustomerReference3List;
        protected TextBox sequenceNumberTextBox;
        protected TextBox trackingNumberBeginTextBox;
        protected TextBox trackingNumberCurrentTextBox;
        protected TextBox trackingNumberEndTextBox;
        protected DropDownList referenceFieldDropDownList;
        protected DropDownList labelTypeDropDownList;
        protected TextBox ftpUrlTextBox;
        protected TextBox ftpUserNameTextBox;
        protected TextBox ftpPasswordTextBox;
        protected DropDownList ftpUploadPrefixDropDownList;
        protected TextBox labelRefText1TextBox;
        protected DropDownList labelRef1DropDownList;
        protected TextBox labelRefText2TextBox;
        protected DropDownList labelRef2DropDownList;
        protected TextBox labelRefText3TextBox;
        protected DropDownList labelRef3DropDownList;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are filled only on the first request; each list must hold its items before
            // LoadAccountProperties below selects among them.
            if (!Page.IsPostBack)
            {
                // Binding enum values makes each item's text and value the enum member name, which
                // GetAccountProperties parses back and LoadAccountProperties matches with
                // LabelType.ToString().
                labelTypeDropDownList.DataSource = Enum.GetValues(typeof(CalLabelType));
                labelTypeDropDownList.DataBind();
                LoadServiceAccountTypeList();
                InitServiceReferenceLists();
                // Same name-based binding as the label list; GetAccountProperties parses
                // AccountType from SelectedValue, so the item values must stay member names.
                AccountTypeList.DataSource = Enum.GetValues(typeof(AccountType));
                AccountTypeList.DataBind();
                InitReferenceLists();
                InitFtpUploadPrefixDropDownList();
            }

            // This block runs on postbacks too, so the stored values are written over the controls
            // on each request.
            if (null != AccountProperties && null != AccountProperties.Item)
            {
                var account = AccountProperties.Item as CalAccountProperties;
                LoadAccountProperties(account);
            }

            // Called last because it reads AccountModeList, whose selection LoadAccountProperties
            // may just have changed.
            SetVisibility();
        }

        /// <summary>
        /// Builds a new object from the current control contents without validating them;
        /// Enum.Parse ignores case but throws an ArgumentException when the label-type text or
        /// account-type value is empty or not a member name.
        /// </summary>
        public override object GetAccountProperties()
        {
            var accountProperties = new CalAccountProperties
            {
                SequenceNumber = sequenceNumberTextBox.Text,
                TrackingNumberBegin = trackingNumberBeginTextBox.Text,
                TrackingNumberCurrent = trackingNumberCurrentTextBox.Text,
                TrackingNumberEnd = trackingNumberEndTextBox.Text,
                LabelType = (CalLabelType) Enum.Parse(typeof(CalLabelType), labelTypeDropDownList.SelectedItem.Text, true),
                ReferenceField = referenceFieldDropDownList.SelectedValue,
                FtpServerName = ftpUrlTextBox.Text,
                FtpLogin = ftpUserNameTextBox.Text,
                FtpPassword = ftpPasswordTextBox.Text,
                FtpUploadPrefix = ftpUploadPrefixDropDownList.SelectedValue,
                LabelRef1Text = labelRefText1TextBox.Text,
                LabelRef1Field = labelRef1DropDownList.SelectedValue,
                LabelRef2Text = labelRefText2TextBox.Text,
                LabelRef2Field = labelRef2DropDownList.SelectedValue,
                LabelRef3Text = labelRefText3TextBox.Text,
                LabelRef3Field = labelRef3DropDownList.SelectedValue,
                AccountMode = SelectAccountMode(),
                AccountType = (AccountType) Enum.Parse(typeof(AccountType), AccountTypeList.SelectedValue, true),
                OwsAccountNumber = owsAccountNumberTextBox.Text,
                OwsAccountPassword = owsPasswordTextBox.Text,
                CustomerReference1 = owsCustomerReference1List.SelectedValue,
                CustomerReference2 = owsCustomerReference2List.SelectedValue,
                CustomerReference3 = owsCustomerReference3List.SelectedValue
            };
            return accountProperties;
        }

        /// <summary>
        /// Compares the list value ignoring case, so "Legacy" or "legacy" gives Legacy, while
        /// "OnTracWest", an empty value or any other text falls through to OnTracWest.
        /// </summary>
        private CalAccountMode SelectAccountMode()
        {
            if (string.Compare(AccountModeList.SelectedValue, "Legacy", true) == 0)
                return CalAccountMode.Legacy;

            return CalAccountMode.OnTracWest;
        }

        /// <summary>
        /// Copies a stored account into the controls: text boxes take the raw strings, and lists
        /// are selected through FormHelper. Each enum is converted with ToString so it matches the
        /// member-name values bound or added in Page_Load; for example, CalAccountMode.Legacy
        /// becomes "Legacy".
        /// </summary>
        private void LoadAccountProperties(CalAccountProperties account)
        {
            sequenceNumberTextBox.Text = account.SequenceNumber;
            trackingNumberBeginTextBox.Text = account.TrackingNumberBegin;
            trackingNumberCurrentTextBox.Text = account.TrackingNumberCurrent;
            trackingNumberEndTextBox.Text = account.TrackingNumberEnd;
            FormHelper.SetListSelectionByValue(labelTypeDropDownList, account.LabelType.ToString());
            // The reference field alone goes through the value-or-text helper, unlike the
            // label-reference lists below.
            FormHelper.SetListSelectionByValueOrText(referenceFieldDropDownList, account.ReferenceField);
            ftpUrlTextBox.Text = account.FtpServerName;
            ftpUserNameTextBox.Text = account.FtpLogin;
            ftpPasswordTextBox.Text = account.FtpPassword;

            // A null or empty stored prefix falls back to "ONTR", the value of the Production item
            // added by InitFtpUploadPrefixDropDownList.
            FormHelper.SetListSelectionByValue(ftpUploadPrefixDropDownList, !string.IsNullOrEmpty(account.FtpUploadPrefix) ? account.FtpUploadPrefix : "ONTR");
            FormHelper.SetListSelectionByValue(labelRef1DropDownList, account.LabelRef1Field);
            FormHelper.SetListSelectionByValue(labelRef2DropDownList, account.LabelRef2Field);
            FormHelper.SetListSelectionByValue(labelRef3DropDownList, account.LabelRef3Field);
            FormHelper.SetListSelectionByValue(AccountModeList, account.AccountMode.ToString());
            FormHelper.SetListSelectionByValue(AccountTypeList, account.AccountType.ToString());
            owsAccountNumberTextBox.Text = account.OwsAccountNumber;
            owsPasswordTextBox.Text = account.OwsAccountPassword;
            FormHelper.SetListSelectionByValue(owsCustomerReference1List, account.CustomerReference1);
            FormHelper.SetListSelectionByValue(owsCustomerReference2List, account.CustomerReference2);
            FormHelper.SetListSelectionByValue(owsCustomerReference3List, account.CustomerReference3);
        }

        /// <summary>
        /// Rebuilds the mode list with two items whose values, "OnTracWest" and "Legacy", are the
        /// strings SelectAccountMode tests and CalAccountMode.ToString produces for those two
        /// members.
        /// </summary>
        protected void LoadServiceAccountTypeList()
        {
            AccountModeList.Items.Clear();
            AccountModeList.Items.Add(new ListItem("OnTrac WS - West", "OnTracWest"));
            AccountModeList.Items.Add(new ListItem("Legacy", "Legacy"));
        }

        /// <summary>
        /// Each list gets freshly created items from AvailableReferenceFields and None, so no
        /// ListItem instance is shared between lists; shared instances would share their Selected
        /// flag, and a choice in one list would appear in another.
        /// </summary>
        protected void InitServiceReferenceLists()
        {
            var lists = new[]
            {
                owsCustomerReference1List,
                owsCustomerReference2List,
                owsCustomerReference3List
            };

            foreach (DropDownList list in lists)
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableReferenceFields());
                // None is inserted after the sorted fields so it stays first; its empty value is
                // what gets saved when no field is picked.
                list.Items.Insert(0, None);
            }
        }

        /// <summary>
        /// Same rebuild as InitServiceReferenceLists, applied to the legacy reference list and the
        /// three label-reference lists.
        /// </summary>
        protected void InitReferenceLists()
        {
            var lists = new[]
            {
                referenceFieldDropDownList,
                labelRef1DropDownList,
                labelRef2DropDownList,
                labelRef3DropDownList
            };

            foreach (DropDownList list in lists)
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableReferenceFields());
                list.Items.Insert(0, None);
            }
        }

        /// <summary>
        /// Returns 14 new items, each pairing a display name with a table-qualified column value,
        /// sorted by display text. For example, "PackageNumber" moves from near the end to between
        /// "OrderNumber" and "ProductCode", and "ReferenceP1" comes before "ReferenceS1".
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
                new ListItem("ReferenceP1", "rstPackages.ReferenceP1"),
                new ListItem("ReferenceP2", "rstPackages.ReferenceP2")
            }.OrderBy(x => x.Text).ToArray();
        }

        /// <summary>
        /// Returns a new item on every read, so each list gets its own instance, for the same
        /// reason the field items are created fresh.
        /// </summary>
        protected ListItem None
        {
            get { return new ListItem("None", string.Empty); }
        }

        /// <summary>
        /// Display names differ from stored values: Production saves "ONTR" and Test saves "TEST",
        /// and LoadAccountProperties uses "ONTR" as its default.
        /// </summary>
        protected void InitFtpUploadPrefixDropDownList()
        {
            ftpUploadPrefixDropDownList.Items.Clear();
            ftpUploadPrefixDropDownList.Items.Add(new ListItem
            {
                Text = "Production",
                Value = "ONTR"
            });
            ftpUploadPrefixDropDownList.Items.Add(new ListItem
            {
                Text = "Test",
                Value = "TEST"
            });
        }

        /// <summary>
        /// Re-applies the enabled state after the user picks another mode.
        /// </summary>
        protected void AccountModeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetVisibility();
        }

        /// <summary>
        /// One boolean splits the controls into two groups: every legacy control gets isLegacyMode
        /// and every OWS control gets its negation, so exactly one group is editable at a time.
        /// AccountModeList itself is left enabled.
        /// </summary>
        protected void SetVisibility()
        {
            var isLegacyMode = SelectAccountMode() == CalAccountMode.Legacy;

            sequenceNumberTextBox.Enabled = isLegacyMode;
            trackingNumberBeginTextBox.Enabled = isLegacyMode;
            trackingNumberCurrentTextBox.Enabled = isLegacyMode;
            trackingNumberEndTextBox.Enabled = isLegacyMode;
            labelTypeDropDownList.Enabled = isLegacyMode;
            referenceFieldDropDownList.Enabled = isLegacyMode;
            ftpUrlTextBox.Enabled = isLegacyMode;
            ftpUserNameTextBox.Enabled = isLegacyMode;
            ftpPasswordTextBox.Enabled = isLegacyMode;
            ftpUploadPrefixDropDownList.Enabled = isLegacyMode;
            labelRefText1TextBox.Enabled = isLegacyMode;
            labelRef1DropDownList.Enabled = isLegacyMode;
            labelRefText2TextBox.Enabled = isLegacyMode;
            labelRef2DropDownList.Enabled = isLegacyMode;
            labelRefText3TextBox.Enabled = isLegacyMode;
            labelRef3DropDownList.Enabled = isLegacyMode;
            AccountTypeList.Enabled = !isLegacyMode;
            owsAccountNumberTextBox.Enabled = !isLegacyMode;
            owsPasswordTextBox.Enabled = !isLegacyMode;
            owsCustomerReference1List.Enabled = !isLegacyMode;
            owsCustomerReference2List.Enabled = !isLegacyMode;
            owsCustomerReference3List.Enabled = !isLegacyMode;
        }
    }
}
