/*
 * Backs the admin form for one DALSALOR carrier account, moving values between a stored
 * DalsalorAccountProperties object and the page's text boxes and drop-down lists. On load,
 * Page_Load fills every drop-down with its fixed choices, then LoadAccountProperties selects the
 * stored values, reads remaining sequence counts and mailbox settings from the DALSALOR database
 * tables, and validates the shipper number. On save, GetAccountProperties fetches the account
 * again by the AccountNumber and SiteName request parameters and copies the form values over it,
 * so stored properties the form does not show are kept. The list-filling helpers must run before
 * loading, because a stored value is selected only if its item is already in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.Integration.Resources;
using System.Data.OleDb;
using WeltaZo.Integration.DataObjects.Management;
using AntiXss = System.Web.Security.AntiXss;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    /// <summary>
    /// Admin section for a DALSALOR account. It loads the stored properties into the form, shows the
    /// remaining label sequence numbers and the stored mailbox settings, and builds the properties
    /// to save from the form.
    /// </summary>
    public class DalsalorAccountControl : AccountPropertiesUserControl
    {
        /// <summary>
        /// Shows the fixed account type text set on load.
        /// </summary>
        protected Label accountTypeLabel;
        protected TextBox shipperNumber;
        protected CustomValidator shipperNumbervalidator;
        protected TextBox currentBookNumberTextBox;
        protected TextBox currentPageNumberTextBox;
        protected HyperLink GoLiveCommission;
        protected DropDownList QuantumViewSubjectCode;
        protected DropDownList refType1DropDown;
        protected DropDownList refField1DropDown;
        protected DropDownList refType2DropDown;
        protected DropDownList refField2DropDown;
        protected DropDownList refType3DropDown;
        protected DropDownList refField3DropDown;
        protected DropDownList refType4DropDown;
        protected DropDownList refField4DropDown;
        protected DropDownList refType5DropDown;
        protected DropDownList refField5DropDown;
        protected DropDownList refType6DropDown;
        protected DropDownList refField6DropDown;
        protected DropDownList refType7DropDown;
        protected DropDownList refField7DropDown;
        protected TextBox labelRefText1TextBox;
        protected DropDownList labelRef1DropDownList;
        protected TextBox labelRefText2TextBox;
        protected DropDownList labelRef2DropDownList;
        protected TextBox labelRefText3TextBox;
        protected DropDownList labelRef3DropDownList;
        protected DropDownList CwtConsolidationModeDropDown;
        protected DropDownList CwtConsolidationTypeDropDown;
        /// <summary>
        /// Show the remaining SurePost and UMI sequence numbers as grouped whole numbers, or
        /// nothing when no end value is stored.
        /// </summary>
        protected Label lblSurePostSequenceRemaining;
        protected Label lblUmiSequenceRemaining;
        /// <summary>
        /// Repeaters bound to DalsalorSetting lists: one for system-wide mailbox rows, one for rows
        /// of the current shipper number.
        /// </summary>
        protected Repeater DalsalorSystemSettings;
        protected Repeater DalsalorShipperSettings;

        protected HyperLink DalsalorAccountSupportLink;
        protected Button checkMessagesButton;

        /// <summary>
        /// One mailbox setting row for the repeaters; ModifiedDate holds display text rather than a
        /// date.
        /// </summary>
        private class DalsalorSetting
        {
            public string Name { get; set; }
            public string Value { get; set; }
            
            private string modifiedDate;
            public string ModifiedDate 
            {
                get 
                {
                    return modifiedDate;
                }
                // The setter turns the raw MODIFIED column text into a sentence; the readers pass
                // DBNull as an empty string, which takes the first branch.
                set
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        modifiedDate = "Modified before PELRETO v5.5.5";
                    }
                    else
                    {
                        // Non-empty text is parsed as a date and shown as the time elapsed until
                        // now, as computed by TimeHelpers.GetTimeSince.
                        modifiedDate = string.Format("Last modified {0}", TimeHelpers.GetTimeSince(DateTime.Now, DateTime.Parse(value)));
                    }
                    
                }
            }
        }
              
        protected void Page_Load(object sender, EventArgs e)
        {
            // Nothing is bound when no account properties are attached, leaving the form controls
            // unfilled.
            if (AccountProperties!=null && AccountProperties.Item!=null)
            {
                DalsalorAccountProperties dalsalorAccountProperties = AccountProperties.Item as DalsalorAccountProperties;
              
                // All lists are filled first; LoadAccountProperties selects items by value and
                // skips any value the list does not yet hold.
                InitReferenceTypeCodeLists();
                InitQVSubjectCode();
                InitShipmentReferenceLists();
                InitPackageReferenceLists();

                // Binding the enum values makes each item's text the enum member name, which
                // GetAccountProperties parses back on save.
                CwtConsolidationModeDropDown.DataSource = Enum.GetValues(typeof(CwtConsolidationMode));
                CwtConsolidationModeDropDown.DataBind();

                CwtConsolidationTypeDropDown.DataSource = Enum.GetValues(typeof(CwtConsolidationType));
                CwtConsolidationTypeDropDown.DataBind();

                InitLabelReferenceLists();
                LoadAccountProperties(dalsalorAccountProperties);
            }
        }

        /// <summary>
        /// Builds the properties to save: the stored account is fetched again and only the fields
        /// this form edits are overwritten, so other stored values survive. If Validate ran first,
        /// the shipper number saved is the normalised one.
        /// </summary>
        public override object GetAccountProperties() 
        {
            IPluginClientProperty pluginClientProperty = ServiceHelper.GetAccount(
                Request.Params["AccountNumber"].ToString(), Request.Params["SiteName"].ToString());
            DalsalorAccountProperties accountProperties = pluginClientProperty.AccountProperties.Item as DalsalorAccountProperties;
            // An account stored without DALSALOR properties gets a fresh set, so the assignments below
            // always have a target.
            if (accountProperties == null)
            {
                accountProperties = new DalsalorAccountProperties();
            }

            // The contract service block is created when missing, though no field of it is set
            // here.
            if (accountProperties.ContractServiceAccountProperties == null)
            {
                accountProperties.ContractServiceAccountProperties = new DalsalorContractServiceAccountProperties();
            }

            // Text boxes are saved as typed; drop-downs save the item value, which is an empty
            // string when "None" is selected.
            accountProperties.ShipperNumber = shipperNumber.Text;
            accountProperties.BookNumberCurrent = currentBookNumberTextBox.Text;
            accountProperties.PageNumberCurrent = currentPageNumberTextBox.Text;
            accountProperties.QuantumViewSubjectCode = QuantumViewSubjectCode.SelectedValue;

            accountProperties.RefField1 = refField1DropDown.SelectedValue;
            accountProperties.RefType1 = refType1DropDown.SelectedValue;
            accountProperties.RefField2 = refField2DropDown.SelectedValue;
            accountProperties.RefType2 = refType2DropDown.SelectedValue;
            accountProperties.RefField3 = refField3DropDown.SelectedValue;
            accountProperties.RefType3 = refType3DropDown.SelectedValue;
            accountProperties.RefField4 = refField4DropDown.SelectedValue;
            accountProperties.RefType4 = refType4DropDown.SelectedValue;
            accountProperties.RefField5 = refField5DropDown.SelectedValue;
            accountProperties.RefType5 = refType5DropDown.SelectedValue;
            accountProperties.RefField6 = refField6DropDown.SelectedValue;
            accountProperties.RefType6 = refType6DropDown.SelectedValue;
            accountProperties.RefField7 = refField7DropDown.SelectedValue;
            accountProperties.RefType7 = refType7DropDown.SelectedValue;
            // The enums are parsed from the item text, which matches the member name from the
            // binding in Page_Load; case is ignored.
            accountProperties.CwtConsolidationMode = (CwtConsolidationMode)Enum.Parse(typeof(CwtConsolidationMode), CwtConsolidationModeDropDown.SelectedItem.Text, true);
            accountProperties.CwtConsolidationType = (CwtConsolidationType)Enum.Parse(typeof(CwtConsolidationType), CwtConsolidationTypeDropDown.SelectedItem.Text, true);
            // Both refresh counts are written as "250" on every save, whatever was stored before.
            accountProperties.SurePostSeqRefreshCount = "250";
            accountProperties.UmiSeqRefreshCount = "250";
            accountProperties.LabelRef1Text = labelRefText1TextBox.Text;
            accountProperties.LabelRef1Field = labelRef1DropDownList.SelectedValue;
            accountProperties.LabelRef2Text = labelRefText2TextBox.Text;
            accountProperties.LabelRef2Field = labelRef2DropDownList.SelectedValue;
            accountProperties.LabelRef3Text = labelRefText3TextBox.Text;
            accountProperties.LabelRef3Field = labelRef3DropDownList.SelectedValue;
            return accountProperties;
        }

        /// <summary>
        /// Fills the form from the stored properties, reads the sequence and mailbox data from the
        /// database, and finishes by validating the shipper number, so a bad stored value shows its
        /// validator message as soon as the page loads.
        /// </summary>
        private void LoadAccountProperties(DalsalorAccountProperties dalsalorAccountProperties)
        {
            // Site name and account number are URL-encoded before they go into the query string of
            // the commissioning link.
            GoLiveCommission.NavigateUrl = string.Format("~/GoLive/DALSALORAccountCommissioning.aspx?SiteName={0}&AccountNumber={1}",
                AntiXss.AntiXssEncoder.UrlEncode(Request.Params["SiteName"].ToString()),
                AntiXss.AntiXssEncoder.UrlEncode(this.Account.AccountNumber));

            DalsalorAccountSupportLink.NavigateUrl = string.Format("~/CarrierAccountProperties/DalsalorPropertiesSupport.aspx?SiteName={0}&AccountNumber={1}",
            AntiXss.AntiXssEncoder.UrlEncode(Request.Params["SiteName"].ToString()),
                AntiXss.AntiXssEncoder.UrlEncode(this.Account.AccountNumber));

            accountTypeLabel.Text = "DALSALOR Ready";
            shipperNumber.Text = dalsalorAccountProperties.ShipperNumber;
            // The shipper number is locked while CanEditShipperNumber reports a commission status
            // that forbids changes.
            shipperNumber.Enabled = CanEditShipperNumber(dalsalorAccountProperties.CommissionStatus);
            currentBookNumberTextBox.Text = dalsalorAccountProperties.BookNumberCurrent;
            currentPageNumberTextBox.Text = dalsalorAccountProperties.PageNumberCurrent;
            // Each drop-down is set only when the stored value is one of its items, because
            // WebForms throws when SelectedValue names a missing item; an unknown or empty value
            // leaves the first item, "None" for the reference lists, selected.
            if (QuantumViewSubjectCode.Items.FindByValue(dalsalorAccountProperties.QuantumViewSubjectCode) != null)
            {
                QuantumViewSubjectCode.SelectedValue = dalsalorAccountProperties.QuantumViewSubjectCode;
            }
            if (refField1DropDown.Items.FindByValue(dalsalorAccountProperties.RefField1) != null)
            {
                refField1DropDown.SelectedValue = dalsalorAccountProperties.RefField1;
            }
            if (refType1DropDown.Items.FindByValue(dalsalorAccountProperties.RefType1) != null)
            {
                refType1DropDown.SelectedValue = dalsalorAccountProperties.RefType1;
            }
            if (refField2DropDown.Items.FindByValue(dalsalorAccountProperties.RefField2) != null)
            {
                refField2DropDown.SelectedValue = dalsalorAccountProperties.RefField2;
            }
            if (refType2DropDown.Items.FindByValue(dalsalorAccountProperties.RefType2) != null)
            {
                refType2DropDown.SelectedValue = dalsalorAccountProperties.RefType2;
            }
            if (refField3DropDown.Items.FindByValue(dalsalorAccountProperties.RefField3) != null)
            {
                refField3DropDown.SelectedValue = dalsalorAccountProperties.RefField3;
            }
            if (refType3DropDown.Items.FindByValue(dalsalorAccountProperties.RefType3) != null)
            {
                refType3DropDown.SelectedValue = dalsalorAccountProperties.RefType3;
            }
            if (refField4DropDown.Items.FindByValue(dalsalorAccountProperties.RefField4) != null)
            {
                refField4DropDown.SelectedValue = dalsalorAccountProperties.RefField4;
            }
            if (refType4DropDown.Items.FindByValue(dalsalorAccountProperties.RefType4) != null)
            {
                refType4DropDown.SelectedValue = dalsalorAccountProperties.RefType4;
            }
            if (refField5DropDown.Items.FindByValue(dalsalorAccountProperties.RefField5) != null)
            {
                refField5DropDown.SelectedValue = dalsalorAccountProperties.RefField5;
            }
            if (refType5DropDown.Items.FindByValue(dalsalorAccountProperties.RefType5) != null)
            {
                refType5DropDown.SelectedValue = dalsalorAccountProperties.RefType5;
            }
            if (refField6DropDown.Items.FindByValue(dalsalorAccountProperties.RefField6) != null)
            {
                refField6DropDown.SelectedValue = dalsalorAccountProperties.RefField6;
            }
            if (refType6DropDown.Items.FindByValue(dalsalorAccountProperties.RefType6) != null)
            {
                refType6DropDown.SelectedValue = dalsalorAccountProperties.RefType6;
            }
            if (refField7DropDown.Items.FindByValue(dalsalorAccountProperties.RefField7) != null)
            {
                refField7DropDown.SelectedValue = dalsalorAccountProperties.RefField7;
            }
            if (refType7DropDown.Items.FindByValue(dalsalorAccountProperties.RefType7) != null)
            {
                refType7DropDown.SelectedValue = dalsalorAccountProperties.RefType7;
            }
            // FormHelper.SetListSelectionByValue selects by the enum's name, which is also the
            // item value after the enum binding.
            FormHelper.SetListSelectionByValue(CwtConsolidationModeDropDown, dalsalorAccountProperties.CwtConsolidationMode.ToString());
            FormHelper.SetListSelectionByValue(CwtConsolidationTypeDropDown, dalsalorAccountProperties.CwtConsolidationType.ToString());

            // For the SurePost figure, the current sequence comes from the DALSALOR_SEQUENCE_SHIPPER
            // table and the end value from the properties bag. For UMI, both values come from the
            // bag.
            lblSurePostSequenceRemaining.Text = GetSequenceRemaining(
                ReadCurrentSurePostSequence(dalsalorAccountProperties.ShipperNumber),
                DalsalorPropertiesBagReader.GetValue(dalsalorAccountProperties, "lwsEndSeqNum"));

            // Example, assuming FormHelper.GetNumber reads plain digits: CurrentSeqNum "1200" and
            // endSeqNum "5000" show "3,800".
            lblUmiSequenceRemaining.Text = GetSequenceRemaining(
                DalsalorPropertiesBagReader.GetValue(dalsalorAccountProperties, "CurrentSeqNum"),
                DalsalorPropertiesBagReader.GetValue(dalsalorAccountProperties, "endSeqNum"));


            // Both repeaters are rebound from fresh queries on every load.
            DalsalorSystemSettings.DataSource = GetSystemSettings();
            DalsalorSystemSettings.DataBind();

            // An empty shipper number binds an empty list without querying.
            DalsalorShipperSettings.DataSource = GetShipperSettings(dalsalorAccountProperties.ShipperNumber);
            DalsalorShipperSettings.DataBind();


            labelRefText1TextBox.Text = dalsalorAccountProperties.LabelRef1Text;
            if (labelRef1DropDownList.Items.FindByValue(dalsalorAccountProperties.LabelRef1Field) != null)
            {
                labelRef1DropDownList.SelectedValue = dalsalorAccountProperties.LabelRef1Field;
            }
            labelRefText2TextBox.Text = dalsalorAccountProperties.LabelRef2Text;
            if (labelRef2DropDownList.Items.FindByValue(dalsalorAccountProperties.LabelRef2Field) != null)
            {
                labelRef2DropDownList.SelectedValue = dalsalorAccountProperties.LabelRef2Field;
            }
            labelRefText3TextBox.Text = dalsalorAccountProperties.LabelRef3Text;
            if (labelRef3DropDownList.Items.FindByValue(dalsalorAccountProperties.LabelRef3Field) != null)
            {
                labelRef3DropDownList.SelectedValue = dalsalorAccountProperties.LabelRef3Field;
            }
            // Runs last so it checks and normalises the shipper number text set above.
            ValidateShipperNumber();
        }

        /// <summary>
        /// Returns false for commission statuses Master, Child, Pending and the short forms M, A,
        /// P, and true for null, empty or any other status. Master, Child, M and A are compared
        /// ignoring case; Pending and P must match exactly, so "pending" or "p" return true.
        /// </summary>
        private bool CanEditShipperNumber(string status)
        {
            if (!string.IsNullOrEmpty(status))
            {
                if (status.Equals("Master", StringComparison.OrdinalIgnoreCase) ||
                    status.Equals("Child", StringComparison.OrdinalIgnoreCase) ||
                    status.Equals("Pending")
                )
                {
                    return false;
                }
                else if (status.Equals("M", StringComparison.OrdinalIgnoreCase) ||
                    status.Equals("A", StringComparison.OrdinalIgnoreCase) ||
                    status.Equals("P")
                )
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads every system mailbox row whose PROP_VALUE is neither null nor empty; NULLIF turns
        /// an empty string into NULL so one IS NOT NULL test drops both.
        /// </summary>
        private List<DalsalorSetting> GetSystemSettings()
        {
            string sql = "SELECT * FROM DALSALOR_MAILBOX_SYSTEM WHERE nullif(PROP_VALUE,'') IS NOT null";
            // Connection, command and reader are each disposed by using blocks, including when the
            // read throws.
            using (OleDbConnection conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    using (OleDbDataReader rdr = cmd.ExecuteReader())
                    {
                        List<DalsalorSetting> settings = new List<DalsalorSetting>();
                        while (rdr.Read())
                        {
                            settings.Add(new DalsalorSetting
                            {
                                Name = rdr["PROP_NAME"].ToString(),
                                Value = rdr["PROP_VALUE"].ToString(),
                                ModifiedDate = rdr["MODIFIED"].ToString(),
                            });
                        }
                        return settings;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the shipper's current SurePost sequence value as text, or an empty string when
        /// the shipper number is empty, no row matches, or the value is NULL. Being static, it
        /// needs no page instance.
        /// </summary>
        public static string ReadCurrentSurePostSequence(string shipperNumber)
        {
            if (string.IsNullOrEmpty(shipperNumber))
            {
                return string.Empty;
            }

            // OLE DB binds parameters by position, so the single ? takes the one parameter added
            // below; its name is not used for matching.
            string sql = "select SEQ_VALUE from DALSALOR_SEQUENCE_SHIPPER (nolock) where SHIPPER_NUM= ? and SEQ_NAME='SurePostCurrentSeqNum'";
            using (OleDbConnection conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@shipperNumber", shipperNumber);
                    // ExecuteScalar gives the first column of the first row: null when no row
                    // matches, DBNull.Value when the column is NULL.
                    object objSeqValue = cmd.ExecuteScalar();
                    if (objSeqValue == null || objSeqValue == DBNull.Value)
                    {
                        return string.Empty;
                    }
                    return objSeqValue.ToString();
                }
            }
        }

        /// <summary>
        /// Same query and mapping as GetSystemSettings, limited to the given shipper's rows in the
        /// shipper mailbox table.
        /// </summary>
        private List<DalsalorSetting> GetShipperSettings(string shipperNumber)
        {
            if (string.IsNullOrEmpty(shipperNumber))
            {
                return new List<DalsalorSetting>();
            }

            string sql = "select * FROM DALSALOR_MAILBOX_SHIPPER WHERE NULLIF(PROP_VALUE,'') is not NULL AND SHIPPER_NUM = ?";

            using (OleDbConnection conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@shipperNumber", shipperNumber);
                    using (OleDbDataReader rdr = cmd.ExecuteReader())
                    {
                        List<DalsalorSetting> settings = new List<DalsalorSetting>();
                        while (rdr.Read())
                        {
                            settings.Add(new DalsalorSetting
                            {
                                Name = rdr["PROP_NAME"].ToString(),
                                Value = rdr["PROP_VALUE"].ToString(),
                                ModifiedDate = rdr["MODIFIED"].ToString(),
                            });
                        }
                        return settings;
                    }
                }
            }
        }

        /// <summary>
        /// Returns end minus current as a grouped number, floored at zero. An empty end value
        /// returns an empty string, which hides the figure, while an empty current value is still
        /// handed to FormHelper.GetNumber. Example: end "250", current "300" gives -50, shown as
        /// "0".
        /// </summary>
        private string GetSequenceRemaining(string sequenceCurrent, string sequenceEnd)
        {
            if (string.IsNullOrEmpty(sequenceEnd))
            {
                return string.Empty;
            }

            int end = FormHelper.GetNumber(sequenceEnd);
            int current = FormHelper.GetNumber(sequenceCurrent);
            int sequenceRemaining = end - current;
            // The n0 format adds group separators and no decimals for the current culture, e.g.
            // 12345 becomes "12,345" in en-US.
            return string.Format("{0:n0}", (sequenceRemaining >= 0) ? sequenceRemaining : 0);
        }

        public override void Validate()
        {
            // The control is valid exactly when the shipper number passes; no other field is
            // checked here.
            IsValid = ValidateShipperNumber();
        }

        /// <summary>
        /// Normalises the shipper number in the text box, then applies every check in turn; each
        /// failure sets IsValid false and overwrites the message, so the last failing check decides
        /// the text shown. An empty value fails with just the "*" marker and is left unchanged.
        /// </summary>
        public bool ValidateShipperNumber()
        {
            shipperNumbervalidator.IsValid = true;
            shipperNumbervalidator.Text = "*";

            if (string.IsNullOrEmpty(shipperNumber.Text)) 
            {
                shipperNumbervalidator.IsValid = false;
                return shipperNumbervalidator.IsValid;
            }

            // Removes all spaces, trims other whitespace at the ends and uppercases. Example: " ab
            // 12c3 " becomes "AB12C3", which passes every check.
            shipperNumber.Text = shipperNumber.Text.Replace(" ", string.Empty).Trim().ToUpper();

            // Later checks can replace this message: "A-1" fails on length, then on the hyphen,
            // and ends with "Invalid characters".
            if (shipperNumber.Text.Length != 6)
            {
                shipperNumbervalidator.IsValid = false;
                shipperNumbervalidator.Text = "Must be 6 characters";
            }

            if (shipperNumber.Text == "000000")
            {
                shipperNumbervalidator.IsValid = false;
                shipperNumbervalidator.Text = "Invalid number";
            }

            if (shipperNumber.Text.Any(x => !Char.IsLetterOrDigit(x)))
            {
                shipperNumbervalidator.IsValid = false;
                shipperNumbervalidator.Text = "Invalid characters";
            }

            // Checked after uppercasing, so a lowercase i, o, q or s typed by the user fails too.
            // Example: "S12345" is six letters or digits but fails here.
            char[] restricted = new char[] { 'I', 'O', 'Q', 'S' };
            if (shipperNumber.Text.Any(x => restricted.Contains(x)))
            {
                shipperNumbervalidator.IsValid = false;
                shipperNumbervalidator.Text = "Invalid characters";
            }

            return shipperNumbervalidator.IsValid;
        }

        /// <summary>
        /// Each label reference list gets the same sorted field choices with "None" inserted first
        /// as the default; Clear stops items piling up when the method runs again.
        /// </summary>
        protected void InitLabelReferenceLists()
        {
            foreach (DropDownList list in new DropDownList[] {
                labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList, })
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableLabelReferenceFields());
                list.Items.Insert(0, None);
            }
        }

        protected void InitQVSubjectCode()
        {            
            //setup the dropdown for the quantum view subject codes.
            QuantumViewSubjectCode.Items.Clear();
            // Only this list gets no "None" entry; its "Default" item has the empty value instead.
            QuantumViewSubjectCode.Items.AddRange(AvailableQVSubjectCodes());
        }

        /// <summary>
        /// Only the first two reference field lists take shipment-level fields; lists 3 to 7 get
        /// the package list below.
        /// </summary>
        protected void InitShipmentReferenceLists()
        {
            foreach (DropDownList list in new DropDownList[] {
                    refField1DropDown,
                    refField2DropDown, })
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableShipmentReferenceFields());
                list.Items.Insert(0, None);
            }
        }

        protected void InitPackageReferenceLists()
        {
            foreach (DropDownList list in new DropDownList[] {
                    refField3DropDown,
                    refField4DropDown,
                    refField5DropDown,
                    refField6DropDown,
                    refField7DropDown, })
            {
                list.Items.Clear();
                list.Items.AddRange(AvailablePackageReferenceFields());
                list.Items.Insert(0, None);
            }
        }

        protected void InitReferenceTypeCodeLists()
        {
            foreach (DropDownList list in new DropDownList[] {
                    refType1DropDown,
                    refType2DropDown,
                    refType3DropDown,
                    refType4DropDown,
                    refType5DropDown,
                    refType6DropDown,
                    refType7DropDown, })
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableReferenceTypeCodes());
                list.Items.Insert(0, None);
            }
        }

        /// <summary>
        /// The 24 reference type choices; each value is the two-character code that also starts the
        /// display text.
        /// </summary>
        protected ListItem[] AvailableReferenceTypeCodes()
        {
            return new List<ListItem> {
                new ListItem("3Q - U.S. FDA Product Code", "3Q"),
                new ListItem("9V - Collect on Delivery Number", "9V"),
                new ListItem("AJ - Accounts Receivable Customer Account", "AJ"),
                new ListItem("AT - Appropriation Number", "AT"),
                new ListItem("BM - Bill of Lading Number", "BM"),
                new ListItem("DP - Department Number", "DP"),
                new ListItem("EI - Employer’s Identification", "EI"),
                new ListItem("IK - Invoice Number", "IK"),
                new ListItem("MJ - Model Number", "MJ"),
                new ListItem("MK - Manifest Key Number", "MK"),
                new ListItem("ON - Dealer Order Number", "ON"),
                new ListItem("P8 - On Call Pickup Order Number", "P8"),
                new ListItem("PC - Production Code", "PC"),
                new ListItem("PM - Part Number", "PM"),
                new ListItem("PO - Purchase Order Number", "PO"),
                new ListItem("RQ - Purchase Request Number", "RQ"),
                new ListItem("RZ - Return Authorization Number", "RZ"),
                new ListItem("SA - Salesperson Number", "SA"),
                new ListItem("SE - Serial Number", "SE"),
                new ListItem("ST - Store Number", "ST"),
                new ListItem("SY - Social Security Number", "SY"),
                new ListItem("TJ - Federal Taxpayer Identification", "TJ"),
                new ListItem("TN - Transaction Reference Number", "TN"),
                new ListItem("WS - Warehouse Storage Location", "WS"),
            }.ToArray();
        }

        /// <summary>
        /// Codes 01 to 07 follow the seven reference slots named in the texts: 01 and 02 for the
        /// two shipment references, 03 to 07 for the five package references.
        /// </summary>
        protected ListItem[] AvailableQVSubjectCodes()
        {
            return new List<ListItem>() 
            {
                new ListItem("Default", ""),
                new ListItem("Shipment Reference 1", "01"),
                new ListItem("Shipment Reference 2", "02"),
                new ListItem("Package Reference 1", "03"),
                new ListItem("Package Reference 2", "04"),
                new ListItem("Package Reference 3", "05"),
                new ListItem("Package Reference 4", "06"),
                new ListItem("Package Reference 5", "07"),
            }.ToArray();
        }

        /// <summary>
        /// The value is a record set name and field, such as rstShipments.ShipmentNumber; unlike
        /// the other lists, this one is sorted by display text, and it is the only one offering
        /// PackageNumber.
        /// </summary>
        protected ListItem[] AvailableLabelReferenceFields()
        {
            return new List<ListItem> {
                new ListItem("OrderNumber", @"rstOrders.OrderNumber"),
                new ListItem("FromReference", @"rstShipments.FromReference"),
                new ListItem("InternalShipmentNumber", @"rstShipments.InternalShipmentNumber"),
                new ListItem("ProductCode", @"rstShipments.ProductCode"),
                new ListItem("ReferenceS1", @"rstShipments.ReferenceS1"),
                new ListItem("ReferenceS2", @"rstShipments.ReferenceS2"),
                new ListItem("ReferenceS3", @"rstShipments.ReferenceS3"),
                new ListItem("ReferenceS4", @"rstShipments.ReferenceS4"),
                new ListItem("ShipmentNumber", @"rstShipments.ShipmentNumber"),
                new ListItem("ShipToCustomer", @"rstShipments.ShipToCustomer"),
                new ListItem("ShipToReference", @"rstShipments.ShipToReference"),
                new ListItem("PackageNumber", @"rstPackages.PackageNumber"),
                new ListItem("Packer", @"rstPackages.Packer"),
                new ListItem("Picker", @"rstPackages.Picker"),
                new ListItem("ReferenceP1", @"rstPackages.ReferenceP1"),
                new ListItem("ReferenceP2", @"rstPackages.ReferenceP2"),
                new ListItem("Shipper", @"rstPackages.Shipper"),
            }.OrderBy(x => x.Text).ToArray();
        }

        /// <summary>
        /// The 11 order and shipment fields, kept in declared order.
        /// </summary>
        private ListItem[] AvailableShipmentReferenceFields()
        {
            return new List<ListItem> {
                new ListItem("OrderNumber", @"rstOrders.OrderNumber"),
                new ListItem("FromReference", @"rstShipments.FromReference"),
                new ListItem("InternalShipmentNumber", @"rstShipments.InternalShipmentNumber"),
                new ListItem("ProductCode", @"rstShipments.ProductCode"),
                new ListItem("ReferenceS1", @"rstShipments.ReferenceS1"),
                new ListItem("ReferenceS2", @"rstShipments.ReferenceS2"),
                new ListItem("ReferenceS3", @"rstShipments.ReferenceS3"),
                new ListItem("ReferenceS4", @"rstShipments.ReferenceS4"),
                new ListItem("ShipmentNumber", @"rstShipments.ShipmentNumber"),
                new ListItem("ShipToCustomer", @"rstShipments.ShipToCustomer"),
                new ListItem("ShipToReference", @"rstShipments.ShipToReference"),
            }.ToArray();
        }

        /// <summary>
        /// The 11 shipment choices plus five package fields (Packer, Picker, ReferenceP1,
        /// ReferenceP2, Shipper), without PackageNumber.
        /// </summary>
        private ListItem[] AvailablePackageReferenceFields()
        {
            return new List<ListItem> {
                new ListItem("OrderNumber", @"rstOrders.OrderNumber"),
                new ListItem("FromReference", @"rstShipments.FromReference"),
                new ListItem("InternalShipmentNumber", @"rstShipments.InternalShipmentNumber"),
                new ListItem("ProductCode", @"rstShipments.ProductCode"),
                new ListItem("ReferenceS1", @"rstShipments.ReferenceS1"),
                new ListItem("ReferenceS2", @"rstShipments.ReferenceS2"),
                new ListItem("ReferenceS3", @"rstShipments.ReferenceS3"),
                new ListItem("ReferenceS4", @"rstShipments.ReferenceS4"),
                new ListItem("ShipmentNumber", @"rstShipments.ShipmentNumber"),
                new ListItem("ShipToCustomer", @"rstShipments.ShipToCustomer"),
                new ListItem("ShipToReference", @"rstShipments.ShipToReference"),
                new ListItem("Packer", @"rstPackages.Packer"),
                new ListItem("Picker", @"rstPackages.Picker"),
                new ListItem("ReferenceP1", @"rstPackages.ReferenceP1"),
                new ListItem("ReferenceP2", @"rstPackages.ReferenceP2"),
                new ListItem("Shipper", @"rstPackages.Shipper"),
            }.ToArray();
        }

        /// <summary>
        /// Returns a new item on every get, so each list inserts its own instance rather than
        /// sharing one between lists.
        /// </summary>
        protected ListItem None
        {
            get
            {
                return new ListItem("None", string.Empty);
            }
        }

        /// <summary>
        /// Server.Transfer hands the request to the messages page on the server with check=true,
        /// without a round trip, so the browser keeps showing this page's URL.
        /// </summary>
        protected void checkMessagesButton_Click(object sender, EventArgs e)
        {
            Server.Transfer("~/Views/CarrierMessagesView.aspx?check=true");            
        }
    }
}
