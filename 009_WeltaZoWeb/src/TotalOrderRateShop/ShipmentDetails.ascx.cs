/*
 * Keeps the ship-to contact and address of the order being rated in sync with the dsBaseClass held
 * in session under "Order". Lookup_Click fills a base object either from an address-book entry
 * (when the AddressBook box is checked) or from the shipments plugin's order lookup, shows it in
 * the text boxes and stores it in session. MapToSession later copies whatever the user left in the
 * boxes back onto the session object. ValidateFields flags the custom validators of empty required
 * fields. The only state shared between requests is the session, under the keys "Order" and
 * "SiteName".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Core.AddressBook;
using WeltaZo.Web.Support;
using WeltaZo.Web.Components;

namespace WeltaZo.Web.TotalOrderRateShop
{
    public partial class ShipmentDetails : UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Writes the text boxes onto the session order, creating the order first if the session
        /// has none. The control's ship-to fields overwrite the object's, while every other field
        /// on it keeps its value.
        /// </summary>
        public void MapToSession()
        {
            dsBaseClass dsBase = HttpContext.Current.Session["Order"] as dsBaseClass;
            // With no order in session yet, the new object is marked as a planning, non-order
            // shipment.
            if (dsBase == null)
            {
                dsBase = new dsBaseClass();
                dsBase.IsPlanning = true;
                dsBase.NonOrderShipment = true;
            }

            // An empty order number gets a default: an eight-digit yyyyMMdd stamp of the current
            // local date. A non-empty text box then takes precedence over that stamp.
            if (string.IsNullOrEmpty(dsBase.OrderNumber))
            {
                dsBase.OrderNumber = DateTime.Now.ToString("yyyyMMdd");
                dsBase.NonOrderShipment = true;

                // PSS-3142 changed from existing to if -- we don't want to trample the existing id if returning to TOSR from rates/service selection
                if (!(string.IsNullOrEmpty(OrderNumber.Text)))
                {
                    dsBase.OrderNumber = OrderNumber.Text;
                }
            }
            else
            {
                // Once the order has a number, the text box value always replaces it, even when
                // the box is empty.
                dsBase.OrderNumber = OrderNumber.Text;
            }

            // ShipToEmailAddress is not mapped here, so an email set by an address-book lookup
            // stays on the session object.
            dsBase.ShipToAddress1 = AddressLine1.Text;
            dsBase.ShipToAddress2 = AddressLine2.Text;
            dsBase.ShipToAddress3 = AddressLine3.Text;
            dsBase.ShipToCity = City.Text;
            dsBase.ShipToState = State.Text;
            dsBase.ShipToZip = PostalCode.Text;
            dsBase.ShipToCountry = Country.Text;
            dsBase.IsResidential = Residential.Checked;
            dsBase.ShipToContact = ShipToContact.Text;
            dsBase.ShipToCompany = ShipToCompany.Text;
            dsBase.ShipToPhone = ShipToPhone.Text;

            // Remove followed by Add leaves exactly one "Order" entry, now holding this object.
            HttpContext.Current.Session.Remove("Order");
            HttpContext.Current.Session.Add("Order", dsBase);
        }

        /// <summary>
        /// Only ever sets IsValid to false and never back to true. A validator therefore keeps any
        /// failure set earlier in the request. AddressLine2, AddressLine3 and Residential are
        /// optional.
        /// </summary>
        public void ValidateFields()
        {
            if (string.IsNullOrEmpty(AddressLine1.Text))
            {
                AddressLine1Validator.IsValid = false;
            }
            if (string.IsNullOrEmpty(City.Text))
            {
                CityValidator.IsValid = false;
            }
            if (string.IsNullOrEmpty(State.Text))
            {
                // State is required only when CountryHelper recognises the country as the United
                // States or Canada. With an empty country this test decides the State check, and
                // CountryValidator flags the empty country separately.
                if (CountryHelper.IsUnitedStates(Country.Text) || CountryHelper.IsCanada(Country.Text))
                {
                    StateValidator.IsValid = false;
                }
            }
            if (string.IsNullOrEmpty(PostalCode.Text))
            {
                PostalCodeValidator.IsValid = false;
            }
            if (string.IsNullOrEmpty(Country.Text))
            {
                CountryValidator.IsValid = false;
            }
            if (string.IsNullOrEmpty(ShipToContact.Text))
            {
                ContactValidator.IsValid = false;
            }
            if (string.IsNullOrEmpty(ShipToCompany.Text))
            {
                CompanyValidator.IsValid = false;
            }
            if (string.IsNullOrEmpty(ShipToPhone.Text))
            {
                PhoneValidator.IsValid = false;
            }
        }

        /// <summary>
        /// Shows a base object in the boxes, the reverse of MapToSession's copy. The email field
        /// has no box, so it is not shown.
        /// </summary>
        protected void BindBaseToScreen(dsBaseClass dsBase)
        {
            OrderNumber.Text = dsBase.OrderNumber;
            ShipToContact.Text = dsBase.ShipToContact;
            ShipToCompany.Text = dsBase.ShipToCompany;
            ShipToPhone.Text = dsBase.ShipToPhone;
            AddressLine1.Text = dsBase.ShipToAddress1;
            AddressLine2.Text = dsBase.ShipToAddress2;
            AddressLine3.Text = dsBase.ShipToAddress3;
            City.Text = dsBase.ShipToCity;
            State.Text = dsBase.ShipToState;
            PostalCode.Text = dsBase.ShipToZip;
            Country.Text = dsBase.ShipToCountry;
            Residential.Checked = dsBase.IsResidential;
        }

        /// <summary>
        /// Empties the address and contact boxes but keeps OrderNumber and the AddressBook
        /// checkbox, because Lookup_Click still needs them after clearing.
        /// </summary>
        protected void ClearControls()
        {
            ShipToContact.Text = string.Empty;
            ShipToCompany.Text = string.Empty;
            ShipToPhone.Text = string.Empty;
            AddressLine1.Text = string.Empty;
            AddressLine2.Text = string.Empty;
            AddressLine3.Text = string.Empty;
            City.Text = string.Empty;
            State.Text = string.Empty;
            PostalCode.Text = string.Empty;
            Country.Text = string.Empty;
            Residential.Checked = false;
        }

        /// <summary>
        /// Looks up the typed number and, on success, shows the result and replaces the session
        /// order. Every failure path returns before the session is touched. The boxes have been
        /// cleared by then, so they stay empty after a failed lookup.
        /// </summary>
        protected void Lookup_Click(object sender, EventArgs e)
        {
            // A number of only spaces is rejected here. The address-book and plugin lookups are
            // therefore never called with a blank key.
            if (string.IsNullOrWhiteSpace(OrderNumber.Text))
            {
                ShowLookupMessage(false, "Order number is required for lookup.");
                return;
            }
            ClearControls();
            // if calling the order lookup, this will get overwritten in this method with data from the lookup result.  If using addresses from the address book, the these values will persist.
            dsBaseClass dsBase = ((TotalOrderRateShopper)Page).CreateBaseClass();
            dsBase.AddressBookShipment = false;

            if (AddressBook.Checked)
            {
                // Address-book entries are found by lookup id within the current site.
                // SessionSiteName gives "" when no site name is in session.
                AddressBookInfo addressInfo = AddressBookModifier.GetAddressByLookupId(SessionSiteName, OrderNumber.Text);
                if (null == addressInfo)
                {
                    // Uses the one-argument overload, so the user sees "Order number not found.".
                    ShowLookupMessage(false);
                    return;
                }
                dsBase.OrderNumber = addressInfo.LookupID;
                dsBase.ShipToContact = addressInfo.ShipToContact;
                dsBase.ShipToCompany = addressInfo.ShipToCompany;
                dsBase.ShipToPhone = addressInfo.ShipToPhone;
                dsBase.ShipToEmailAddress = addressInfo.ShipToEmail;
                dsBase.ShipToAddress1 = addressInfo.ShipToAddress1;
                dsBase.ShipToAddress2 = addressInfo.ShipToAddress2;
                dsBase.ShipToAddress3 = addressInfo.ShipToAddress3;
                dsBase.ShipToCity = addressInfo.ShipToCity;
                dsBase.ShipToState = addressInfo.ShipToState;
                dsBase.ShipToZip = addressInfo.ShipToZip;
                dsBase.ShipToCountry = addressInfo.ShipToCountry;
                // NonOrderShipment is left as CreateBaseClass set it. Only the plugin branch sets
                // it explicitly.
                dsBase.AddressBookShipment = true;
            }
            else
            {
                dsBase.OrderNumber = OrderNumber.Text;
                try
                {
                    // The plugin returns the object to use, which may not be the one passed in, so
                    // dsBase is reassigned.
                    dsBase = Web.Components.AppHelper.ShipmentsPlugin.On_Lookup(dsBase);

                    // A configured EmptyShipmentsPlugin counts as "not found" even when it returns
                    // an object, because it has no real orders to give.
                    if (null == dsBase || Web.Components.AppHelper.ShipmentsPlugin is EmptyShipmentsPlugin)
                    {
                        ShowLookupMessage(false);
                        return;
                    }
                }
                catch (OrderNotFoundException)
                {
                    ShowLookupMessage(false);
                    return;
                }
                catch (Exception ex)
                {
                    TransactionException tsEx;
                    TransactionExceptionLogger logger = new TransactionExceptionLogger();
                    // Any other exception is logged as a TransactionException, wrapping it first
                    // when it is not already one. The user sees only a generic message.
                    if ((tsEx = ex as TransactionException) != null)
                    {
                        logger.Log(tsEx);
                    }
                    else
                    {
                        logger.Log(new TransactionException(ex));
                    }
                    ShowLookupMessage(false, "There was a problem looking up your order.");
                    return;
                }
                // A successful plugin lookup marks this as a shipment for a real order.
                dsBase.NonOrderShipment = false;
            }

            ShowLookupMessage(true, "Order lookup complete");
            BindBaseToScreen(dsBase);
            HttpContext.Current.Session.Remove("Order");
            HttpContext.Current.Session.Add("Order", dsBase);
        }

        /// <summary>
        /// Failure overload with the default "Order number not found." text.
        /// </summary>
        protected void ShowLookupMessage(bool success)
        {
            ShowLookupMessage(success, "Order number not found.");
        }

        /// <summary>
        /// Toggles the success label and failure image and queues a client call to LookupMessage.
        /// For (true, "Order lookup complete") the script is
        /// $(document).ready(function(){LookupMessage(true, 'Order lookup complete');});.
        /// </summary>
        protected void ShowLookupMessage(bool success, string message)
        {
            string s = success ? "true" : "false";
            string callbackScript = String.Concat("$(document).ready(function(){LookupMessage(", s, ", '", message, "');});");
            if (success)
            {
                LookupFailed.Visible = false;
                LookupSuccess.Visible = true;
            }
            else
            {
                LookupFailed.Visible = true;
                LookupSuccess.Visible = false;
            }
            // The block is registered under the key "lookupMesage" for typeof(Page). A second
            // registration with the same type and key in one request is ignored, so the first
            // message wins.
            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "lookupMesage", callbackScript, true);
        }

        protected string SessionSiteName
        {
            get
            {
                // Gives "" when the session has no "SiteName" entry or it is not a string.
                return Session["SiteName"] as string ?? string.Empty;
            }
        }
    }
}
