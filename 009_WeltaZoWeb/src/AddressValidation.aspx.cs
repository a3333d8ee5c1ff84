/*
 * Runs a pop-up that checks the ship-to address held in session under "dsBase" with the configured
 * address validation plugin. On first load it shows the address as entered and the plugin's
 * corrected address as two radio lists. Choosing the corrected address validates again, copies the
 * result into dsBase and stores a key for it in Session["AddressCorrected"]. Either choice then
 * sends the opener window to Shipments.aspx?ac=1 and closes the pop-up.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using System.Text;

using WeltaZo.Web.Core;
using WeltaZo.Web.Core.UserAddressBook;
using WeltaZo.Web.Core.AddressBook;
using WeltaZo.Web.Support;
using WeltaZo.Plugins.dsUtility;
using WeltaZo.Web.Components;

namespace WeltaZo.Web
{
    public class AddressValidation : BasePage
    {
        IAddressValidationPlugin plugin = AppHelper.AddressValidationPlugin;
        dsBaseClass dsBase;

        protected HtmlForm Form1;
        protected LinkButton btnClose;
        protected dsHdrNoMenu DsHdrNoMenu1;
        protected Label Label1;
        protected Label Label2;
        protected RadioButtonList RequestedAddressList;
        protected RadioButtonList AvailableAddressList;
        protected Label ErrorMessage;
        protected LinkButton ShipToRequested;
        protected LinkButton ShipToCorrected;
        protected LinkButton LinkButton3;

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Fetched on every request, postbacks included, because the click handlers read it;
            // null when the session holds no dsBaseClass.
            dsBase = Session["dsBase"] as dsBaseClass;
            if (!Page.IsPostBack)
            {

                // The close button shuts the window in the browser without posting back.
                btnClose.Attributes.Add("onclick", "javascript:window.close();");
                ShowRequestedAddress();
                ShowCorrectedAddresses(false);
            }
        }

        private void ShowRequestedAddress()
        {
            RequestedAddressList.Items.Clear();
            if (dsBase == null)
                return;

            ShippingAddress item = MakeShippingAddress(dsBase);
            RequestedAddressList.Items.Add(new ListItem(FormatAddress(item), item.AddressKey));
            RequestedAddressList.SelectedIndex = 0;
        }

        /// <summary>
        /// Copies the ship-to fields into a new ShippingAddress; a null dsBase gives an empty
        /// instance, and AddressKey is not set here.
        /// </summary>
        public static ShippingAddress MakeShippingAddress(dsBaseClass dsBase)
        {
            ShippingAddress item = new ShippingAddress();
            if (dsBase == null)
                return item;

            item.CompanyName = dsBase.ShipToCompany;
            item.ContactName = dsBase.ShipToContact;
            item.AddressLine1 = dsBase.ShipToAddress1;
            item.AddressLine2 = dsBase.ShipToAddress2;
            item.AddressLine3 = dsBase.ShipToAddress3;
            item.City = dsBase.ShipToCity;
            item.State = dsBase.ShipToState;
            item.PostalCode = dsBase.ShipToZip;
            item.CountryName = dsBase.ShipToCountry;
            item.ReferenceNumber = dsBase.ShipToReference;
            item.IsResidential = dsBase.IsResidential;
            item.IsPoBox = dsBase.IsPoBox;
            return item;
        }

        private string FormatAddress(ShippingAddress item)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("&nbsp;");
            sb.Append("<div style=\"margin-left: 25px;\">");
            sb.Append(item.AddressLine1);               // AddressLine1
            if (item.AddressLine2.Length > 0)
            {
                sb.AppendFormat("<br />{0}", item.AddressLine2);
            }

            if (item.AddressLine3.Length > 0)
            {
                sb.AppendFormat("<br />{0}", item.AddressLine3);
            }

            if (item.City.Length > 0)
            {
                sb.AppendFormat("<br />{0}", item.City);
            }

            if (item.State.Length > 0)
            {
                sb.AppendFormat("<br />{0}", item.State);
            }

            sb.AppendFormat("<br />{0}", item.PostalCode);                        // PostalCode
            sb.AppendFormat("<br />{0}", item.CountryName);                       // CountryName
            sb.AppendFormat("<br />{0}", "</div>");

            return sb.ToString();
        }

        /// <summary>
        /// The plugin yields at most one address, and null leaves the list empty with no message.
        /// Only AddressValidationException is caught and shown; other exceptions reach the page.
        /// </summary>
        private void ShowCorrectedAddresses(bool getCorrections)
        {
            try
            {
                ShippingAddress item = MakeShippingAddress(dsBase);
                AvailableAddressList.Items.Clear();

                ShippingAddress result = plugin.Validate(item);

                if (result == null)
                    return;

                AvailableAddressList.Items.Add(new ListItem(FormatAddress(result), result.AddressKey));
                AvailableAddressList.SelectedIndex = 0;
            }
            catch (AddressValidationException)
            {
                ErrorMessage.Visible = true;
                ErrorMessage.Text = "Unable to show addresses";
            }
        }

        protected void LinkButton3_Click(object sender, EventArgs e)
        {
            ShowCorrectedAddresses(true);
        }

        protected void ShipToCorrected_Click(object sender, EventArgs e)
        {
            // With nothing selected, dsBase is left as is and the window just closes.
            if (AvailableAddressList.SelectedItem != null)
            {
                // The address comes from calling the plugin again on the session address, not from
                // the selected list item.
                ShippingAddress item = GetSavedAddress(AvailableAddressList.SelectedIndex);
                if (item == null)
                    throw new ArgumentException();

                CorrectAddress(item, dsBase);
                // The key is built after CorrectAddress, so it describes the corrected address.
                Session["AddressCorrected"] = GetAddressCorrectedKey(dsBase);
            }
            Close();
        }

        /// <summary>
        /// Updates the supplied dsBase instance with the fields from this address instance.
        /// </summary>
        /// <param name="dsBase">The dsBase object to modify</param>
        public static void CorrectAddress(ShippingAddress address, dsBaseClass dsBase)
        {
            // Company, contact and reference number keep their values; only the address lines,
            // city, state, postal code, country and the two flags are copied.
            if (address == null)
                return;

            if (dsBase == null)
                return;

            dsBase.ShipToAddress1 = address.AddressLine1;
            dsBase.ShipToAddress2 = address.AddressLine2;
            dsBase.ShipToAddress3 = address.AddressLine3;
            dsBase.ShipToCity = address.City;
            dsBase.ShipToState = address.State;
            dsBase.ShipToZip = address.PostalCode;
            dsBase.ShipToCountry = address.CountryName;
            dsBase.IsResidential = address.IsResidential;
            dsBase.IsPoBox = address.IsPoBox;
        }

        private ShippingAddress GetSavedAddress(int pos)
        {
            ShippingAddress item = MakeShippingAddress(dsBase);
            return plugin.Validate(item);
        }

        private void InitializeComponent()
        {
        }

        protected void ShipToRequested_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Close()
        {
            // ResolveUrl maps "~/Shipments.aspx?ac=1" under the application root; the opener goes
            // there, and the pop-up closes 10 ms later.
            Response.Write(String.Format("<script language=\"JavaScript\">window.opener.location=\"{0}\";</script>", ResolveUrl("~" + @"/Shipments.aspx?ac=1")));
            Response.Write("<script language=\"JavaScript\">window.setTimeout('window.close()',10);</script>");
        }

        /// <summary>
        /// Gets a key that uniquely identifies the address included in dsBase.
        /// </summary>
        /// <param name="dsBase">The dsBase containing an address.</param>
        /// <returns>A key.</returns>
        public static string GetAddressCorrectedKey(dsBaseClass dsBase)
        {
            if (dsBase == null)
                return string.Empty;

            // Null fields count as empty; order 100, shipment 2 and "1 Main St", "", "",
            // "Springfield", "IL", "62701", "us" give "100-2-1MAINSTSPRINGFIELDIL62701US".
            string baseKey = MakeKey(
                dsBase.ShipToAddress1 ?? string.Empty,
                dsBase.ShipToAddress2 ?? string.Empty,
                dsBase.ShipToAddress3 ?? string.Empty,
                dsBase.ShipToCity ?? string.Empty,
                dsBase.ShipToState ?? string.Empty,
                dsBase.ShipToZip ?? string.Empty,
                dsBase.ShipToCountry ?? string.Empty);

            return string.Format("{0}-{1}-{2}", dsBase.OrderNumber, dsBase.ShipmentNumber, baseKey);
        }

        private static string MakeKey(string addressLine1, string addressLine2, string addressLine3, string city, string state, string postalCode, string countryName)
        {
            // Only spaces are removed, and ToUpper uses the current culture.
            return (addressLine1 + addressLine2 + addressLine3 + city + state + postalCode + countryName).Replace(" ", string.Empty).ToUpper();
        }
    }
}
