/*
 * Provides the ASP.NET user control for editing the properties of a Dhl carrier account. On the
 * first load, Page_Load fills every drop-down, including a distribution-centre list read from the
 * database. On every request, it then copies the stored DhlAccountProperties into the controls, if
 * there are any, and calls SetVisibility. SetVisibility enables either the credential and
 * reference controls or the Ecs controls, depending on the selected account type. Validate checks
 * the credentials only for a Dhl account in Production mode. GetAccountProperties reads every
 * control back into a new DhlAccountProperties, whether or not the control is enabled.
 */
namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{

    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using WeltaZo.ManagementConsole.Components;
    using WeltaZo.Integration.DataObjects.Management;

    #endregion

    public class DhlAccountControl : AccountPropertiesUserControl
    {
        protected DropDownList AccountType;
        protected DropDownList TransactionModeList;
        protected TextBox shipperAccountTextBox;
        protected CustomValidator ShipperAccountValidator;
        protected TextBox userNameTextBox;
        protected CustomValidator UserNameValidator;
        protected TextBox passwordTextBox;
        protected CustomValidator PasswordValidator;
        protected DropDownList LabelModeList;
        protected TextBox LabelReferenceCode;
        protected DropDownList LabelReferenceFieldList;
        protected TextBox Reference1Code;
        protected DropDownList Reference1FieldList;
        protected TextBox Reference2Code;
        protected DropDownList Reference2FieldList;
        protected TextBox Reference3Code;
        protected DropDownList Reference3FieldList;
        protected TextBox txtEcsPickupNumber;
        protected DropDownList listEcsDistributionCenter;
        protected DropDownList listEcsBillingReference1;
        protected DropDownList listEcsBillingReference2;
        protected TextBox txtEcsOrderSource;
        protected TextBox txtEcsMerchantId;
        protected DropDownList listEcsCustomLabelText1;
        protected DropDownList listEcsCustomLabelText2;
        protected DropDownList listEcsPackageDescription;
        protected TextBox txtEcsPackageReference;
        protected DropDownList listEcsPackageId;
        protected DropDownList listEcsDefaultServiceEndorsement;

        /// <summary>
        /// The lists must be filled before LoadAccountProperties runs, because it selects items by
        /// value. On postback they are not refilled, so their items come from view state.
        /// SetVisibility runs last so that it reads the account type that loading has just
        /// selected.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                this.LoadReferenceFields(this.LabelReferenceFieldList);
                this.LoadReferenceFields(this.Reference1FieldList);
                this.LoadReferenceFields(this.Reference2FieldList);
                this.LoadReferenceFields(this.Reference3FieldList);
                this.LoadLabelModes(this.LabelModeList);

                // Both lists are bound to the enum member names, so each item's text is a name
                // that Enum.Parse in Validate, GetAccountProperties and SetVisibility can turn
                // back into the enum.
                this.TransactionModeList.DataSource = Enum.GetNames(typeof(DhlTransactionMode));
                this.TransactionModeList.DataBind();
                this.AccountType.DataSource = Enum.GetNames(typeof(DhlAccountType));
                this.AccountType.DataBind();

                // The billing-reference and custom-label lists reuse the same field catalogue as
                // the label and reference lists, so they store the same table.column strings.
                this.LoadReferenceFields(this.listEcsBillingReference1);
                this.LoadReferenceFields(this.listEcsBillingReference2);
                this.LoadReferenceFields(this.listEcsCustomLabelText1);
                this.LoadReferenceFields(this.listEcsCustomLabelText2);

                this.InitDistributionCenter();
                this.InitPackageDescription();
                this.InitPackageId();
                this.InitDefaultServiceEndorsement();
            }

            // This step runs on every request, not only the first, whenever an item is present;
            // the stored values are written into the controls each time.
            if (AccountProperties != null && AccountProperties.Item != null)
            {
                var dhlAccountProperties = AccountProperties.Item as DhlAccountProperties;
                this.LoadAccountProperties(dhlAccountProperties);
            }

            this.SetVisibility();
        }

        /// <summary>
        /// All three credentials are required only when the account type is Dhl and the transaction
        /// mode is Production. Every other combination stays valid. The checks are not chained, so
        /// each empty field marks its own validator and all of the errors can show together. Text
        /// made only of spaces counts as empty because it is trimmed first.
        /// </summary>
        public override void Validate()
        {
            this.IsValid = true;
            if ((DhlAccountType)Enum.Parse(typeof(DhlAccountType), this.AccountType.SelectedItem.Text) == DhlAccountType.Dhl)
            {
                if ((DhlTransactionMode)Enum.Parse(typeof(DhlTransactionMode), this.TransactionModeList.SelectedItem.Text) == DhlTransactionMode.Production)
                {
                    if (string.IsNullOrEmpty(this.shipperAccountTextBox.Text.Trim()))
                    {
                        this.ShipperAccountValidator.IsValid = false;
                        this.IsValid = false;
                    }
                    if (string.IsNullOrEmpty(this.userNameTextBox.Text.Trim()))
                    {
                        this.UserNameValidator.IsValid = false;
                        this.IsValid = false;
                    }
                    if (string.IsNullOrEmpty(this.passwordTextBox.Text.Trim()))
                    {
                        this.PasswordValidator.IsValid = false;
                        this.IsValid = false;
                    }
                }
            }
        }

        /// <summary>
        /// Every control is read whether it is enabled or not, so Ecs values are saved for a
        /// non-Ecs account and the other way round. Each list must have a selected item, because
        /// SelectedItem is dereferenced without a null check.
        /// </summary>
        public override object GetAccountProperties()
        {
            var dhlAccountProperties = new DhlAccountProperties
            {
                AccountType = (DhlAccountType) Enum.Parse(typeof (DhlAccountType), this.AccountType.SelectedItem.Text),
                ShipperAccountNumber = this.shipperAccountTextBox.Text,
                UserName = this.userNameTextBox.Text,
                Password = this.passwordTextBox.Text,
                AlwaysPdfLabels = string.Compare(this.LabelModeList.SelectedItem.Value, "PDF", true) == 0,
                TransactionMode =
                    (DhlTransactionMode) Enum.Parse(typeof (DhlTransactionMode), this.TransactionModeList.SelectedItem.Text),
                LabelReferenceCode = this.LabelReferenceCode.Text,
                LabelReferenceField = this.LabelReferenceFieldList.SelectedItem.Value,
                Reference1Code = this.Reference1Code.Text,
                Reference1Field = this.Reference1FieldList.SelectedItem.Value,
                Reference2Code = this.Reference2Code.Text,
                Reference2Field = this.Reference2FieldList.SelectedItem.Value,
                Reference3Code = this.Reference3Code.Text,
                Reference3Field = this.Reference3FieldList.SelectedItem.Value,
                EcsPickupNumber = this.txtEcsPickupNumber.Text,
                EcsDistributionCenter = this.listEcsDistributionCenter.SelectedItem.Value,
                EcsBillingReference1 = this.listEcsBillingReference1.SelectedItem.Value,
                EcsBillingReference2 = this.listEcsBillingReference2.SelectedItem.Value,
                EcsOrderSource = this.txtEcsOrderSource.Text,
                EcsMerchantId = this.txtEcsMerchantId.Text,
                EcsCustomLabelText1 = this.listEcsCustomLabelText1.SelectedItem.Value,
                EcsCustomLabelText2 = this.listEcsCustomLabelText2.SelectedItem.Value,
                EcsPackageDescription = this.listEcsPackageDescription.SelectedItem.Value,
                EcsPackageReference = this.txtEcsPackageReference.Text,
                EcsPackageId = this.listEcsPackageId.SelectedItem.Value,
                EcsDefaultServiceEndorsement = this.listEcsDefaultServiceEndorsement.SelectedItem.Value,
            };

            return dhlAccountProperties;
        }

        /// <summary>
        /// This is the reverse of GetAccountProperties: text boxes are assigned directly and lists
        /// are selected by their stored value.
        /// </summary>
        private void LoadAccountProperties(DhlAccountProperties account)
        {
            FormHelper.SetListSelectionByValue(this.AccountType, account.AccountType.ToString());
            this.shipperAccountTextBox.Text = account.ShipperAccountNumber;
            this.userNameTextBox.Text = account.UserName;
            this.passwordTextBox.Text = account.Password;
            // A null AlwaysPdfLabels becomes false through GetValueOrDefault, so an unset value
            // selects "ANY" (Workstation).
            FormHelper.SetListSelectionByValue(
                this.LabelModeList, account.AlwaysPdfLabels.GetValueOrDefault() ? "PDF" : "ANY");
            FormHelper.SetListSelectionByValue(this.TransactionModeList, account.TransactionMode.ToString());

            this.LabelReferenceCode.Text = account.LabelReferenceCode;
            FormHelper.SetListSelectionByValue(this.LabelReferenceFieldList, account.LabelReferenceField);

            this.Reference1Code.Text = account.Reference1Code;
            FormHelper.SetListSelectionByValue(this.Reference1FieldList, account.Reference1Field);

            this.Reference2Code.Text = account.Reference2Code;
            FormHelper.SetListSelectionByValue(this.Reference2FieldList, account.Reference2Field);

            this.Reference3Code.Text = account.Reference3Code;
            FormHelper.SetListSelectionByValue(this.Reference3FieldList, account.Reference3Field);

            this.txtEcsPickupNumber.Text = account.EcsPickupNumber;
            FormHelper.SetListSelectionByValue(this.listEcsDistributionCenter, account.EcsDistributionCenter);
            FormHelper.SetListSelectionByValue(this.listEcsBillingReference1, account.EcsBillingReference1);
            FormHelper.SetListSelectionByValue(this.listEcsBillingReference2, account.EcsBillingReference2);
            this.txtEcsOrderSource.Text = account.EcsOrderSource;
            this.txtEcsMerchantId.Text = account.EcsMerchantId;
            FormHelper.SetListSelectionByValue(this.listEcsCustomLabelText1, account.EcsCustomLabelText1);
            FormHelper.SetListSelectionByValue(this.listEcsCustomLabelText2, account.EcsCustomLabelText2);
            FormHelper.SetListSelectionByValue(this.listEcsPackageDescription, account.EcsPackageDescription);
            this.txtEcsPackageReference.Text = account.EcsPackageReference;
            FormHelper.SetListSelectionByValue(this.listEcsPackageId, account.EcsPackageId);
            FormHelper.SetListSelectionByValue(
                this.listEcsDefaultServiceEndorsement, account.EcsDefaultServiceEndorsement);
        }

        /// <summary>
        /// Each item shows a column name and stores the qualified "table.column" string, for
        /// example "rstOrders.OrderNumber". The list is cleared first, so calling this again does
        /// not duplicate items. A null list is ignored.
        /// </summary>
        private void LoadReferenceFields(DropDownList list)
        {
            if (list == null)
            {
                return;
            }

            list.Items.Clear();

            // The empty first item lets the user choose no field; its stored value is an empty
            // string.
            list.Items.Add(new ListItem(string.Empty, string.Empty));
            list.Items.Add(new ListItem("OrderNumber", "rstOrders.OrderNumber"));
            list.Items.Add(new ListItem("FromReference", "rstShipments.FromReference"));
            list.Items.Add(new ListItem("InternalShipmentNumber", "rstShipments.InternalShipmentNumber"));
            list.Items.Add(new ListItem("ProductCode", "rstShipments.ProductCode"));
            list.Items.Add(new ListItem("ReferenceS1", "rstShipments.ReferenceS1"));
            list.Items.Add(new ListItem("ReferenceS2", "rstShipments.ReferenceS2"));
            list.Items.Add(new ListItem("ReferenceS3", "rstShipments.ReferenceS3"));
            list.Items.Add(new ListItem("ReferenceS4", "rstShipments.ReferenceS4"));
            list.Items.Add(new ListItem("ShipmentNumber", "rstShipments.ShipmentNumber"));
            list.Items.Add(new ListItem("ShipToCustomer", "rstShipments.ShipToCustomer"));
            list.Items.Add(new ListItem("ShipToReference", "rstShipments.ShipToReference"));
            list.Items.Add(new ListItem("Packer", "rstPackages.Packer"));
            list.Items.Add(new ListItem("Picker", "rstPackages.Picker"));
            list.Items.Add(new ListItem("ReferenceP1", "rstPackages.ReferenceP1"));
            list.Items.Add(new ListItem("ReferenceP2", "rstPackages.ReferenceP2"));
            list.Items.Add(new ListItem("Shipper", "rstPackages.Shipper"));

        }

        private void InitDistributionCenter()
        {
            var items = this.GetDistributionCentres();
            this.listEcsDistributionCenter.Items.Clear();
            this.listEcsDistributionCenter.Items.AddRange(items);
        }

        /// <summary>
        /// The stored values are "1" to "5". GetAccountProperties saves the chosen value as
        /// EcsPackageDescription.
        /// </summary>
        private void InitPackageDescription()
        {
            this.listEcsPackageDescription.Items.Clear();
            this.listEcsPackageDescription.Items.Add(new ListItem("Order Number", "1"));
            this.listEcsPackageDescription.Items.Add(new ListItem("Order Number - Shipment Number", "2"));
            this.listEcsPackageDescription.Items.Add(new ListItem("Internal Shipment Number", "3"));
            this.listEcsPackageDescription.Items.Add(new ListItem("Product Code", "4"));
            this.listEcsPackageDescription.Items.Add(new ListItem("User assigned", "5"));
        }

        /// <summary>
        /// These codes differ from the package-description list: "User assigned" stores "0" here
        /// but "5" there, "Generated" stores "5", and there is no "4". A value loaded from one list
        /// cannot be assumed to mean the same thing in the other.
        /// </summary>
        private void InitPackageId()
        {
            this.listEcsPackageId.Items.Clear();
            this.listEcsPackageId.Items.Add(new ListItem("Order Number", "1"));
            this.listEcsPackageId.Items.Add(new ListItem("Order Number - Shipment Number", "2"));
            this.listEcsPackageId.Items.Add(new ListItem("Internal Shipment Number", "3"));
            this.listEcsPackageId.Items.Add(new ListItem("Generated", "5"));
            this.listEcsPackageId.Items.Add(new ListItem("User assigned", "0"));
        }
        
        /// <summary>
        /// The "None (Manual)" entry stores an empty string. Every other entry stores its own
        /// display text as the value.
        /// </summary>
        private void InitDefaultServiceEndorsement()
        {
            this.listEcsDefaultServiceEndorsement.Items.Clear();
            this.listEcsDefaultServiceEndorsement.Items.Add(new ListItem("None (Manual)", ""));
            this.listEcsDefaultServiceEndorsement.Items.Add(new ListItem("Address Service Requested", "Address Service Requested"));
            this.listEcsDefaultServiceEndorsement.Items.Add(new ListItem("Forwarding Service Requested", "Forwarding Service Requested"));
            this.listEcsDefaultServiceEndorsement.Items.Add(new ListItem("Change Service Requested", "Change Service Requested"));
            this.listEcsDefaultServiceEndorsement.Items.Add(new ListItem("Return Service Requested", "Return Service Requested"));
        }

        /// <summary>
        /// The two values "PDF" and "ANY" are the only ones that GetAccountProperties and
        /// LoadAccountProperties map to and from AlwaysPdfLabels.
        /// </summary>
        private void LoadLabelModes(DropDownList list)
        {
            if (list == null)
            {
                return;
            }

            list.Items.Clear();

            list.Items.Add(new ListItem("Always PDF", "PDF"));
            list.Items.Add(new ListItem("Workstation", "ANY"));
        }

        /// <summary>
        /// A change of account type re-applies the enabled state, so the fields that belong to the
        /// new type become editable.
        /// </summary>
        protected void AccountType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetVisibility();
        }

        /// <summary>
        /// The selected account type is turned into its underlying integer. No selection counts as
        /// 0.
        /// </summary>
        protected void SetVisibility()
        {
            var accountType = this.AccountType.SelectedItem == null
                                  ? 0
                                  : (int)Enum.Parse(typeof (DhlAccountType), this.AccountType.SelectedItem.Text);

            // An integer value of 1 disables the credential, label-mode and reference controls and
            // enables every Ecs control.
            if (accountType == 1)
            {
                this.shipperAccountTextBox.Enabled = false;
                this.userNameTextBox.Enabled = false;
                this.passwordTextBox.Enabled = false;
                this.LabelModeList.Enabled = false;
                this.LabelReferenceCode.Enabled = false;
                this.LabelReferenceFieldList.Enabled = false;
                this.Reference1Code.Enabled = false;
                this.Reference1FieldList.Enabled = false;
                this.Reference2Code.Enabled = false;
                this.Reference2FieldList.Enabled = false;
                this.Reference3Code.Enabled = false;
                this.Reference3FieldList.Enabled = false;
                this.txtEcsPickupNumber.Enabled = true;
                this.listEcsDistributionCenter.Enabled = true;
                this.listEcsBillingReference1.Enabled = true;
                this.listEcsBillingReference2.Enabled = true;
                this.txtEcsOrderSource.Enabled = true;
                this.txtEcsMerchantId.Enabled = true;
                this.listEcsCustomLabelText1.Enabled = true;
                this.listEcsCustomLabelText2.Enabled = true;
                this.listEcsPackageDescription.Enabled = true;
                this.txtEcsPackageReference.Enabled = true;
                this.listEcsPackageId.Enabled = true;
                this.listEcsDefaultServiceEndorsement.Enabled = true;
            }

            // A value of 0 does the reverse of the block above. Any other integer value matches
            // neither block, so the Enabled flags are left as they were.
            if (accountType == 0)
            {
                this.shipperAccountTextBox.Enabled = true;
                this.userNameTextBox.Enabled = true;
                this.passwordTextBox.Enabled = true;
                this.LabelModeList.Enabled = true;
                this.LabelReferenceCode.Enabled = true;
                this.LabelReferenceFieldList.Enabled = true;
                this.Reference1Code.Enabled = true;
                this.Reference1FieldList.Enabled = true;
                this.Reference2Code.Enabled = true;
                this.Reference2FieldList.Enabled = true;
                this.Reference3Code.Enabled = true;
                this.Reference3FieldList.Enabled = true;
                this.txtEcsPickupNumber.Enabled = false;
                this.listEcsDistributionCenter.Enabled = false;
                this.listEcsBillingReference1.Enabled = false;
                this.listEcsBillingReference2.Enabled = false;
                this.txtEcsOrderSource.Enabled = false;
                this.txtEcsMerchantId.Enabled = false;
                this.listEcsCustomLabelText1.Enabled = false;
                this.listEcsCustomLabelText2.Enabled = false;
                this.listEcsPackageDescription.Enabled = false;
                this.txtEcsPackageReference.Enabled = false;
                this.listEcsPackageId.Enabled = false;
                this.listEcsDefaultServiceEndorsement.Enabled = false;
            }
        }

        /// <summary>
        /// Each item shows "code - location", for example "SOLMEREN - Somewhere", and stores only the
        /// code. Rows come in code order.
        /// </summary>
        private ListItem[] GetDistributionCentres()
        {
            // A new connection is opened and disposed on each call. The only caller is
            // InitDistributionCenter, which Page_Load runs on the first load only.
            using (var conn = new OleDbConnection(Integration.Resources.DataSources.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand("SELECT FacilityCode,[Location] FROM rstRouteDhlecDistributionCenter order by FacilityCode", conn))
                using (var dr = cmd.ExecuteReader())
                {
                    // If the table has no rows, this stays empty, and the distribution-centre list
                    // ends up with no items to select.
                    var targets = new List<ListItem>();
                    // A null column becomes an empty string through ToString on DBNull, so a
                    // missing location shows as "SOLMEREN - ".
                    while (dr.Read())
                    {
                        targets.Add(new ListItem(dr["FacilityCode"].ToString() + " - " + dr["Location"].ToString(), dr["FacilityCode"].ToString()));
                    }

                    return targets.ToArray();
                }
            }
        }
    }
}
