/*
 * Code-behind for a page that edits one reference address per address type, keeping the rows in a
 * typed data set stored in session under "dsBase". On first load, a ReferenceType query value
 * loads that type's row into the form; without it, the country list starts on "UNITED STATES".
 * Clicking Add runs the server-side checks in FormIsValid, then finds or creates the row for the
 * chosen type, copies every field into it, commits the changes and redirects to the package
 * commodities list. GetData lists only rows whose type is one of the five codes in the shared
 * address-type array.
 */
using System;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Components;

namespace WeltaZo.Web.International
{
    public class AddressList : SidePanelBasePage
    {
        protected HtmlForm Form1;
        protected HtmlGenericControl AddressFormDiv;
        protected DropDownList AddressType;
        protected TextBox Customer;
        protected TextBox Contact;
        protected CustomValidator ContactValidator;
        protected TextBox Company;
        protected CustomValidator CompanyValidator;
        protected TextBox AddressLine1;
        protected CustomValidator AddressLineValidator;
        protected TextBox AddressLine2;
        protected TextBox AddressLine3;
        protected TextBox City;
        protected CustomValidator CityValidator;
        protected TextBox State;
        protected CustomValidator StateValidator;
        protected TextBox PostalCode;
        protected CustomValidator ZipValidator;
        protected DropDownList CountryName;
        protected CustomValidator CountryValidator;
        protected TextBox PhoneNumber;
        protected TextBox FaxNumber;
        protected TextBox EmailAddress;
        protected TextBox ReferenceNumber;
        protected Button CancelButton;
        protected Button AddButton;
        protected ObjectDataSource AddressTypeDataSource;
        protected ObjectDataSource CountriesDataSource;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The form is filled only on the first request; on postbacks the controls keep the
            // user's input through view state, and refilling here would overwrite it before
            // AddButton_Click reads it.
            if (!Page.IsPostBack)
            {
                string referenceType = this.Request.QueryString["ReferenceType"];
                if (!string.IsNullOrWhiteSpace(referenceType))
                {
                    FillForm(referenceType);
                }
                else
                {
                    this.CountryName.SelectedValue = "UNITED STATES";
                }
            }
        }

        /// <summary>
        /// Static array shared by every request: the text is the label shown, and the one-letter
        /// value is what gets stored in a row's ReferenceType.
        /// </summary>
        public static ListItem[] dictionary = new[]
		{
			new ListItem("Exporter", "E"),
			new ListItem("Importer", "I"),
			new ListItem("Producer", "P"),
			new ListItem("Intermediate Consignee", "C"),
			new ListItem("Ultimate Consignee", "U")
		};

        public ListItem[] GetAddressTypes()
        {
            return dictionary;
        }

        public ListItem[] GetCountries()
        {
            return ListOfCountryNames.ToListItems();
        }

        /// <summary>
        /// Takes the first session row whose ReferenceType equals the query value, for example "U"
        /// for Ultimate Consignee, and copies each column into the matching control. With no data
        /// set in session, the form is left as it is.
        /// </summary>
        protected void FillForm(string referenceType)
        {
            var dsBase = Session["dsBase"] as dsBaseClass;
            if (dsBase != null)
            {
                var refAddress = dsBase.ReferenceAddressDataSet.ReferenceAddressTable.FirstOrDefault(x => x.ReferenceType == referenceType);
                AddressType.SelectedValue = refAddress.ReferenceType;
                Customer.Text = refAddress.Customer;
                Contact.Text = refAddress.Contact;
                Company.Text = refAddress.Company;
                AddressLine1.Text = refAddress.AddressLine1;
                AddressLine2.Text = refAddress.AddressLine2;
                AddressLine3.Text = refAddress.AddressLine3;
                City.Text = refAddress.City;
                State.Text = refAddress.State;
                PostalCode.Text = refAddress.PostalCode;
                CountryName.SelectedValue = refAddress.CountryName;
                PhoneNumber.Text = refAddress.PhoneNumber;
                FaxNumber.Text = refAddress.FaxNumber;
                EmailAddress.Text = refAddress.EmailAddress;
                ReferenceNumber.Text = refAddress.ReferenceNumber;
            }
        }

        /// <summary>
        /// Returns null without a session data set. Otherwise it returns a deferred filter, so the
        /// table is read only when the result is enumerated.
        /// </summary>
        public System.Collections.Generic.IEnumerable<object> GetData()
        {
            var dsBase = Session["dsBase"] as dsBaseClass;
            if (dsBase == null)
            {
                return null;
            }
            else
            {
                return dsBase.ReferenceAddressDataSet.ReferenceAddressTable.Where(x => dictionary.Any(y => y.Value == x.ReferenceType));
            }
        }

