/*
 * Edits the settings of a Dlv carrier account in an ASP.NET user control and lets the user ask the
 * carrier service for a store. Page_Load builds the drop-downs on the first request and copies
 * stored DlvAccountProperties into the controls. It then shows any transaction message passed in
 * the request, and defaults the store alias to the request's SiteName when nothing else filled it.
 * GetAccountProperties reads the controls back into a new object. RetrieveStoreButton_Click saves
 * that object on Account, sends a Retrieve Store message through ServiceHelper and reports
 * failures in the TransactionResult label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

using WeltaZo.Integration.Resources.Logging;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class DlvAccountControl : AccountPropertiesUserControl
    {
        public DlvAccountControl()

        {
        }

        /// <summary>
        /// Order matters here. The lists are built before stored values are selected, and the alias
        /// default is checked only after LoadAccountProperties has had its chance to set a stored
        /// alias.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitReferenceLists();
                LoadTransactionModes(TransactionModeList);
                FillWithTimeOfDayIncrements(LatestReadyTimeDropDownList);
            }

            if (AccountProperties != null && AccountProperties.Item != null)
            {
                var props = AccountProperties.Item as DlvAccountProperties;

                LoadAccountProperties(props);
            }

            // Both transId and transMsg must be present; Request[...] looks across the query
            // string, form, cookies and server variables. The decoded text is HTML-encoded so it
            // appears as literal text in the label.
            if (!string.IsNullOrEmpty(Request["transId"]) && !string.IsNullOrEmpty(Request["transMsg"]))
            {
                TransactionResult.Visible = true;
                TransactionResult.Text = HttpUtility.HtmlEncode(DecodeTransactionMessage(Request["transMsg"]).FormatMessage());
            }

            // Runs only on the first request, so an alias the user typed or cleared is not
            // replaced on postback. LoadAccountProperties skips an empty stored alias, which
            // leaves the box empty for this default.
            if (!Page.IsPostBack && String.IsNullOrEmpty(StoreAliasTextBox.Text.Trim()))
            {
                this.StoreAliasTextBox.Text = Request.Params["SiteName"].ToString();
            }
        }

        public override object GetAccountProperties()
        {
            // TransactionMode parses "Test" or "Production" into DlvTransactionMode and throws if
            // that enum has no member of that name. Boolean.Parse accepts "True" or "False" in any
            // case, with surrounding spaces, and throws FormatException for anything else,
            // including an empty box.
            var props = new DlvAccountProperties
            {
                TransactionMode = (DlvTransactionMode)Enum.Parse(typeof(DlvTransactionMode), TransactionModeList.SelectedValue),
                StoreAlias = StoreAliasTextBox.Text,
                StoreID = StoreIDTextBox.Text,
                StoreType = StoreTypeTextBox.Text,
                StoreOffersDelivery = Boolean.Parse(StoreOffersDeliveryTextBox.Text),
                StoreOffersFetches = Boolean.Parse(StoreOffersFetchesTextBox.Text),
                OrderReference = OrderReferenceDropDownList.SelectedValue,
                LatestReadyTime = LatestReadyTimeDropDownList.SelectedValue,
                LabelRef1Text = labelRefText1TextBox.Text,
                LabelRef1Field = labelRef1DropDownList.SelectedValue,
                LabelRef2Text = labelRefText2TextBox.Text,
                LabelRef2Field = labelRef2DropDownList.SelectedValue,
                LabelRef3Text = labelRefText3TextBox.Text,
                LabelRef3Field = labelRef3DropDownList.SelectedValue
            };

            return props;
        }

        private void LoadAccountProperties(DlvAccountProperties properties)
        {
            if (properties != null)
            {
                TransactionModeList.SetListSelectionByValue(properties.TransactionMode.ToString());
                // An empty stored alias leaves the box as it is, so the SiteName default in
                // Page_Load can fill it.
                if (!string.IsNullOrEmpty(properties.StoreAlias)) { StoreAliasTextBox.Text = properties.StoreAlias; }
                StoreIDTextBox.Text = properties.StoreID;
                StoreTypeTextBox.Text = properties.StoreType;
                // bool.ToString gives "True" or "False", which Boolean.Parse reads back in
                // GetAccountProperties.
                StoreOffersDeliveryTextBox.Text = properties.StoreOffersDelivery.ToString();
                StoreOffersFetchesTextBox.Text = properties.StoreOffersFetches.ToString();
                OrderReferenceDropDownList.SetListSelectionByValue(properties.OrderReference);
                // On the first request this runs after FillWithTimeOfDayIncrements, so a stored
                // time replaces the 16:30 default.
                LatestReadyTimeDropDownList.SetListSelectionByValue(properties.LatestReadyTime);
                labelRefText1TextBox.Text = properties.LabelRef1Text;
                labelRef1DropDownList.SetListSelectionByValue(properties.LabelRef1Field);
                labelRefText2TextBox.Text = properties.LabelRef2Text;
                labelRef2DropDownList.SetListSelectionByValue(properties.LabelRef2Field);
                labelRefText3TextBox.Text = properties.LabelRef3Text;
                labelRef3DropDownList.SetListSelectionByValue(properties.LabelRef3Field);
            }
        }

        protected void InitReferenceLists()
        {
            // Four lists get fresh sorted items with None first: the order reference list and the
            // three label reference lists.
            var drops = new[] { OrderReferenceDropDownList, 
                                labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList };

            foreach (var drop in drops)
            {
                drop.Items.Clear();
                drop.Items.AddRange(AvailableReferenceFields());
                drop.Items.Insert(0, None);
            }
        }

        /// <summary>
        /// Fills 96 entries from 00:00 to 23:45 in 15-minute steps, with text and value both HH:mm.
        /// The loop stops when adding 15 minutes to 23:45 reaches the next day, and 16:30 is then
        /// selected as the default.
        /// </summary>
        protected void FillWithTimeOfDayIncrements(DropDownList list)
        {
            if (list != null)
            {
                list.Items.Clear();

                DateTime time = DateTime.Today;
                while (time.Date == DateTime.Today.Date)
                {
                    list.Items.Add(time.ToString("HH:mm"));
                    time = time.AddMinutes(15);
                }

                list.SetListSelectionByText("16:30");
            }
        }

        /// <summary>
        /// These values must match DlvTransactionMode member names for the parse in
        /// GetAccountProperties.
        /// </summary>
        protected void LoadTransactionModes(DropDownList list)
        {
            if (list == null) return;

            list.Items.Clear();

            list.Items.Add(new ListItem("Test - Sample Shipments", "Test"));
            list.Items.Add(new ListItem("Production - Live Shipments", "Production"));
        }

        /// <summary>
        /// Holds the same fifteen fields as the other carrier controls. Each call builds new items
        /// sorted by display text, with table.column strings as values.
        /// </summary>
        protected ListItem[] AvailableReferenceFields()
        {
            var items = new List<ListItem>
            {
                           new ListItem("OrderNumber", "rstOrders.OrderNumber") 
                  , new ListItem("FromReference", "rstShipments.FromReference") 
                  , new ListItem("InternalShipmentNumber", "rstShipments.InternalShipmentNumber") 
                  , new ListItem("ProductCode", "rstShipments.ProductCode") 
                  , new ListItem("ReferenceS1", "rstShipments.ReferenceS1") 
                  , new ListItem("ReferenceS2", "rstShipments.ReferenceS2") 
                  , new ListItem("ReferenceS3", "rstShipments.ReferenceS3") 
                  , new ListItem("ReferenceS4", "rstShipments.ReferenceS4") 
                  , new ListItem("ShipmentNumber", "rstShipments.ShipmentNumber") 
                  , new ListItem("ShipToCustomer", "rstShipments.ShipToCustomer") 
                  , new ListItem("ShipToReference", "rstShipments.ShipToReference") 
                  , new ListItem("ShipToZip", "rstShipments.ShipToZip") 
                  , new ListItem("PackageNumber", "rstPackages.PackageNumber") 
                  , new ListItem("ReferenceP1", "rstPackages.ReferenceP1") 
                  , new ListItem("ReferenceP2", "rstPackages.ReferenceP2") 
            };

            // Alphabetize items.
            return items.OrderBy(x=>x.Text).ToArray();
        }

        /// <summary>
        /// Has an empty value, so a list left at None stores an empty string.
        /// </summary>
        protected ListItem None
        {
            get { return new ListItem("None", string.Empty); }
        }

        protected void RetrieveStoreButton_Click(object sender, EventArgs e)
        {
            // Account.AccountProperties is replaced with the current form values before
            // validation, so they are stored even when validation then fails.
            Account.AccountProperties = new AccountProperties { Item = GetAccountProperties() };
            var dlvProperties = Account.AccountProperties.Item as DlvAccountProperties;
            if (dlvProperties == null) { return; }

            // Validate runs the page validators, and no message is sent unless all of them pass.
            Validate();
            if (IsValid)
            {
                // The whole string is URL-encoded as one value, so its separators are escaped too.
                // Mode Test with alias "Main St" gives
                // "Type%3dRetrieveStore%26Mode%3dTest%26StoreAlias%3dMain+St".
                var transactionMessage = HttpUtility.UrlEncode(string.Format("Type=RetrieveStore&Mode={0}&StoreAlias={1}",
                    TransactionModeList.SelectedItem.Value, StoreAliasTextBox.Text.Trim()));

                var transactionResult = string.Empty;
                try
                {
                    var response = ServiceHelper.ProcessMessage("DLV",
                            Account.AccountName, Account.AccountNumber, Account.SiteName, string.Empty, "Retrieve Store", transactionMessage);

                    // A successful result leaves transactionResult empty, so the label is not
                    // changed here. When Result is false, service messages map to the
                    // unexpected-error text and no messages map to the no-response text; the
                    // service messages themselves are not shown.
                    if (response == null) transactionResult = "Transaction failed. No response from service.";
                    else if (response.Result == false)
                    {
                        if (response.Messages != null && response.Messages.Count() > 0)
                            transactionResult = "Transaction failed. An unexpected error occurred.";
                        else transactionResult = "Transaction failed. No response from service.";
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the call is logged and reduced to the generic failure
                    // text.
                    var logger = new SimpleLogging();
                    logger.Log(ex);
                    transactionResult = "Transaction failed. An unexpected error occurred.";
                }

                if (!string.IsNullOrEmpty(transactionResult))
                {
                    TransactionResult.Visible = true;
                    TransactionResult.Text = transactionResult;
                }
            }
        }                
    }
}
