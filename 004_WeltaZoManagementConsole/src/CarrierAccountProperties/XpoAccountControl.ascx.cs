/*
 * Edits one carrier account's settings in a web form: a shipper number, a transaction mode, a
 * label format and eight reference-field lists, six of which are paired with free-text codes or
 * label texts. On the first request the lists are filled; then, on every request, a stored account
 * object, if present, is copied into the controls. GetAccountProperties reads the controls back
 * into a new account object and parses the mode and the label format by enum name. All eight
 * reference lists share one sorted field set headed by a None entry with an empty value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public class XpoAccountControl : AccountPropertiesUserControl
    {
        protected System.Web.UI.WebControls.TextBox ShipperNumberTextBox;
        protected System.Web.UI.WebControls.DropDownList TransactionModeList;
        protected System.Web.UI.WebControls.DropDownList ShipperReferenceList;
        protected System.Web.UI.WebControls.DropDownList PurchaseOrderNumberReferenceList;

        protected System.Web.UI.WebControls.DropDownList LabelFormat;

        protected System.Web.UI.WebControls.TextBox AdditionalReference1CodeTextBox;
        protected System.Web.UI.WebControls.DropDownList AdditionalReference1List;
        protected System.Web.UI.WebControls.TextBox AdditionalReference2CodeTextBox;
        protected System.Web.UI.WebControls.DropDownList AdditionalReference2List;
        protected System.Web.UI.WebControls.TextBox AdditionalReference3CodeTextBox;
        protected System.Web.UI.WebControls.DropDownList AdditionalReference3List;

        protected System.Web.UI.WebControls.TextBox labelRefText1TextBox;
        protected System.Web.UI.WebControls.DropDownList labelRef1DropDownList;
        protected System.Web.UI.WebControls.TextBox labelRefText2TextBox;
        protected System.Web.UI.WebControls.DropDownList labelRef2DropDownList;
        protected System.Web.UI.WebControls.TextBox labelRefText3TextBox;
        protected System.Web.UI.WebControls.DropDownList labelRef3DropDownList;

        /// <summary>
        /// Filling the lists has to come before loading, because loading selects items by value or
        /// text and needs those items to exist.
        /// </summary>
        protected void Page_Load( object sender, System.EventArgs e )
        {
            if( !Page.IsPostBack ) {
                InitLabelFormat();
                InitReferenceLists();
                InitializeTransactionMode();
            }

            if( AccountProperties != null && this.AccountProperties.Item != null ) {
                XpoAccountProperties accountProperties = this.AccountProperties.Item as XpoAccountProperties;
                LoadAccountProperties( accountProperties );
            }
        }

        /// <summary>
        /// Text boxes are copied without trimming, unlike the Fim form. Both enum fields are parsed
        /// by name. The transaction mode list holds the strings from Enum.GetNames, and each label
        /// format item's value equals its text, which is the enum name. Enum.Parse throws if the
        /// selected text matches no name.
        /// </summary>
        public override object GetAccountProperties()
        {
            XpoAccountProperties account = new XpoAccountProperties {
                ShipperNumber = ShipperNumberTextBox.Text,
                TransactionMode = (AccountType)Enum.Parse(typeof(AccountType), TransactionModeList.Text),
                ShipperReferenceField = ShipperReferenceList.SelectedValue,
                PurchaseOrderNumberReferenceField = PurchaseOrderNumberReferenceList.SelectedValue,
                LabelFormat = (XpoLabelFormat)Enum.Parse(typeof(XpoLabelFormat), LabelFormat.SelectedValue),
                AdditionalReference1Field = AdditionalReference1List.SelectedValue,
                AdditionalReference1Code = AdditionalReference1CodeTextBox.Text,
                AdditionalReference2Field = AdditionalReference2List.SelectedValue,
                AdditionalReference2Code = AdditionalReference2CodeTextBox.Text,
                AdditionalReference3Field = AdditionalReference3List.SelectedValue,
                AdditionalReference3Code = AdditionalReference3CodeTextBox.Text,
                LabelRef1Text = labelRefText1TextBox.Text,
                LabelRef1Field = labelRef1DropDownList.SelectedValue,
                LabelRef2Text = labelRefText2TextBox.Text,
                LabelRef2Field = labelRef2DropDownList.SelectedValue,
                LabelRef3Text = labelRefText3TextBox.Text,
                LabelRef3Field = labelRef3DropDownList.SelectedValue,
            };

            return account;
        }

        /// <summary>
        /// The transaction mode is matched by text, while every other list is matched by value. For
        /// the mode list, text and value are the same enum name, because items bound from a string
        /// array take that string as both.
        /// </summary>
        private void LoadAccountProperties( XpoAccountProperties account )
        {
            ShipperNumberTextBox.Text = account.ShipperNumber;
            FormHelper.SetListSelectionByText( TransactionModeList, account.TransactionMode.ToString() );
            FormHelper.SetListSelectionByValue( ShipperReferenceList, account.ShipperReferenceField );
            FormHelper.SetListSelectionByValue( PurchaseOrderNumberReferenceList, account.PurchaseOrderNumberReferenceField );
            FormHelper.SetListSelectionByValue( LabelFormat, account.LabelFormat.ToString() );
            AdditionalReference1CodeTextBox.Text = account.AdditionalReference1Code;
            FormHelper.SetListSelectionByValue( AdditionalReference1List, account.AdditionalReference1Field );
            AdditionalReference2CodeTextBox.Text = account.AdditionalReference2Code;
            FormHelper.SetListSelectionByValue( AdditionalReference2List, account.AdditionalReference2Field );
            AdditionalReference3CodeTextBox.Text = account.AdditionalReference3Code;
            FormHelper.SetListSelectionByValue( AdditionalReference3List, account.AdditionalReference3Field );

            labelRefText1TextBox.Text = account.LabelRef1Text;
            FormHelper.SetListSelectionByValue( labelRef1DropDownList, account.LabelRef1Field );
            labelRefText2TextBox.Text = account.LabelRef2Text;
            FormHelper.SetListSelectionByValue( labelRef2DropDownList, account.LabelRef2Field );
            labelRefText3TextBox.Text = account.LabelRef3Text;
            FormHelper.SetListSelectionByValue( labelRef3DropDownList, account.LabelRef3Field );
        }

        public void InitializeTransactionMode()
        {
            TransactionModeList.DataSource = Enum.GetNames( typeof (AccountType) );
            TransactionModeList.DataBind();
        }

        protected void InitLabelFormat()
        {
            // ListItem(string) sets both text and value to the name, so a saved label format such
            // as its ToString() form matches an item by value. Items are appended without
            // clearing, which relies on this running only on the first request.
            IEnumerable<XpoLabelFormat> formats = Enum.GetValues(typeof(XpoLabelFormat)).Cast<XpoLabelFormat>();
            this.LabelFormat.Items.AddRange( formats.Select(x=>new ListItem(x.ToString())).ToArray());
        }



        protected void InitReferenceLists()
        {
            // Each list is cleared, refilled and given the None entry at index 0, so the sorted
            // fields follow it. AvailableReferenceFields and None are called once per list, so
            // every list gets its own ListItem objects. Sharing one set would share each item's
            // selected state across lists.
            foreach( DropDownList list in
                new[]
                {
                    ShipperReferenceList,
                    PurchaseOrderNumberReferenceList,
                    AdditionalReference1List,
                    AdditionalReference2List,
                    AdditionalReference3List,
                    labelRef1DropDownList,
                    labelRef2DropDownList,
                    labelRef3DropDownList,
                }) {
                list.Items.Clear();
                list.Items.AddRange( AvailableReferenceFields() );
                list.Items.Insert( 0, None );
            }
        }

        /// <summary>
        /// Returns the fourteen fields sorted by display text rather than in the order written. For
        /// example, FromReference, InternalShipmentNumber, OrderNumber, PackageNumber, ProductCode
        /// and ReferenceP1 come first. The values keep their dotted form, such as
        /// rstShipments.ReferenceS1.
        /// </summary>
        protected ListItem[] AvailableReferenceFields()
        {
            var allItems = new List<ListItem> {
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
            };

            return allItems.OrderBy( x => x.Text ).ToArray();
        }

        /// <summary>
        /// Returns a new item on every read, so each list that inserts it owns a separate instance.
        /// Its empty value is what gets saved when no field is chosen.
        /// </summary>
        protected ListItem None
        {
            get { return new ListItem( "None", string.Empty ); }
        }
    }
}
