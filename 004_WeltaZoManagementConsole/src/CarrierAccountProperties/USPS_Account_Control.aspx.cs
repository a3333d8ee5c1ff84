/*
 * Hosts the settings form for a USPS carrier account and converts between its controls and a
 * PosAccountProperties object. The form has two configuration modes. When ConfigurationMode is
 * "USPSAPI", the API payment-account fieldsets are shown and validated; otherwise the eVS
 * tracking, permit holder, mailing agent and organization fieldsets are. On first load, Page_Load
 * fills the drop-down lists and seeds the PLATFORM and RATE_HOLDER rows from built-in Test or
 * Production account numbers; whenever stored properties exist, it then decides whether the rate
 * holder stays locked to those built-in numbers, loads the stored values and re-applies fieldset
 * visibility. Validate checks the visible mode's fields, GetAccountProperties reads every control
 * back, and the button and list handlers switch rate-holder numbers, re-seed defaults on a mode
 * change and ping the PDX service.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources.Logging;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.ManagementConsole.CustomControls;
using WeltaZo.ManagementConsole.DataObjects;
using WeltaZo.ManagementConsole.ExternalCarrierActions.USPS;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    /// <summary>
    /// Account-properties control for USPS accounts. AccountProperties, Account, IsValid and
    /// DecodeTransactionMessage are used here without being declared in this class, so they come
    /// from AccountPropertiesUserControl.
    /// </summary>
    public class UspsAccountControl : AccountPropertiesUserControl
    {
        #region Controls

        /// <summary>
        /// Its items are bound from UspsConfigurationMode names. The literal "USPSAPI" is compared
        /// against its SelectedValue in Validate and ConfigurationMode_SelectedIndexChanged, so
        /// renaming that enum member changes which branch runs.
        /// </summary>
        protected DropDownList ConfigurationMode;
        protected HtmlGenericControl FieldSetUSPSInfo;
        protected HtmlGenericControl FieldSetUspsApi;
        protected CheckBox IgnoreBadAddress;
        protected DropDownList DestinationEntryFacilityType;
        protected DropDownList TransactionMode;
        protected CheckBox OverwriteMailDate;
        protected HtmlGenericControl FieldSetApiAccounts;
        protected HtmlTableRow ApiValidatorRow;
        protected CustomValidator ApiAccountsValidator;
        /// <summary>
        /// The fields for the six roles PAYER, LABEL_OWNER, RATE_HOLDER, SHIPPER, MAIL_OWNER and
        /// PLATFORM follow the pattern txt{role}CRID, txt{role}MID, txt{role}ManifestMID,
        /// ddl{role}AccountType, txt{role}AccountNumber, txt{role}PermitNumber and
        /// txt{role}PermitZipCode. SetApiPaymentAccounts and LoadAccountProperties find them by
        /// building those IDs as strings, so renaming a control silently drops that field from
        /// saving and loading.
        /// </summary>
        protected TextBox txtPAYERCRID;
        protected TextBox txtPAYERMID;
        protected TextBox txtPAYERManifestMID;
        protected DropDownList ddlPAYERAccountType;
        protected TextBox txtPAYERAccountNumber;
        protected TextBox txtPAYERPermitNumber;
        protected TextBox txtPAYERPermitZipCode;
        protected TextBox txtLABEL_OWNERCRID;
        protected TextBox txtLABEL_OWNERMID;
        protected TextBox txtLABEL_OWNERManifestMID;
        protected DropDownList ddlLABEL_OWNERAccountType;
        protected TextBox txtLABEL_OWNERAccountNumber;
        protected TextBox txtLABEL_OWNERPermitNumber;
        protected TextBox txtLABEL_OWNERPermitZipCode;
        protected TextBox txtRATE_HOLDERCRID;
        protected TextBox txtRATE_HOLDERMID;
        protected TextBox txtRATE_HOLDERManifestMID;
        protected DropDownList ddlRATE_HOLDERAccountType;
        protected TextBox txtRATE_HOLDERAccountNumber;
        protected TextBox txtRATE_HOLDERPermitNumber;
        protected TextBox txtRATE_HOLDERPermitZipCode;
        protected TextBox txtSHIPPERCRID;
        protected TextBox txtSHIPPERMID;
        protected TextBox txtSHIPPERManifestMID;
        protected DropDownList ddlSHIPPERAccountType;
        protected TextBox txtSHIPPERAccountNumber;
        protected TextBox txtSHIPPERPermitNumber;
        protected TextBox txtSHIPPERPermitZipCode;
        protected TextBox txtMAIL_OWNERCRID;
        protected TextBox txtMAIL_OWNERMID;
        protected TextBox txtMAIL_OWNERManifestMID;
        protected DropDownList ddlMAIL_OWNERAccountType;
        protected TextBox txtMAIL_OWNERAccountNumber;
        protected TextBox txtMAIL_OWNERPermitNumber;
        protected TextBox txtMAIL_OWNERPermitZipCode;
        protected TextBox txtPLATFORMCRID;
        protected TextBox txtPLATFORMMID;
        protected TextBox txtPLATFORMManifestMID;
        protected DropDownList ddlPLATFORMAccountType;
        protected TextBox txtPLATFORMAccountNumber;
        protected TextBox txtPLATFORMPermitNumber;
        protected TextBox txtPLATFORMPermitZipCode;
        /// <summary>
        /// The click handlers of these two buttons unlock the RATE_HOLDER row for custom numbers
        /// (NSA) or refill and lock it with the built-in numbers (DS).
        /// </summary>
        protected Button btnUseNSARates;
        protected Button btnUseDSRates;
        protected HtmlGenericControl FieldSeteVS;
        protected TextBox MasterMailerID;
        protected CustomValidator MasterMailerIDValidator;
        protected DropDownList IMpbConstruct;
        protected DropDownList PostageType;
        protected TextBox ContractNumber;
        protected DropDownList PdxMode;
        protected DropDownList CostCenterRef;
        protected DropDownList ReferenceField2DropDownList;
        protected Button TestPdxConnectionButton;
        /// <summary>
        /// Made visible by Page_Load only when the request carries both transId and transMsg.
        /// </summary>
        protected Label TransactionResult;
        protected HtmlGenericControl FieldSetEntryAddress;
        protected CustomValidator EntryAddressValidator;
        protected TextBox EntryContactNameTextBox;
        protected TextBox EntryCompanyNameTextBox;
        protected TextBox EntryAddressTextBox;
        protected TextBox EntryCityTextBox;
        protected TextBox EntryStateTextBox;
        protected TextBox EntryZipTextBox;
        protected TextBox labelRefText1TextBox;
        protected DropDownList labelRef1DropDownList;
        protected TextBox labelRefText2TextBox;
        protected DropDownList labelRef2DropDownList;
        protected TextBox labelRefText3TextBox;
        protected DropDownList labelRef3DropDownList;
        protected HtmlGenericControl FieldsetevsTrackingNumbers;
        /// <summary>
        /// The value typed here is saved to and loaded from the DUNSNumber property, not a property
        /// named after the mailer ID.
        /// </summary>
        protected TextBox MailerIdTextBox;
        protected CustomValidator MailerIdTextBoxValid;
        protected DropDownList trackingNumberModeDropDown;
        /// <summary>
        /// Although named like a text box, this is a CheckBox; its Checked state maps to the
        /// Manifested property.
        /// </summary>
        protected CheckBox ManifestedTextBox;
        protected CheckBox PrintPostageOnLabelCheckBox;
        protected CheckBox ElectronicDCRCheckBox;
        protected TextBox SequenceNumberBeginTextBox;
        protected CustomValidator SequenceNumberBeginTextBoxValid;
        protected TextBox SequenceNumberCurrentTextBox;
        protected CustomValidator SequenceNumberCurrentTextBoxValid;
        protected TextBox SequenceNumberEndTextBox;
        protected CustomValidator SequenceNumberEndTextBoxValid;
        protected DropDownList ReferenceFieldDropDownList;
        protected TextBox InvoiceBeginTextBox;
        protected TextBox InvoiceCurrentTextBox;
        protected TextBox InvoiceEndTextBox;
        protected TextBox IDCodeTextBox;
        protected CustomValidator IDCodeTextBoxValid;
        protected TextBox FtpServerNameTextBox;
        protected TextBox FtpLoginTextBox;
        protected TextBox FtpPasswordTextBox;
        protected HtmlGenericControl FieldSetPermitHolder;
        protected TextBox CustomerRegistrationTextBox;
        protected TextBox PermitCompanyTextBox;
        protected CustomValidator PermitCompanyValidator;
        protected TextBox PermitAddressTextBox;
        protected TextBox PermitCityTextBox;
        protected CustomValidator PermitCityValidator;
        protected TextBox PermitStateTextBox;
        protected CustomValidator PermitStateValidator;
        protected TextBox PermitZipTextBox;
        protected CustomValidator PermitZipValidator;
        protected TextBox PermitPhoneTextBox;
        protected TextBox PermitEmailTextBox;
        protected HtmlGenericControl FieldSetMailingAgent;
        protected TextBox AgentCRID;
        protected TextBox AgentPhone;
        protected TextBox AgentCompany;
        protected TextBox AgentAddress;
        protected TextBox AgentCity;
        protected TextBox AgentState;
        protected TextBox AgentZip;
        protected HtmlGenericControl FieldSetOrganization;
        protected TextBox PreparedForCRID;
        protected TextBox PreparedForPhone;
        protected TextBox PreparedForCompany;
        protected TextBox PreparedForAddress;
        protected TextBox PreparedForCity;
        protected TextBox PreparedForState;
        protected TextBox PreparedForZip;

        #endregion

        /// <summary>
        /// Built once per control instance with the names "Test" and "Production". Their
        /// DSAPIAccountNumbers supply the built-in Platform and RateHolder values that the
        /// default-setting methods copy into the form.
        /// </summary>
        private UspsApiInfo _apiInfoTest = new UspsApiInfo("Test");
        private UspsApiInfo _apiInfoProd = new UspsApiInfo("Production");

        /// <summary>
        /// Starts as Production so that first-load seeding uses Production numbers. Page_Load
        /// replaces it with the stored TransactionMode when account properties exist; because the
        /// control is rebuilt on every request, this value is not carried between postbacks.
        /// </summary>
        private AccountType APIMode = AccountType.Production;

        #region Event Handlers

        /// <summary>
        /// Order matters: lists must be filled and defaults seeded before stored values are loaded,
        /// because loading selects items in those lists and may overwrite the seeded RATE_HOLDER
        /// text.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // List binding and default seeding happen only on the first request; postbacks keep
            // list items through view state.
            if (!Page.IsPostBack)
            {
                InitReferenceLists();
                InitializeTrackingMode();

                // On first load APIMode is still Production here, so both rows get Production
                // numbers, and the rate holder starts locked (useDS true).
                SetAPIPlatformDefaults(APIMode);
                SetRateHolderStatus(APIMode, true);
            }

            // This block runs on postbacks as well as the first request whenever the host has
            // supplied stored properties.
            if (AccountProperties != null && AccountProperties.Item != null)
            {
                // Uses an as-cast, so the stored item is expected to be a PosAccountProperties.
                var properties = AccountProperties.Item as PosAccountProperties;

                // update the current API Mode
                APIMode = properties.TransactionMode;

                // Check if the RATE_HOLDER is WeltaZo API Account Number for the current API Mode.
                var rateholder = properties.ApiPaymentAccounts?.Where(x => x.Role == "RATE_HOLDER")?.FirstOrDefault();

                // A missing RATE_HOLDER entry falls to the else branch, which locks the row to
                // built-in numbers.
                if (rateholder != null)
                {
                    // The stored number is matched against both modes' built-in numbers. A Test
                    // account saved with the Production number therefore still counts as built-in,
                    // and SetRateHolderStatus then refills the row with the current mode's values.
                    bool useDS = false;

                    // Check if the RATE_HOLDER is WeltaZo API Account Number for the current API Mode.
                    if (rateholder.AccountNumber == _apiInfoTest.DSAPIAccountNumbers.RateHolder.AccountNumber ||
                        rateholder.AccountNumber == _apiInfoProd.DSAPIAccountNumbers.RateHolder.AccountNumber)
                    {
                        useDS = true;
                    }

                    // Sets which rate-holder fields are enabled. The LoadAccountProperties call
                    // below may replace their text but leaves this enabled state alone.
                    SetRateHolderStatus(APIMode, useDS);
                }
                else
                {
                    // There are no APIPaymentAccounts to use the DS. Use the Default Account Numbers.
                    SetRateHolderStatus(APIMode, true);
                }

                // Load the actual account properties now and possibly overwriting the RATE_HOLDER
                LoadAccountProperties(properties);
                // Selecting ConfigurationMode in code does not raise its change event, so the
                // handler is called directly to show the fieldsets that match the loaded mode.
                ConfigurationMode_SelectedIndexChanged(sender, e);
            }

            // Both query values must be present. An outcome message arrives through the request
            // rather than from a handler in this control.
            if (!String.IsNullOrEmpty(Request["transId"]) && !String.IsNullOrEmpty(Request["transMsg"]))
            {
                TransactionResult.Visible = true;

                // The message is decoded, then HTML-encoded before FormatMessage, so markup in the
                // query string is shown as text.
                string outcomeText = FormHelper.FormatMessage(HttpUtility.HtmlEncode(DecodeTransactionMessage(Request["transMsg"])));
                TransactionResult.Text = outcomeText;
                // The colour is chosen from the formatted text. For example, a message containing
                // "Connection Successful." turns DodgerBlue.
                TransactionResult.ForeColor = ColourFromTransMsg(outcomeText);
            }

            // The platform row is editable only when the UspsEnablePlatformControls app setting
            // parses as true; otherwise this code leaves those controls as declared.
            if (EnablePlatformControls)
            {
                // Enable the Platform
                txtPLATFORMCRID.Enabled = true;
                txtPLATFORMMID.Enabled = true;
                txtPLATFORMManifestMID.Enabled = true;
                ddlPLATFORMAccountType.Enabled = true;
                txtPLATFORMAccountNumber.Enabled = true;
                txtPLATFORMPermitNumber.Enabled = true;
                txtPLATFORMPermitZipCode.Enabled = true;
            }
        }
        #endregion

        #region interface: AccountPropertiesUserControl

        /// <summary>
        /// Checks only the fields of the selected configuration mode and sets the individual
        /// validators plus the control-wide IsValid. In API mode it returns early once the account
        /// checks fail; in eVS mode every rule runs, and a later failing rule in the same validator
        /// replaces an earlier message.
        /// </summary>
        public override void Validate()
        {
            // Starts valid; each failing rule below turns it off, and no rule turns it back on.
            IsValid = true;

            // API mode validates the entry address and payment accounts; any other mode uses the
            // eVS rules in the else branch.
            if (ConfigurationMode.SelectedValue == "USPSAPI")
            {
                // Do Entry Address Validation
                EntryAddressValidator.IsValid = true;
                // Resets the entry-address validator on each call so a previously failed message
                // does not linger once fixed.
                EntryAddressValidator.Text = "";

                // Entry Postal Code - If entered all entry name and address fields must be filled.
                // Contact Name — Must include bothe first and last name.
                if (EntryZipTextBox.Text != "")
                {
                    // Entry zip acts as the switch: with an empty zip none of the entry fields are
                    // required. With a zip, all five of city, state, address, contact name and
                    // company must be non-empty.
                    if (EntryCityTextBox.Text == "" || EntryStateTextBox.Text == "" || EntryAddressTextBox.Text == "" || EntryContactNameTextBox.Text == "" || EntryCompanyNameTextBox.Text == "")
                    {
                        EntryAddressValidator.IsValid = false;
                        EntryAddressValidator.Text = "If Entry Zip code is entered all other Entry Address fields should be entered.";
                        IsValid = false;
                    }

                    // the entry name must have been parsed into a first and last name
                    if (SplitContactName(EntryContactNameTextBox.Text, " ", out string firstName, out string lastName))
                    {
                        // but do they make sense - are either blank
                        if (0 == firstName.Length || 0 == lastName.Length)
                        {
                            // A trailing space, as in "Jane ", splits into "Jane" and an empty
                            // last name and fails here.
                            EntryAddressValidator.IsValid = false;
                            // This replaces the message set by the missing-field check above, so
                            // only the name message shows when both fail.
                            EntryAddressValidator.Text = "Contact name should include both first name and last name.";
                            IsValid = false;
                        }
                    }
                    else
                    {
                        // in this scenario a single-word name was entered
                        EntryAddressValidator.IsValid = false;
                        EntryAddressValidator.Text = "Contact name should include both first name and last name.";
                        IsValid = false;
                    }
                }

                // We only require the ACCOUNT NUMBER, CRID, MID as all other values are set and default by the system.
                ApiAccountsValidator.IsValid = true;
                // Reset before the checks, since the messages below are built up in this
                // validator's Text.
                ApiAccountsValidator.Text = "";
                // The row holding the account message is hidden unless a check below fails.
                ApiValidatorRow.Visible = false;

                // Uses assignment rather than append, so it always starts the message; the later
                // checks append to it.
                if (0 == txtPAYERAccountNumber.Text.Length)
                    ApiAccountsValidator.Text = "PAYER Account Number is required.";

                // Only the length is checked, 2 to 18 characters. For example, a one-character
                // CRID adds this message.
                if (txtPAYERCRID.Text.Length < 2 || txtPAYERCRID.Text.Length > 18)
                    ApiAccountsValidator.Text += "PAYER CRID must be min. 2 max. 18 digits.";

                if (txtLABEL_OWNERCRID.Text.Length < 2 || txtLABEL_OWNERCRID.Text.Length > 18)
                    ApiAccountsValidator.Text += "LABEL_OWNER CRID must be min. 2 max. 18 digits.";

                // LABEL_OWNER MID and Manifest MID must each be 6 to 9 characters long; for
                // example, a five-character MID fails.
                if (txtLABEL_OWNERMID.Text.Length < 6 || txtLABEL_OWNERMID.Text.Length > 9)
                    ApiAccountsValidator.Text += "LABEL_OWNER MID must be min. 6 max. 9 digits.";

                if (txtLABEL_OWNERManifestMID.Text.Length < 6 || txtLABEL_OWNERManifestMID.Text.Length > 9)
                    ApiAccountsValidator.Text += "LABEL_OWNER Manifest MID must be min. 6 max. 9 digits.";

                // Other Account Number are not required because we can still use their CRID.

                if (ApiAccountsValidator.Text != "")
                {
                    // Any appended message marks the form invalid. The return skips nothing
                    // further because the API branch ends here.
                    ApiValidatorRow.Visible = true;
                    ApiAccountsValidator.IsValid = false;
                    IsValid = false;
                    return;
                }
            }
            else
            {
                // Perform Validation for eVS accounts only

                // verify that the mailer id is just numbers
                if (!Regex.IsMatch(MailerIdTextBox.Text, @"^[0-9]+$"))
                {
                    MailerIdTextBoxValid.IsValid = false;
                    MailerIdTextBoxValid.Text = "Mailer ID must only contain numbers 0-9";
                    IsValid = false;
                }

                // Enum.Parse on the item text (ignoring case) throws if the text is not a
                // UspsTrackingNumberMode name.
                UspsTrackingNumberMode trackingMode = (UspsTrackingNumberMode)Enum.Parse(typeof(UspsTrackingNumberMode), trackingNumberModeDropDown.SelectedItem.Text, true);

                // Public mode requires a 6- or 9-digit mailer ID and master mailer ID, and a
                // permit holder company, city, state and zip.
                if (trackingMode == UspsTrackingNumberMode.Public)
                {
                    if (MailerIdTextBox.Text.Length != 6 && MailerIdTextBox.Text.Length != 9)
                    {
                        MailerIdTextBoxValid.IsValid = false;
                        MailerIdTextBoxValid.Text = "Mailer ID must be 6 digits or 9 digits";
                        IsValid = false;
                    }

                    // For example, "912345678" passes, while "812345678" is rejected even though
                    // it has nine digits.
                    if (MailerIdTextBox.Text.Length == 9 && !MailerIdTextBox.Text.StartsWith("9"))
                    {
                        MailerIdTextBoxValid.IsValid = false;
                        MailerIdTextBoxValid.Text = "9 digit Mailer ID must start with '9'";
                        IsValid = false;
                    }

                    // The master mailer ID is checked for length and a leading 9 only; it has no
                    // digits-only check.
                    if (MasterMailerID.Text.Length != 6 && MasterMailerID.Text.Length != 9)
                    {
                        MasterMailerIDValidator.IsValid = false;
                        MasterMailerIDValidator.Text = "Mailer ID must be 6 digits or 9 digits";
                        IsValid = false;
                    }

                    if (MasterMailerID.Text.Length == 9 && !MasterMailerID.Text.StartsWith("9"))
                    {
                        MasterMailerIDValidator.IsValid = false;
                        MasterMailerIDValidator.Text = "9 digit Mailer ID must start with '9'";
                        IsValid = false;
                    }

                    // Trim makes a whitespace-only entry count as empty. These permit checks set
                    // IsValid on the validator but leave its Text as it was.
                    if (string.IsNullOrEmpty(PermitCompanyTextBox.Text.Trim()))
                    {
                        PermitCompanyValidator.IsValid = false;
                        IsValid = false;
                    }

                    if (string.IsNullOrEmpty(PermitCityTextBox.Text.Trim()))
                    {
                        PermitCityValidator.IsValid = false;
                        IsValid = false;
                    }

                    if (string.IsNullOrEmpty(PermitStateTextBox.Text.Trim()))
                    {
                        PermitStateValidator.IsValid = false;
                        IsValid = false;
                    }

                    if (string.IsNullOrEmpty(PermitZipTextBox.Text.Trim()))
                    {
                        PermitZipValidator.IsValid = false;
                        IsValid = false;
                    }
                }

                // In Managed mode, the sequence lengths depend on the mailer ID length, so that
                // mailer ID plus sequence always totals 16 digits. A mailer ID of any other length
                // fails above and skips the sequence checks.
                if (trackingMode == UspsTrackingNumberMode.Managed)
                {
                    if (MailerIdTextBox.Text.Length != 6 && MailerIdTextBox.Text.Length != 9)
                    {
                        MailerIdTextBoxValid.IsValid = false;
                        MailerIdTextBoxValid.Text = "Mailer ID must be 6 digits or 9 digits";
                        IsValid = false;
                    }

                    // 6-digit mailer ID: begin and end must be exactly 10 digits, and current at
                    // most 10. For example, "0000000001" through "0099999999" with current "42"
                    // passes.
                    if (MailerIdTextBox.Text.Length == 6)
                    {
                        if (SequenceNumberBeginTextBox.Text.Length != 10)
                        {
                            SequenceNumberBeginTextBoxValid.IsValid = false;
                            SequenceNumberBeginTextBoxValid.Text = "Begin sequence must be 10 digits";
                            IsValid = false;
                        }
                        // Current may be shorter than begin and end, so an empty current value
                        // also passes.
                        if (SequenceNumberCurrentTextBox.Text.Length > 10)
                        {
                            SequenceNumberCurrentTextBoxValid.IsValid = false;
                            SequenceNumberCurrentTextBoxValid.Text = "Current sequence must be 10 digits or less";
                            IsValid = false;
                        }
                        if (SequenceNumberEndTextBox.Text.Length != 10)
                        {
                            SequenceNumberEndTextBoxValid.IsValid = false;
                            SequenceNumberEndTextBoxValid.Text = "End sequence must be 10 digits";
                            IsValid = false;
                        }
                    }

                    // 9-digit mailer ID: it must start with 9, and begin and end must be exactly 7
                    // digits, with current at most 7.
                    if (MailerIdTextBox.Text.Length == 9)
                    {
                        if (!MailerIdTextBox.Text.StartsWith("9"))
                        {
                            MailerIdTextBoxValid.IsValid = false;
                            MailerIdTextBoxValid.Text = "9 digit Mailer ID must start with '9'";
                            IsValid = false;
                        }
                        if (SequenceNumberBeginTextBox.Text.Length != 7)
                        {
                            SequenceNumberBeginTextBoxValid.IsValid = false;
                            SequenceNumberBeginTextBoxValid.Text = "Begin sequence must be 7 digits";
                            IsValid = false;
                        }
                        if (SequenceNumberCurrentTextBox.Text.Length > 7)
                        {
                            SequenceNumberCurrentTextBoxValid.IsValid = false;
                            SequenceNumberCurrentTextBoxValid.Text = "Current sequence must be 7 digits or less";
                            IsValid = false;
                        }
                        if (SequenceNumberEndTextBox.Text.Length != 7)
                        {
                            SequenceNumberEndTextBoxValid.IsValid = false;
                            SequenceNumberEndTextBoxValid.Text = "End sequence must be 7 digits";
                            IsValid = false;
                        }
                    }
                }

                // Barcoded mode accepts only a 9-digit mailer ID and 8-digit begin and end
                // sequences, with current at most 8. It does not check the leading 9.
                if (trackingMode == UspsTrackingNumberMode.Barcoded)
                {
                    if (MailerIdTextBox.Text.Length != 9)
                    {
                        MailerIdTextBoxValid.IsValid = false;
                        MailerIdTextBoxValid.Text = "Mailer ID must be 9 digits";
                        IsValid = false;
                    }
                    if (SequenceNumberBeginTextBox.Text.Length != 8)
                    {
                        SequenceNumberBeginTextBoxValid.IsValid = false;
                        SequenceNumberBeginTextBoxValid.Text = "Begin sequence must be 8 digits";
                        IsValid = false;
                    }
                    if (SequenceNumberCurrentTextBox.Text.Length > 8)
                    {
                        SequenceNumberCurrentTextBoxValid.IsValid = false;
                        SequenceNumberCurrentTextBoxValid.Text = "Current sequence must be 8 digits or less";
                        IsValid = false;
                    }
                    if (SequenceNumberEndTextBox.Text.Length != 8)
                    {
                        SequenceNumberEndTextBoxValid.IsValid = false;
                        SequenceNumberEndTextBoxValid.Text = "End sequence must be 8 digits";
                        IsValid = false;
                    }
                }

                // The ID code is optional; when present it must be exactly four digits, so "0123"
                // passes and "123" fails.
                if (IDCodeTextBox.Text.Length > 0 && !IsOnlyDigits(IDCodeTextBox.Text, 4))
                {
                    IDCodeTextBoxValid.IsValid = false;
                    IDCodeTextBoxValid.Text = "When present must be four digits";
                    IsValid = false;
                }
            }
        }

        /// <summary>
        /// Splits a contact name into first and last parts. It returns false when the splitter does
        /// not occur; otherwise the last piece becomes the last name and all earlier pieces, joined
        /// with spaces, become the first name.
        /// </summary>
        private static bool SplitContactName(string contactName, string splitter, out string fn, out string ln)
        {
            fn = string.Empty;
            ln = string.Empty;

            // A null or empty splitter falls back to a single space.
            if (string.IsNullOrEmpty(splitter))
            {
                // then default to a space
                splitter = " ";
            }

            // Presence is tested with the whole splitter string, but the split below uses only its
            // first character.
            if (contactName.IndexOf(splitter) <= -1)
            {
                return false;
            }

            // Do a split
            string[] nameParts = contactName.Split(splitter.ToCharArray()[0]);
            // Two pieces map directly: "John Smith" gives "John" and "Smith".
            if (nameParts.Length == 2)
            {
                fn = nameParts[0];
                ln = nameParts[1];
            }
            else
            {
                // if more than just first name, then assume last name of given
                fn = string.Join(" ", nameParts.Take(nameParts.Length - 1));
                // For example, "Mary Ann Lee" gives "Mary Ann" and "Lee". "John  Smith" with two
                // spaces splits into "John", "" and "Smith", giving first name "John " and last
                // name "Smith".
                ln = nameParts.Last();
            }

            return true;
        }

        /// <summary>
        /// Returns true when the value has exactly the given length and every character is a digit.
        /// An empty or null value returns false.
        /// </summary>
        protected bool IsOnlyDigits(string value, int length)
        {
            if (!String.IsNullOrEmpty(value) && value.Length == length)
            {
                // The digit test reads the ID code text box directly; the only caller in this
                // control passes that same text.
                return IDCodeTextBox.Text.All(x => char.IsDigit(x));
            }

            return false;
        }

        /// <summary>
        /// Builds a new PosAccountProperties from the current control values, including both the
        /// eVS fields and the USPS API fields whichever mode is selected. The payment accounts are
        /// added last.
        /// </summary>
        public override object GetAccountProperties()
        {
            PosAccountProperties info = new PosAccountProperties();

            // Throws if the selected text is not a UspsTrackingNumberMode name; the list is filled
            // with enum names, so the bound items always parse.
            info.TrackingNumberMode = (UspsTrackingNumberMode)Enum.Parse(typeof(UspsTrackingNumberMode), trackingNumberModeDropDown.SelectedItem.Text, true);
            // The mailer ID box is stored as DUNSNumber, the same mapping LoadAccountProperties
            // reverses.
            info.DUNSNumber = MailerIdTextBox.Text;
            info.ElectronicDCR = ElectronicDCRCheckBox.Checked;
            info.EntryContactName = EntryContactNameTextBox.Text;
            info.EntryCompanyName = EntryCompanyNameTextBox.Text;
            info.EntryAddress = EntryAddressTextBox.Text;
            info.EntryCity = EntryCityTextBox.Text;
            info.EntryState = EntryStateTextBox.Text;
            info.EntryZip = EntryZipTextBox.Text;
            info.FtpLogin = FtpLoginTextBox.Text;
            info.FtpPassword = FtpPasswordTextBox.Text;
            info.FtpServerName = FtpServerNameTextBox.Text;
            info.IDCode = IDCodeTextBox.Text;
            info.InvoiceBegin = InvoiceBeginTextBox.Text;
            info.InvoiceCurrent = InvoiceCurrentTextBox.Text;
            info.InvoiceEnd = InvoiceEndTextBox.Text;
            info.Manifested = ManifestedTextBox.Checked;
            info.PrintPostageOnLabel = PrintPostageOnLabelCheckBox.Checked;
            info.CustomerRegistrationID = CustomerRegistrationTextBox.Text;
            info.PermitCity = PermitCityTextBox.Text;
            info.PermitCompany = PermitCompanyTextBox.Text;
            info.PermitAddress = PermitAddressTextBox.Text;
            info.PermitState = PermitStateTextBox.Text;
            info.PermitZip = PermitZipTextBox.Text;
            info.PermitPhone = PermitPhoneTextBox.Text;
            info.PermitEmail = PermitEmailTextBox.Text;
            info.ReferenceField = ReferenceFieldDropDownList.SelectedValue;
            info.SequenceNumberBegin = SequenceNumberBeginTextBox.Text;
            info.SequenceNumberCurrent = SequenceNumberCurrentTextBox.Text;
            info.SequenceNumberEnd = SequenceNumberEndTextBox.Text;
            info.LabelRef1Text = labelRefText1TextBox.Text;
            info.LabelRef1Field = labelRef1DropDownList.SelectedValue;
            info.LabelRef2Text = labelRefText2TextBox.Text;
            info.LabelRef2Field = labelRef2DropDownList.SelectedValue;
            info.LabelRef3Text = labelRefText3TextBox.Text;
            info.LabelRef3Field = labelRef3DropDownList.SelectedValue;
            info.AgentPhone = AgentPhone.Text;
            info.AgentCompany = AgentCompany.Text;
            info.AgentAddress = AgentAddress.Text;
            info.AgentCity = AgentCity.Text;
            info.AgentState = AgentState.Text;
            info.AgentZip = AgentZip.Text;
            info.AgentCRID = AgentCRID.Text;
            info.PreparedForPhone = PreparedForPhone.Text;
            info.PreparedForCompany = PreparedForCompany.Text;
            info.PreparedForAddress = PreparedForAddress.Text;
            info.PreparedForCity = PreparedForCity.Text;
            info.PreparedForState = PreparedForState.Text;
            info.PreparedForZip = PreparedForZip.Text;
            info.PreparedForCRID = PreparedForCRID.Text;
            info.MasterMailerID = MasterMailerID.Text;
            // The postage type, barcode construct and PDX mode are parsed from the item text,
            // matching how InitReferenceLists binds their enum values.
            info.PostageType = (UspsPostageType)Enum.Parse(typeof(UspsPostageType), PostageType.SelectedItem.Text, true);
            info.BarcodeConstruct = (UspsBarcodeConstruct)Enum.Parse(typeof(UspsBarcodeConstruct), IMpbConstruct.SelectedItem.Text, true);
            info.CustomizedRateContractNumber = ContractNumber.Text;
            info.PdxMode = (UspsPdxMode)Enum.Parse(typeof(UspsPdxMode), PdxMode.SelectedItem.Text, true);
            info.CostCenterRefField = CostCenterRef.SelectedValue;
            info.CustomerRef2Field = ReferenceField2DropDownList.SelectedValue;

            // USPS API details
            info.ConfigurationMode = (UspsConfigurationMode)Enum.Parse(typeof(UspsConfigurationMode), ConfigurationMode.SelectedItem.Value, true);
            info.IgnoreBadAddress = IgnoreBadAddress.Checked;
            // The configuration mode, facility type and transaction mode are parsed from the item
            // value rather than the text; enum-bound items carry the enum name in both.
            info.DestinationEntryFacilityType = (UspsDestinationEntryFacilityType)Enum.Parse(typeof(UspsDestinationEntryFacilityType), DestinationEntryFacilityType.SelectedItem.Value, true);
            info.TransactionMode = (AccountType)Enum.Parse(typeof(AccountType), TransactionMode.SelectedItem.Value, true);
            info.OverwriteMailDate = OverwriteMailDate.Checked;

            // Fills ApiPaymentAccounts from the role rows, replacing whatever the new object held.
            SetApiPaymentAccounts(info);

            return info;
        }

        #endregion

        #region Setup

        /// <summary>
        /// Reads the six role rows into PosAccountApiPaymentInfo records. A role is kept only when
        /// at least one of its text boxes is non-empty, and the result replaces
        /// account.ApiPaymentAccounts in role order.
        /// </summary>
        private void SetApiPaymentAccounts(PosAccountProperties account)
        {
            var accounts = new List<PosAccountApiPaymentInfo>();

            var roles = new List<string>();
            roles.Add("PAYER");
            roles.Add("LABEL_OWNER");
            roles.Add("RATE_HOLDER");
            roles.Add("SHIPPER");
            roles.Add("MAIL_OWNER");
            roles.Add("PLATFORM");

            // ensure we have are scanning for controls within the right fieldset
            Control fieldSetContainer = FindControl("FieldSetApiAccounts");
            // Falls back to searching the user control itself if the fieldset is not found under
            // that ID.
            if (fieldSetContainer == null)
            {
                fieldSetContainer = this;
            }

            // The role names here must match both the control IDs and the Role strings Page_Load
            // looks up, such as "RATE_HOLDER".
            foreach (var role in roles)
            {
                var newAccount = new PosAccountApiPaymentInfo();
                // Tracks whether any text field for this role was filled. An all-empty row is left
                // out entirely rather than saved as a blank record.
                bool bInitAccount = false;

                TextBox textbox = (TextBox)fieldSetContainer.FindControl($"txt{role}CRID");
                if (textbox != null && !string.IsNullOrEmpty(textbox.Text))
                {
                    newAccount.CRID = textbox.Text;
                    bInitAccount = true;
                }

                textbox = (TextBox)fieldSetContainer.FindControl($"txt{role}MID");
                if (textbox != null && !string.IsNullOrEmpty(textbox.Text))
                {
                    newAccount.MID = textbox.Text;
                    bInitAccount = true;
                }

                textbox = (TextBox)fieldSetContainer.FindControl($"txt{role}ManifestMID");
                if (textbox != null && !string.IsNullOrEmpty(textbox.Text))
                {
                    newAccount.ManifestMID = textbox.Text;
                    bInitAccount = true;
                }

                DropDownList ddlAccountType = (DropDownList)fieldSetContainer.FindControl($"ddl{role}AccountType");
                // The account type is copied whenever the list exists, but on its own it does not
                // mark the role as filled.
                if (ddlAccountType != null)
                {
                    newAccount.AccountType = ddlAccountType.SelectedItem.Value;
                }

                textbox = (TextBox)fieldSetContainer.FindControl($"txt{role}AccountNumber");
                if (textbox != null && !string.IsNullOrEmpty(textbox.Text))
                {
                    newAccount.AccountNumber = textbox.Text;
                    bInitAccount = true;
                }

                textbox = (TextBox)fieldSetContainer.FindControl($"txt{role}PermitNumber");
                if (textbox != null && !string.IsNullOrEmpty(textbox.Text))
                {
                    newAccount.PermitNumber = textbox.Text;
                    bInitAccount = true;
                }

                textbox = (TextBox)fieldSetContainer.FindControl($"txt{role}PermitZipCode");
                if (textbox != null && !string.IsNullOrEmpty(textbox.Text))
                {
                    newAccount.PermitZipCode = textbox.Text;
                    bInitAccount = true;
                }

                // For example, if only txtSHIPPERCRID has text, one SHIPPER record is added with
                // just CRID and AccountType set.
                if (bInitAccount)
                {
                    newAccount.Role = role;
                    accounts.Add(newAccount);
                }
            }

            // Becomes an empty array, not null, when no role has any text.
            account.ApiPaymentAccounts = accounts.ToArray();
        }
        /// <summary>
        /// Copies stored values into the controls, mirroring GetAccountProperties field for field,
        /// then fills each role row from ApiPaymentAccounts. It must run after the lists are bound,
        /// since several steps select items by value or text.
        /// </summary>
        private void LoadAccountProperties(PosAccountProperties account)
        {
            // The tracking mode uses SetListSelectionByValue, unlike the other lists, which use
            // the value-or-text helper.
            FormHelper.SetListSelectionByValue(trackingNumberModeDropDown, account.TrackingNumberMode.ToString());
            MailerIdTextBox.Text = account.DUNSNumber;
            // Convert.ToBoolean turns a null string or null object into false, so an unset flag
            // leaves the box unchecked.
            ElectronicDCRCheckBox.Checked = Convert.ToBoolean(account.ElectronicDCR);
            EntryContactNameTextBox.Text = account.EntryContactName;
            EntryCompanyNameTextBox.Text = account.EntryCompanyName;
            EntryAddressTextBox.Text = account.EntryAddress;
            EntryCityTextBox.Text = account.EntryCity;
            EntryStateTextBox.Text = account.EntryState;
            EntryZipTextBox.Text = account.EntryZip;
            FtpLoginTextBox.Text = account.FtpLogin;
            FtpPasswordTextBox.Text = account.FtpPassword;
            FtpServerNameTextBox.Text = account.FtpServerName;
            IDCodeTextBox.Text = account.IDCode;
            InvoiceBeginTextBox.Text = account.InvoiceBegin;
            InvoiceCurrentTextBox.Text = account.InvoiceCurrent;
            InvoiceEndTextBox.Text = account.InvoiceEnd;
            ManifestedTextBox.Checked = Convert.ToBoolean(account.Manifested);
            PrintPostageOnLabelCheckBox.Checked = Convert.ToBoolean(account.PrintPostageOnLabel);
            CustomerRegistrationTextBox.Text = account.CustomerRegistrationID;
            PermitCityTextBox.Text = account.PermitCity;
            PermitCompanyTextBox.Text = account.PermitCompany;
            PermitAddressTextBox.Text = account.PermitAddress;
            PermitStateTextBox.Text = account.PermitState;
            PermitZipTextBox.Text = account.PermitZip;
            PermitPhoneTextBox.Text = account.PermitPhone;
            PermitEmailTextBox.Text = account.PermitEmail;
            FormHelper.SetListSelectionByValueOrText(ReferenceFieldDropDownList, account.ReferenceField);
            SequenceNumberBeginTextBox.Text = account.SequenceNumberBegin;
            SequenceNumberCurrentTextBox.Text = account.SequenceNumberCurrent;
            SequenceNumberEndTextBox.Text = account.SequenceNumberEnd;
            labelRefText1TextBox.Text = account.LabelRef1Text;
            // Assigning SelectedValue directly needs the stored field to be one of the bound
            // values, where an empty value matches the None item.
            labelRef1DropDownList.SelectedValue = account.LabelRef1Field;
            labelRefText2TextBox.Text = account.LabelRef2Text;
            labelRef2DropDownList.SelectedValue = account.LabelRef2Field;
            labelRefText3TextBox.Text = account.LabelRef3Text;
            labelRef3DropDownList.SelectedValue = account.LabelRef3Field;
            AgentPhone.Text = account.AgentPhone;
            AgentCompany.Text = account.AgentCompany;
            AgentAddress.Text = account.AgentAddress;
            AgentCity.Text = account.AgentCity;
            AgentState.Text = account.AgentState;
            AgentZip.Text = account.AgentZip;
            AgentCRID.Text = account.AgentCRID;
            PreparedForPhone.Text = account.PreparedForPhone;
            PreparedForCompany.Text = account.PreparedForCompany;
            PreparedForAddress.Text = account.PreparedForAddress;
            PreparedForCity.Text = account.PreparedForCity;
            PreparedForState.Text = account.PreparedForState;
            PreparedForZip.Text = account.PreparedForZip;
            PreparedForCRID.Text = account.PreparedForCRID;
            MasterMailerID.Text = account.MasterMailerID;
            FormHelper.SetListSelectionByValueOrText(PostageType, account.PostageType.ToString());
            FormHelper.SetListSelectionByValueOrText(IMpbConstruct, account.BarcodeConstruct.ToString());
            ContractNumber.Text = account.CustomizedRateContractNumber;
            FormHelper.SetListSelectionByValueOrText(PdxMode, account.PdxMode.ToString());
            FormHelper.SetListSelectionByValueOrText(CostCenterRef, account.CostCenterRefField);
            FormHelper.SetListSelectionByValueOrText(ReferenceField2DropDownList, account.CustomerRef2Field);

            // USPS API details
            FormHelper.SetListSelectionByValueOrText(ConfigurationMode, account.ConfigurationMode.ToString());
            // Null converts to false here as with the other flags.
            IgnoreBadAddress.Checked = Convert.ToBoolean(account.IgnoreBadAddress);
            FormHelper.SetListSelectionByValueOrText(DestinationEntryFacilityType, account.DestinationEntryFacilityType.ToString());
            // Selecting the stored transaction mode keeps the list in step with APIMode, which
            // Page_Load took from the same property.
            FormHelper.SetListSelectionByValueOrText(TransactionMode, account.TransactionMode.ToString());
            OverwriteMailDate.Checked = Convert.ToBoolean(account.OverwriteMailDate);

            // With no stored accounts, the role rows keep whatever the defaults or posted values
            // put there.
            if (account.ApiPaymentAccounts != null && account.ApiPaymentAccounts.Length > 0)
            {
                foreach (var apiAccount in account.ApiPaymentAccounts)
                {
                    // Lookup here uses this control's FindControl, while SetApiPaymentAccounts
                    // searches inside the FieldSetApiAccounts container. Roles without matching
                    // controls are skipped.
                    TextBox textbox = (TextBox)FindControl($"txt{apiAccount.Role}CRID");
                    if (textbox != null)
                    {
                        textbox.Text = apiAccount.CRID.ToString();
                    }

                    textbox = (TextBox)FindControl($"txt{apiAccount.Role}MID");
                    if (textbox != null)
                    {
                        textbox.Text = apiAccount.MID.ToString();
                    }

                    textbox = (TextBox)FindControl($"txt{apiAccount.Role}ManifestMID");
                    if (textbox != null)
                    {
                        textbox.Text = apiAccount.ManifestMID.ToString();
                    }

                    DropDownList dropDownBox = (DropDownList)FindControl($"ddl{apiAccount.Role}AccountType");
                    if (dropDownBox != null)
                    {
                        FormHelper.SetListSelectionByValueOrText(dropDownBox, apiAccount.AccountType.ToString());
                    }

                    textbox = (TextBox)FindControl($"txt{apiAccount.Role}AccountNumber");
                    if (textbox != null)
                    {
                        textbox.Text = apiAccount.AccountNumber.ToString();
                    }

                    textbox = (TextBox)FindControl($"txt{apiAccount.Role}PermitNumber");
                    if (textbox != null)
                    {
                        textbox.Text = apiAccount.PermitNumber.ToString();
                    }

                    textbox = (TextBox)FindControl($"txt{apiAccount.Role}PermitZipCode");
                    if (textbox != null)
                    {
                        textbox.Text = apiAccount.PermitZipCode.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Fills every drop-down on the form. Page_Load calls it only on the first request, before
        /// InitializeTrackingMode, which reads the tracking list.
        /// </summary>
        protected void InitReferenceLists()
        {
            trackingNumberModeDropDown.Items.Clear();
            // The tracking-number list is given the Public item alone, so on first load
            // InitializeTrackingMode takes its Public branch.
            trackingNumberModeDropDown.Items.Add(UspsTrackingNumberMode.Public.ToString());

            var referenceLists = new[]
                {
                    ReferenceFieldDropDownList,
                    ReferenceField2DropDownList,
                    CostCenterRef,
                    labelRef1DropDownList,
                    labelRef2DropDownList,
                    labelRef3DropDownList,
                };

            // All six reference lists get the same sorted fields with a None entry at index 0.
            foreach (var referenceList in referenceLists)
            {
                referenceList.Items.Clear();
                referenceList.Items.AddRange(AvailableReferenceFields());
                // None has an empty value, which is what gets saved when no reference field is
                // chosen.
                referenceList.Items.Insert(0, None);
            }

            // Binding an enum value array without text or value fields gives each item the enum
            // name as both text and value, which is what the Enum.Parse calls rely on.
            PostageType.DataSource = Enum.GetValues(typeof(UspsPostageType));
            PostageType.DataBind();

            PdxMode.DataSource = Enum.GetValues(typeof(UspsPdxMode));
            PdxMode.DataBind();

            IMpbConstruct.DataSource = Enum.GetValues(typeof(UspsBarcodeConstruct));
            IMpbConstruct.DataBind();

            ConfigurationMode.DataSource = Enum.GetValues(typeof(UspsConfigurationMode));
            ConfigurationMode.DataBind();

            DestinationEntryFacilityType.DataSource = Enum.GetValues(typeof(UspsDestinationEntryFacilityType));
            DestinationEntryFacilityType.DataBind();

            TransactionMode.DataSource = Enum.GetValues(typeof(AccountType));
            TransactionMode.DataBind();
        }

        /// <summary>
        /// Each item shows a field name and carries a table.column value such as
        /// "rstOrders.OrderNumber". Sorting by text means, for example, "FromReference" lists
        /// before "InternalShipmentNumber".
        /// </summary>
        protected ListItem[] AvailableReferenceFields()
        {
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
                    new ListItem("PackageNumber", "rstPackages.PackageNumber"),
                    new ListItem("Packer", "rstPackages.Packer"),
                    new ListItem("Picker", "rstPackages.Picker"),
                    new ListItem("ReferenceP1", "rstPackages.ReferenceP1"),
                    new ListItem("ReferenceP2", "rstPackages.ReferenceP2"),
                    new ListItem("Shipper", "rstPackages.Shipper"),
                }.OrderBy(x => x.Text)
                .ToArray();
        }

        /// <summary>
        /// Returns a new item on every read, so each list gets its own None instance.
        /// </summary>
        protected ListItem None
        {
            get { return new ListItem("None", string.Empty); }
        }

        /// <summary>
        /// Re-applies the enabled state whenever the tracking mode changes on postback.
        /// </summary>
        protected void trackingNumberModeDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitializeTrackingMode();
        }

        /// <summary>
        /// Enables the fields that apply to the selected tracking mode and disables the rest.
        /// Public mode uses the postage, barcode, PDX and reference settings; every other mode uses
        /// manifest, DCR, sequence and FTP settings.
        /// </summary>
        protected void InitializeTrackingMode()
        {
            var trackingNumberMode = (UspsTrackingNumberMode)Enum.Parse(typeof(UspsTrackingNumberMode), trackingNumberModeDropDown.SelectedItem.Text, true);
            // Throws if the selected text is not a UspsTrackingNumberMode name, as in Validate.
            if (trackingNumberMode == UspsTrackingNumberMode.Public)
            {
                CostCenterRef.Enabled = true;
                PostageType.Enabled = true;
                ContractNumber.Enabled = true;
                IMpbConstruct.Enabled = true;
                PdxMode.Enabled = true;
                ReferenceField2DropDownList.Enabled = true;

                // In Public mode, manifest, printing, DCR, sequence and FTP inputs are switched
                // off.
                ManifestedTextBox.Enabled = false;
                PrintPostageOnLabelCheckBox.Enabled = false;
                ElectronicDCRCheckBox.Enabled = false;
                SequenceNumberBeginTextBox.Enabled = false;
                SequenceNumberCurrentTextBox.Enabled = false;
                SequenceNumberEndTextBox.Enabled = false;

                FtpServerNameTextBox.Enabled = false;
                FtpLoginTextBox.Enabled = false;
                FtpPasswordTextBox.Enabled = false;
            }
            else
            {
                // Any non-Public mode reverses the Public settings exactly.
                CostCenterRef.Enabled = false;
                PostageType.Enabled = false;
                IMpbConstruct.Enabled = false;
                ContractNumber.Enabled = false;
                PdxMode.Enabled = false;
                ReferenceField2DropDownList.Enabled = false;

                ManifestedTextBox.Enabled = true;
                PrintPostageOnLabelCheckBox.Enabled = true;
                ElectronicDCRCheckBox.Enabled = true;
                SequenceNumberBeginTextBox.Enabled = true;
                SequenceNumberCurrentTextBox.Enabled = true;
                SequenceNumberEndTextBox.Enabled = true;

                FtpServerNameTextBox.Enabled = true;
                FtpLoginTextBox.Enabled = true;
                FtpPasswordTextBox.Enabled = true;
            }
        }

        #endregion

        #region Pdx

        /// <summary>
        /// Picks a display colour from message text. Red is the default for null, empty or
        /// unrecognized text; "Successful" gives DodgerBlue and "incomplete" gives LightBlue, both
        /// matched ignoring case.
        /// </summary>
        protected Color ColourFromTransMsg(string message)
        {
            Color pdxColour = Color.Red;

            if (!string.IsNullOrEmpty(message))
            {
                // "Successful" is tested first, so a message containing both words is shown
                // DodgerBlue.
                if (0 <= message.IndexOf("Successful", StringComparison.OrdinalIgnoreCase))
                {
                    pdxColour = Color.DodgerBlue;
                }
                else if (0 <= message.IndexOf("incomplete", StringComparison.OrdinalIgnoreCase))
                {
                    pdxColour = Color.LightBlue;
                }
            }

            return pdxColour;
        }

        /// <summary>
        /// Asks the service to ping PDX in the selected mode and reports the outcome through a
        /// client-side script rather than the TransactionResult label. Success is reported only
        /// when the response has no messages and Result is true.
        /// </summary>
        protected void TestPdxConnectionButton_Click(object sender, EventArgs e)
        {
            // The guard means nothing runs while the button is disabled.
            if (TestPdxConnectionButton.Enabled)
            {
                string pdxMessage = string.Empty;
                bool pdxSuccess = false;

                try
                {
                    // The credentials string carries only the mode, for example "Mode=Test" when
                    // the selected PDX mode text is Test.
                    string credentials = String.Format("Mode={0}", PdxMode.SelectedItem.Text);

                    // Sends a "PingPdx" request tagged "POS" with the account's name, number and
                    // site.
                    var response = ServiceHelper.ProcessMessage("POS", Account.AccountName, Account.AccountNumber, Account.SiteName, "PingPdx", "Test Connection", credentials);

                    // A null response is reported as incomplete and shown through the failure
                    // script.
                    if (response == null)
                    {
                        pdxMessage = "Test incomplete. No response from service.";
                    }
                    else
                    {
                        // Result decides the outcome only when the response has no messages.
                        if (response.Messages == null || response.Messages.Length == 0)
                        {
                            if (response.Result)
                            {
                                pdxMessage = "Connection Successful.";
                                pdxSuccess = true;
                            }

                            // A false Result with no messages yields a generic failure text.
                            if (!response.Result)
                            {
                                pdxMessage = "Failed to establish connection.";
                            }
                        }

                        // When messages exist, the last message's description becomes the text,
                        // and the result is shown as a failure even if Result is true.
                        if (response.Messages != null && response.Messages.Length > 0)
                        {
                            pdxMessage = (response.Messages.Last().Description);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // The exception is logged, and the user sees only a generic message.
                    SimpleLogging logger = new SimpleLogging();
                    logger.Log(exception);

                    pdxMessage = "Transaction failed. An unexpected error occurred.";
                }

                // Both scripts use the key "Javascript", so only one is registered for this
                // control type per request.
                if (pdxSuccess)
                {
                    // The client ID gets a "#" prefix so the script receives it as an element
                    // selector.
                    Page.ClientScript.RegisterStartupScript(GetType(), "Javascript", String.Format("javascript:ShowAccountDetailSuccess(\"#{0}\");", TestPdxConnectionButton.ClientID), true);
                }
                else
                {
                    // JavaScriptStringEncode keeps quotes or line breaks in the message from
                    // breaking the script's string literal.
                    Page.ClientScript.RegisterStartupScript(GetType(), "Javascript", String.Format("javascript:ShowAccountDetailFailure(\"#{0}\", \"{1}\");", TestPdxConnectionButton.ClientID, HttpUtility.JavaScriptStringEncode(pdxMessage)), true);
                }
            }
        }

        /// <summary>
        /// Serializable holder that pairs a message with its display colour.
        /// </summary>
        [Serializable]
        private class PdxResult
        {
            public string Message { get; set; }
            public Color Color { get; set; }
        }
        #endregion

        #region USPS API

        /// <summary>
        /// Shows the API fieldsets in USPSAPI mode and the eVS fieldsets otherwise. The entry
        /// address fieldset stays visible in both modes.
        /// </summary>
        protected void ConfigurationMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ConfigurationMode.SelectedValue == "USPSAPI")
            {
                FieldSetApiAccounts.Visible = true;
                FieldSetUspsApi.Visible = true;
                FieldSetUSPSInfo.Visible = true;
                FieldSetEntryAddress.Visible = true;

                // In API mode the eVS tracking, permit holder, mailing agent, eVS and organization
                // fieldsets are hidden.
                FieldsetevsTrackingNumbers.Visible = false;
                FieldSetPermitHolder.Visible = false;
                FieldSetMailingAgent.Visible = false;
                FieldSeteVS.Visible = false;
                FieldSetMailingAgent.Visible = false;
                FieldSetOrganization.Visible = false;
            }
            else
            {
                FieldSetApiAccounts.Visible = false;
                FieldSetUspsApi.Visible = false;
                FieldSetUSPSInfo.Visible = false;
                // The entry address is shown in eVS mode too, though only the API branch of
                // Validate checks it.
                FieldSetEntryAddress.Visible = true;

                FieldsetevsTrackingNumbers.Visible = true;
                FieldSetPermitHolder.Visible = true;
                FieldSetMailingAgent.Visible = true;
                FieldSeteVS.Visible = true;
                FieldSetMailingAgent.Visible = true;
                FieldSetOrganization.Visible = true;
            }
        }

        /// <summary>
        /// Uses the mode currently selected in the list, not the stored one, and unlocks the rate
        /// holder with empty fields for custom numbers.
        /// </summary>
        protected void btnUseNSARates_Click(object sender, EventArgs e)
        {
            var mode = (AccountType)Enum.Parse(typeof(AccountType), TransactionMode.SelectedItem.Value, true);

            SetRateHolderStatus(mode, false);
        }

        /// <summary>
        /// Refills the rate holder with the selected mode's built-in numbers and locks it.
        /// </summary>
        protected void btnUseDSRates_Click(object sender, EventArgs e)
        {
            var mode = (AccountType)Enum.Parse(typeof(AccountType), TransactionMode.SelectedItem.Value, true);

            SetRateHolderStatus(mode, true);
        }

        /// <summary>
        /// On a Test and Production switch, the platform row always takes the new mode's defaults,
        /// while the rate holder follows only if it still holds a built-in CRID.
        /// </summary>
        protected void TransactionMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            var mode = (AccountType)Enum.Parse(typeof(AccountType), TransactionMode.SelectedItem.Value, true);

            // Any hand-edited platform values are overwritten here.
            SetAPIPlatformDefaults(mode);

            // check the rate holder to see if we should also be changing these values.
            if (txtRATE_HOLDERCRID.Text == _apiInfoTest.DSAPIAccountNumbers.RateHolder.CRID || txtRATE_HOLDERCRID.Text == _apiInfoProd.DSAPIAccountNumbers.RateHolder.CRID)
            {
                // A custom rate holder CRID is left untouched; only a CRID matching either mode's
                // built-in value is replaced.
                SetAPIRateHolderDefaults(mode);
            }
        }

        // Set the USPS Default Values
        private void SetAPIPlatformDefaults(AccountType mode)
        {
            // Test selects the test numbers; every other mode value uses the production numbers.
            var apiInfo = (mode == AccountType.Test) ? _apiInfoTest : _apiInfoProd;

            txtPLATFORMAccountNumber.Text = apiInfo.DSAPIAccountNumbers.Platform.AccountNumber;
            txtPLATFORMCRID.Text = apiInfo.DSAPIAccountNumbers.Platform.CRID;
            txtPLATFORMMID.Text = apiInfo.DSAPIAccountNumbers.Platform.MID;
            txtPLATFORMManifestMID.Text = apiInfo.DSAPIAccountNumbers.Platform.ManifestMID;
            // Sets both Text and SelectedValue to the same EPSPermit value, so that value must
            // exist in the account-type list.
            ddlPLATFORMAccountType.Text = apiInfo.DSAPIAccountNumbers.Platform.EPSPermit;
            ddlPLATFORMAccountType.SelectedValue = apiInfo.DSAPIAccountNumbers.Platform.EPSPermit;
        }

        /// <summary>
        /// Copies the built-in rate holder values for the mode without changing which fields are
        /// enabled.
        /// </summary>
        private void SetAPIRateHolderDefaults(AccountType mode)
        {
            // Same choice as for the platform: Test uses the test numbers and every other mode
            // uses the production numbers.
            var apiInfo = (mode == AccountType.Test) ? _apiInfoTest : _apiInfoProd;

            txtRATE_HOLDERAccountNumber.Text = apiInfo.DSAPIAccountNumbers.RateHolder.AccountNumber;
            txtRATE_HOLDERCRID.Text = apiInfo.DSAPIAccountNumbers.RateHolder.CRID;
            txtRATE_HOLDERMID.Text = apiInfo.DSAPIAccountNumbers.RateHolder.MID;
            txtRATE_HOLDERManifestMID.Text = apiInfo.DSAPIAccountNumbers.RateHolder.ManifestMID;
            ddlRATE_HOLDERAccountType.Text = apiInfo.DSAPIAccountNumbers.RateHolder.EPSPermit;
            ddlRATE_HOLDERAccountType.SelectedValue = apiInfo.DSAPIAccountNumbers.RateHolder.EPSPermit;
        }

        // Allow the user to change this status via the button click for specific developer CRIDs
        // Or automatically enable this feature if the RATE_HOLDER is a DS account number.
        private void SetRateHolderStatus(AccountType mode, bool useDS)
        {
            // When useDS is true, the row is filled with the mode's built-in numbers and locked.
            // When false, it is cleared and unlocked for custom entry.
            var apiInfo = (mode == AccountType.Test) ? _apiInfoTest : _apiInfoProd;

            // default
            if (useDS)
            {
                // The built-in account number, CRID, MID, manifest MID and account type are copied
                // from the chosen mode's rate holder.
                txtRATE_HOLDERAccountNumber.Text = apiInfo.DSAPIAccountNumbers.RateHolder.AccountNumber;
                txtRATE_HOLDERAccountNumber.Enabled = false;
                txtRATE_HOLDERCRID.Text = apiInfo.DSAPIAccountNumbers.RateHolder.CRID;
                txtRATE_HOLDERCRID.Enabled = false;
                txtRATE_HOLDERMID.Text = apiInfo.DSAPIAccountNumbers.RateHolder.MID;
                txtRATE_HOLDERMID.Enabled = false;
                txtRATE_HOLDERManifestMID.Text = apiInfo.DSAPIAccountNumbers.RateHolder.ManifestMID;
                txtRATE_HOLDERManifestMID.Enabled = false;
                ddlRATE_HOLDERAccountType.Text = apiInfo.DSAPIAccountNumbers.RateHolder.EPSPermit;
                ddlRATE_HOLDERAccountType.SelectedValue = apiInfo.DSAPIAccountNumbers.RateHolder.EPSPermit;
                ddlRATE_HOLDERAccountType.Enabled = false;

                // these should be blank for DS account
                txtRATE_HOLDERPermitNumber.Text = "";
                // Permit number and zip are cleared as well as locked, so a built-in rate holder
                // is saved without them.
                txtRATE_HOLDERPermitNumber.Enabled = false;
                txtRATE_HOLDERPermitZipCode.Text = "";
                txtRATE_HOLDERPermitZipCode.Enabled = false;
            }
            else
            {
                // seed with empty values, but enable the fields
                txtRATE_HOLDERAccountNumber.Enabled = true;
                // All seven rate holder inputs become editable in this branch.
                txtRATE_HOLDERCRID.Enabled = true;
                txtRATE_HOLDERMID.Enabled = true;
                txtRATE_HOLDERManifestMID.Enabled = true;
                ddlRATE_HOLDERAccountType.Enabled = true;
                txtRATE_HOLDERPermitNumber.Enabled = true;
                txtRATE_HOLDERPermitZipCode.Enabled = true;
                
                // Clearing the text means any previous built-in or stored values must be
                // re-entered; Page_Load's later LoadAccountProperties call can still refill them
                // from storage.
                txtRATE_HOLDERAccountNumber.Text = "";
                txtRATE_HOLDERCRID.Text = "";
                txtRATE_HOLDERMID.Text = "";
                txtRATE_HOLDERManifestMID.Text = "";
                txtRATE_HOLDERPermitNumber.Text = "";
                txtRATE_HOLDERPermitZipCode.Text = "";
            }
        }

        /// <summary>
        /// Reads the UspsEnablePlatformControls app setting on every access rather than caching it.
        /// </summary>
        private bool EnablePlatformControls
        {
            get 
            { 
                // A missing key gives null, which falls through to false.
                string enablePlatformControls = ConfigurationManager.AppSettings["UspsEnablePlatformControls"];

                if (!string.IsNullOrEmpty(enablePlatformControls))
                {
                    bool enable;
                    // TryParse ignores case, so "true" and "True" both enable the controls.
                    if (Boolean.TryParse(enablePlatformControls, out enable))
                    {
                        return enable;
                    }
                }

                // Empty or unparsable values, such as "yes" or "1", leave the platform controls as
                // declared.
                return false;
            }
        }

        #endregion
    }
}