        /// <summary>
        /// If the checks fail, the handler returns before touching session, and the page stays up
        /// with the flagged validators showing.
        /// </summary>
        protected void AddButton_Click(object sender, EventArgs e)
        {
            if (!FormIsValid())
            {
                return;
            }

            var dsBase = Session["dsBase"] as dsBaseClass;
            if (dsBase != null)
            {
                // Each address type has one row: choosing "I" again updates the existing Importer
                // row instead of adding a second one.
                var refAddress = dsBase.ReferenceAddressDataSet.ReferenceAddressTable.FirstOrDefault(x => x.ReferenceType == this.AddressType.SelectedItem.Value);
                if (refAddress == null)
                {
                    refAddress = dsBase.ReferenceAddressDataSet.ReferenceAddressTable.NewReferenceAddressTableRow();
                    dsBase.ReferenceAddressDataSet.ReferenceAddressTable.AddReferenceAddressTableRow(refAddress);
                }
                refAddress.ReferenceType = this.AddressType.SelectedItem.Value;
                refAddress.Customer = this.Customer.Text;
                refAddress.Contact = this.Contact.Text;
                refAddress.Company = this.Company.Text;
                refAddress.AddressLine1 = this.AddressLine1.Text;
                refAddress.AddressLine2 = this.AddressLine2.Text;
                refAddress.AddressLine3 = this.AddressLine3.Text;
                refAddress.City = this.City.Text;
                refAddress.State = this.State.Text;
                refAddress.PostalCode = this.PostalCode.Text;
                // DropDownList.Text returns the selected value, so the stored country is the list
                // value that FillForm later sets back through SelectedValue.
                refAddress.CountryName = this.CountryName.Text;
                refAddress.PhoneNumber = this.PhoneNumber.Text;
                refAddress.FaxNumber = this.FaxNumber.Text;
                refAddress.EmailAddress = this.EmailAddress.Text;
                refAddress.ReferenceNumber = this.ReferenceNumber.Text;
                // AcceptChanges sets the data set's rows to the Unchanged state, so they no longer
                // report as Added or Modified.
                dsBase.ReferenceAddressDataSet.AcceptChanges();
            }
            // The redirect also happens when no session data set was found, in which case nothing
            // was stored.
            Response.Redirect("PackageCommoditiesList.aspx");
        }

        /// <summary>
        /// All checks run instead of stopping at the first failure, so every bad field is flagged
        /// in one pass. Example: with country "UNITED STATES", City blank, State "OH", postal code
        /// blank, Company and AddressLine1 filled, CityValidator and ZipValidator are marked
        /// invalid and the method returns false.
        /// </summary>
        protected bool FormIsValid()
        {
            bool isValid = true;
            if (CountryName.SelectedItem.Value == "UNITED STATES")
            {
                if (string.IsNullOrWhiteSpace(City.Text))
                {
                    this.CityValidator.IsValid = false;
                    isValid = false;
                }
                if (string.IsNullOrWhiteSpace(State.Text))
                {
                    this.StateValidator.IsValid = false;
                    isValid = false;
                }
                if (string.IsNullOrWhiteSpace(PostalCode.Text))
                {
                    this.ZipValidator.IsValid = false;
                    isValid = false;
                }
            }
            else if (CountryName.SelectedItem.Value == string.Empty)
            {
                // This branch runs only for a non-US selection, where an empty value means no
                // country was chosen. City, state and postal code are not required outside the
                // United States.
                this.CountryValidator.IsValid = false;
                isValid = false;
            }
            // At least one of Contact or Company is required; when both are blank, both validators
            // are flagged.
            if (string.IsNullOrWhiteSpace(Contact.Text) && string.IsNullOrWhiteSpace(Company.Text))
            {
                this.ContactValidator.IsValid = false;
                this.CompanyValidator.IsValid = false;
                isValid = false;
            }
            if (string.IsNullOrWhiteSpace(AddressLine1.Text))
            {
                this.AddressLineValidator.IsValid = false;
                isValid = false;
            }
            return isValid;
        }


        /// <summary>
        /// Only direct children of AddressFormDiv are reset: text boxes are emptied, drop-downs go
        /// to their first item, and the country list then goes back to "UNITED STATES". Controls
        /// nested deeper inside the div are not reached.
        /// </summary>
        protected void Clearform()
        {
            foreach (var control in this.AddressFormDiv.Controls)
            {
                var textControl = control as TextBox;
                if (textControl != null)
                {
                    textControl.Text = string.Empty;
                }
                else
                {
                    var listControl = control as DropDownList;
                    if (listControl != null)
                    {
                        listControl.SelectedIndex = 0;
                        if (listControl.ID == "CountryName")
                        {
                            listControl.SelectedValue = "UNITED STATES";
                        }
                    }
                }
            }
        }
    }
}
