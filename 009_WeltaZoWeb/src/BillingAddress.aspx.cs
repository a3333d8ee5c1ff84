/*
 * Edits one reference address that is kept in the session's dsBase object. On the first request
 * the page sets its heading from the assigned special service, fills the country list and copies
 * the matching ReferenceAddressTable row into the text boxes. On save it can run server checks,
 * then writes the boxes back into the same row, accepts changes, puts dsBase back in session and
 * registers a client script. Load and save both call GetFirstOrNew, so they work on the same row,
 * and a row is created when none exists for the reference type.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Components;
using WeltaZo.Web.ManageItems;

using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Web
{
    /// <summary>
    /// Summary description for BillingAddress.
    /// </summary>
    public class BillingAddress : BasePage
    {
        /// <summary>
        /// Set from session at the start of every request in Page_Load, so SaveButton_Click and
        /// GetAddressTypeDescription can rely on it.
        /// </summary>
        protected dsBaseClass dsBase;
        protected HtmlGenericControl PageTitle;
        protected HtmlForm Form1;
        protected Button SaveButton;
        protected Label AddressTypeDescription;
        protected Label Label9;
        protected TextBox txtReferenceNumber;
        protected TextBox txtFax;
        protected Label Label8;
        protected Label Label7;
        protected Label Label6;
        protected TextBox txtCustomer;
        protected Label Label5;
        protected Label Label4;
        protected TextBox txtEmail;
        protected Label Label3;
        protected Button btnClose;
        protected TextBox txtContact;
        protected Label Label2;
        protected TextBox txtAddress3;
        protected Label Label1;
        protected Label lblCountry;
        protected Label lblBilling;
        protected Label lblPhone;
        protected Label lblZip;
        protected Label lblState;
        protected Label lblCity;
        protected Label lblAddress2;
        protected Label lblAddress1;
        protected Label lblCompany;
        protected TextBox txtPhone;
        protected TextBox txtZip;
        protected TextBox txtState;
        protected TextBox txtCity;
        protected TextBox txtAddress2;
        protected TextBox txtAddress1;
        protected TextBox txtCompany;
        protected DropDownList ddlCountry;
        protected CustomValidator BillToError;
        protected Label lblSet;
        protected CustomValidator CustomValidatorCompanyName;
        protected CustomValidator CustomValidatorAddressLine1;
        protected CustomValidator CustomValidatorCity;
        protected CustomValidator CustomValidatorState;
        protected CustomValidator CustomValidatorPostalCode;

        #region Overrides

        protected void Page_Load(object sender, EventArgs e)
        {
            // Get Session Variables
            dsBase = Session["dsBase"] as dsBaseClass;

            // The `as` cast yields null both when the session entry is missing and when it holds
            // another type, so either case stops the page here with ArgumentNullException.
            if (dsBase == null)
                throw new ArgumentNullException("dsBase");

            // The close button only runs window.close() in the browser.
            btnClose.Attributes.Add("onclick", "javascript:window.close();");

            // On postback the controls keep their posted values, so filling them again here would
            // overwrite the user's edits before SaveButton_Click reads them.
            if (!Page.IsPostBack)
            {
                ((HtmlGenericControl)Page.FindControl("PageTitle")).InnerText =
                    string.Format("Address: {0}", GetAddressTypeDescription());
                AddressTypeDescription.Text = GetAddressTypeDescription();
                ManageItemHelper.FillCountryList(ddlCountry);
                // The default country is chosen before LoadForm runs, so a stored country name can
                // replace it and an empty one leaves the default in place.
                AppHelper.SetDefaultCountry(ddlCountry);

                LoadForm(dsBase);
            }
        }

        private string GetAddressTypeDescription()
        {
            // The else binds to the inner if. With a non-empty ReferenceType, "Billing Options" is
            // checked before "International Billing Options". When neither is assigned, or the
            // type is empty, the helper's name for the type is used.
            if (!string.IsNullOrEmpty(dsBase.ReferenceType))
                if (SpecialServiceHelper.SpecialServiceAssigned(dsBase, "Billing Options"))
                    return "Billing Options";
                else if (SpecialServiceHelper.SpecialServiceAssigned(dsBase, "International Billing Options"))
                    return "International Billing Options";

            return ReferenceAddressHelper.GetSpecialServiceName(dsBase.ReferenceType);
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit.
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// The row is created on demand when missing, so a first visit shows empty boxes rather
        /// than failing.
        /// </summary>
        private void LoadForm(dsBaseClass dsBase)
        {
            var referenceAddress = GetFirstOrNew(dsBase, dsBase.ReferenceType);

            txtCompany.Text = referenceAddress.Company;
            txtContact.Text = referenceAddress.Contact;
            txtCustomer.Text = referenceAddress.Customer;
            txtAddress1.Text = referenceAddress.AddressLine1;
            txtAddress2.Text = referenceAddress.AddressLine2;
            txtAddress3.Text = referenceAddress.AddressLine3;
            txtCity.Text = referenceAddress.City;
            txtState.Text = referenceAddress.State;
            txtZip.Text = referenceAddress.PostalCode;
            txtPhone.Text = referenceAddress.PhoneNumber;
            txtEmail.Text = referenceAddress.EmailAddress;
            txtFax.Text = referenceAddress.FaxNumber;
            txtReferenceNumber.Text = referenceAddress.ReferenceNumber;
            // The list is matched by display text, which is the same text SaveButton_Click stores
            // in CountryName.
            if (!string.IsNullOrEmpty(referenceAddress.CountryName))
                AppHelper.SetListSelectionByText(ddlCountry, referenceAddress.CountryName);
        }

        #endregion

        protected ReferenceAddressValidationMode ReferenceAddressValidationMode
        {
            get
            {
                // Read from the shipping settings on every access, with Standard given as the
                // default for the parse.
                return EnumHelper.ParseEnum(
                    SettingsHelper.GetShippingSetting("ReferenceAddressFormValidation"),
                    ReferenceAddressValidationMode.Standard);
            }
        }

        protected void SaveButton_Click(object sender, EventArgs e)
        {
            // Only Standard mode runs these server checks. Any other mode saves whatever was
            // entered.
            if (ReferenceAddressValidationMode == ReferenceAddressValidationMode.Standard)
            {
                // validate
                if (string.IsNullOrEmpty(txtCompany.Text))
                {
                    // Each failed check only marks its validator, so every check runs and all
                    // errors show together before the single IsValid test below.
                    CustomValidatorCompanyName.IsValid = false;
                }
                if (string.IsNullOrEmpty(txtAddress1.Text))
                {
                    CustomValidatorAddressLine1.IsValid = false;
                }
                if (string.IsNullOrEmpty(txtCity.Text))
                {
                    CustomValidatorCity.IsValid = false;
                }
                if (string.Compare(ddlCountry.SelectedItem.Text, "United States", true) == 0 ||
                    string.Compare(ddlCountry.SelectedItem.Text, "Canada", true) == 0)
                {
                    // State must be present and at most two characters for the United States and
                    // Canada, compared without regard to case.
                    if (string.Compare(ddlCountry.SelectedItem.Text, "United States", true) == 0)
                    {
                        if (!string.IsNullOrEmpty(txtZip.Text))
                        {
                            // For the United States with a zip, a record found for the entered
                            // state and zip replaces the typed state with its StateCode. This
                            // happens before the length check, so the stored value is the
                            // looked-up code.
                            var zipCode = StandardPostalServiceStateZipCodeInfo.Find(txtState.Text, txtZip.Text);
                            if (zipCode != null)
                                txtState.Text = zipCode.StateCode;
                        }
                    }
                    if (string.IsNullOrEmpty(txtState.Text) ||
                        txtState.Text.Length > 2)
                    {
                        CustomValidatorState.IsValid = false;
                    }
                }
                if (string.Compare(ddlCountry.SelectedItem.Text, "United States", true) == 0 ||
                    string.Compare(ddlCountry.SelectedItem.Text, "Canada", true) == 0 ||
                    string.Compare(ddlCountry.SelectedItem.Text, "Puerto Rico", true) == 0)
                {
                    // Postal code is required for the United States, Canada and Puerto Rico.
                    if (string.IsNullOrEmpty(txtZip.Text))
                    {
                        CustomValidatorPostalCode.IsValid = false;
                    }
                }
                // Page.IsValid covers every validator on the page, not only the ones set above.
                if (!Page.IsValid)
                    return;
            }

            lblSet.Text = string.Empty;
            // This returns the same row LoadForm read, or adds one if it has since gone.
            var referenceAddress = GetFirstOrNew(dsBase, dsBase.ReferenceType);

            referenceAddress.Company = txtCompany.Text;
            referenceAddress.Contact = txtContact.Text;
            referenceAddress.Customer = txtCustomer.Text;
            referenceAddress.AddressLine1 = txtAddress1.Text;
            referenceAddress.AddressLine2 = txtAddress2.Text;
            referenceAddress.AddressLine3 = txtAddress3.Text;
            referenceAddress.City = txtCity.Text;
            referenceAddress.State = txtState.Text;
            referenceAddress.PostalCode = txtZip.Text;
            referenceAddress.PhoneNumber = txtPhone.Text;
            // The country is stored as display text, not as the list value.
            referenceAddress.CountryName = ddlCountry.SelectedItem.Text;
            referenceAddress.ReferenceType = dsBase.ReferenceType;
            referenceAddress.EmailAddress = txtEmail.Text;
            referenceAddress.FaxNumber = txtFax.Text;
            referenceAddress.ReferenceNumber = txtReferenceNumber.Text;

            // AcceptChanges marks every row in the table as unchanged, including a row just added
            // by GetFirstOrNew.
            dsBase.ReferenceAddressDataSet.ReferenceAddressTable.AcceptChanges();
            // The edited row already lives inside dsBase, so this stores the same object back
            // under the same key.
            Session["dsBase"] = dsBase;

            ShowMessage();
        }

        /// <summary>
        /// Uses javascript to display messages
        /// </summary>
        protected void ShowMessage()
        {
            string strscript;
            strscript = "$(document).ready(function() {ConnectionSuccess();})";

            // The script calls ConnectionSuccess on document ready, so the rendered page must
            // supply jQuery and that function. Because of the fixed type and key, the block is
            // emitted at most once per response.
            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "TestConnection", strscript, true);
        }

        private ReferenceAddressDataSet.ReferenceAddressTableRow GetFirstOrNew(
            dsBaseClass dsBase,
            string referenceType)
        {
            // Single quotes are doubled so a quote inside the type cannot break the Select filter
            // expression, and null is treated as empty. For example, a type of O'B becomes
            // ReferenceType='O''B'.
            var rows =
                dsBase.ReferenceAddressDataSet.ReferenceAddressTable.Select(
                    $"ReferenceType='{(referenceType ?? string.Empty).Replace("'", "''")}'");
            // When nothing matches, a new row holding only ReferenceType is added to the table.
            // Later lookups in the same dataset then find that row.
            if (rows == null || rows.Length == 0)
            {
                var newRow =
                    dsBase.ReferenceAddressDataSet.ReferenceAddressTable.NewReferenceAddressTableRow();
                newRow.ReferenceType = referenceType;
                dsBase.ReferenceAddressDataSet.ReferenceAddressTable.Rows.Add(newRow);
                return newRow;
            }
            // When several rows share the type, only the first one is read and edited.
            return rows[0] as ReferenceAddressDataSet.ReferenceAddressTableRow;
        }
    }
}
