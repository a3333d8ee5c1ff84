/*
 * Edits a UmiAccountProperties account that depends on a separate DALSALOR account. On the first
 * request, four reference drop-downs are filled with the same sorted field list headed by a None
 * item. On every load the stored values are copied into the form. GetAccountProperties builds a
 * new object in which the tracking mode, EDI type and transaction mode are fixed values rather
 * than read from the form. Validate checks the format of the mailer code and the cost center, and
 * it looks up the DALSALOR account through ServiceHelper to confirm that the account exists and
 * allows UMI.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;
using System.Text.RegularExpressions;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class UmiAccountControl : AccountPropertiesUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists are filled only on the first request, before LoadAccountProperties tries
            // to select stored values in them.
            if (!Page.IsPostBack)
                InitReferenceLists();

            if (AccountProperties != null && AccountProperties.Item != null)
            {
                var ccv = AccountProperties.Item as UmiAccountProperties;
                LoadAccountProperties(ccv);
            }
        }

        /// <summary>
        /// Collects every failure instead of stopping at the first, except that a blank DALSALOR account
        /// returns at once and skips the cost center check.
        /// </summary>
        public override void Validate()
        {
            IsValid = true;
            // A blank code passes. Otherwise the text must match the pattern: M12 and M1234 pass,
            // while M1 and M12345 fail.
            if (MailerAlphaCodeTextBox.Text.Length > 0 && !Regex.IsMatch(MailerAlphaCodeTextBox.Text, "M[0-9]{2,4}$"))
            {
                MailerAlphaCodeTextBoxValid.IsValid = false;
                MailerAlphaCodeTextBoxValid.Text = "Must be blank or 'M' followed by 2-4 digits";
                IsValid = false;
            }

            if (String.IsNullOrEmpty(DalsalorReadyAccount.Text))
            {
                DalsalorReadyAccountValidator.IsValid = false;
                DalsalorReadyAccountValidator.Text = "DALSALOR Account is required for shipping DALSALOR Ready";
                IsValid = false;
                return;
            }

            // Look up DALSALOR account
            var accountFilters = new List<AccountFilterParameter>
            {
                new AccountFilterParameter
                {
                    // The lookup filters on the carrier account number typed into the form.
                    AccountFilterAttribute = AccountFilterAttribute.CarrierAccountNumber,
                    AccountFilterValue = DalsalorReadyAccount.Text
                }
            };

            // A null result and an empty result are both reported as not found.
            var queriedAccounts = ServiceHelper.GetAccounts(accountFilters);

            if (queriedAccounts == null || queriedAccounts.Count() == 0)
            {
                DalsalorReadyAccountValidator.IsValid = false;
                DalsalorReadyAccountValidator.Text = "DALSALOR account not found";
                IsValid = false;
            }
            else
            {
                // Make sure the selected DALSALOR account type permits UMI connection
                var firstOrDefault = queriedAccounts.FirstOrDefault();

                // The account must exist and carry DALSALOR properties before the UMI flag can be read
                // from it.
                if (firstOrDefault == null || firstOrDefault.AccountProperties == null ||
                    !(firstOrDefault.AccountProperties.Item is DalsalorAccountProperties))
                {
                    DalsalorReadyAccountValidator.IsValid = false;
                    DalsalorReadyAccountValidator.Text = "Failed to retrieve DALSALOR account properties";
                    IsValid = false;
                }
                else
                {
                    // Reads the "miEnable" flag from the DALSALOR account; UMI is refused when it is
                    // false.
                    var dalsalorProperties = DalsalorPropertiesBagReader.GetBool(firstOrDefault.AccountProperties.Item as DalsalorAccountProperties,
                        "miEnable");

                    if (!dalsalorProperties)
                    {
                        DalsalorReadyAccountValidator.IsValid = false;
                        DalsalorReadyAccountValidator.Text = "UMI is unavailable for DALSALOR account";
                        IsValid = false;
                    }
                }
            }

            // An empty or whitespace cost center is allowed; otherwise 1 to 30 word characters are
            // required. The message is shown on the DALSALOR account validator.
            if (String.IsNullOrWhiteSpace(DalsalorReadyCostCenterValue.Text) == false &&
                Regex.IsMatch(DalsalorReadyCostCenterValue.Text, "^[\\w]{1,30}$") == false)
            {
                // Cost-center errors use the DALSALOR validator, so this text replaces any
                // DALSALOR message set above. For example, Cost_01 passes because \w includes the
                // underscore, while Cost 01 fails because of the space.
                DalsalorReadyAccountValidator.IsValid = false;
                DalsalorReadyAccountValidator.Text = "Cost Center (Static) must be a alphanumeric value";
                IsValid = false;
            }
        }

        public override object GetAccountProperties()
        {
            // TrackingNumberMode, EdiType and TransactionMode are fixed here and never read from a
            // control. A drop-down set to None yields an empty string.
            UmiAccountProperties accountProperties = new UmiAccountProperties
            {
                MailerAlphaCode = MailerAlphaCodeTextBox.Text,
                TrackingNumberMode = UspsTrackingNumberMode.Usps,
                EdiType = TransmissionType.Http,
                LabelRef1Text = labelRefText1TextBox.Text,
                LabelRef1Field = labelRef1DropDownList.SelectedValue,
                LabelRef2Text = labelRefText2TextBox.Text,
                LabelRef2Field = labelRef2DropDownList.SelectedValue,
                LabelRef3Text = labelRefText3TextBox.Text,
                LabelRef3Field = labelRef3DropDownList.SelectedValue,
                TransactionMode = UmiTransactionMode.Standard,
                DalsalorReadyAccountNumber = DalsalorReadyAccount.Text,
                CostCenterRefField = DalsalorReadyCostCenter.SelectedValue,
                CostCenterValField = DalsalorReadyCostCenterValue.Text
            };
            return accountProperties;
        }

        private void LoadAccountProperties(UmiAccountProperties account)
        {
            // A null account, which is what the cast gives when the stored item is not
            // UmiAccountProperties, leaves the form unchanged.
            if (account != null)
            {
                MailerAlphaCodeTextBox.Text = account.MailerAlphaCode;
                labelRefText1TextBox.Text = account.LabelRef1Text;
                // Each reference is selected by its stored value, a table and column path such as
                // rstOrders.OrderNumber.
                FormHelper.SetListSelectionByValue(labelRef1DropDownList, account.LabelRef1Field);
                labelRefText2TextBox.Text = account.LabelRef2Text;
                FormHelper.SetListSelectionByValue(labelRef2DropDownList, account.LabelRef2Field);
                labelRefText3TextBox.Text = account.LabelRef3Text;
                FormHelper.SetListSelectionByValue(labelRef3DropDownList, account.LabelRef3Field);
                DalsalorReadyAccount.Text = account.DalsalorReadyAccountNumber;
                FormHelper.SetListSelectionByValue(DalsalorReadyCostCenter, account.CostCenterRefField);
                DalsalorReadyCostCenterValue.Text = account.CostCenterValField;
            }
        }

        protected void InitReferenceLists()
        {
            // All four lists get the same items in the same order, so a stored value means the
            // same field in each of them.
            foreach (var list in new[] { labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList, DalsalorReadyCostCenter })
            {
                list.Items.Clear();
                // The lists are cleared first, so refilling them adds no duplicate items.
                list.Items.AddRange(AvailableReferenceFields());
                // None is inserted after the sorted fields, so it stays first. Its empty value is
                // what an unset reference saves.
                list.Items.Insert(0, None);
            }
        }

        protected ListItem[] AvailableReferenceFields()
        {
            // The fields are sorted by display text, so FromReference comes before
            // InternalShipmentNumber, which comes before OrderNumber.
            return new List<ListItem>()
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
                new ListItem("ShipToZip", "rstShipments.ShipToZip"),
                new ListItem("PackageNumber", "rstPackages.PackageNumber"),
                new ListItem("ReferenceP1", "rstPackages.ReferenceP1"),
                new ListItem("ReferenceP2", "rstPackages.ReferenceP2")
            }.OrderBy(x => x.Text).ToArray();
        }

        protected ListItem None
        {
            // A new item is returned on each read, so each list gets its own ListItem instead of
            // sharing one.
            get { return new ListItem("None", string.Empty); }
        }
    }
}
