/*
 * Edits Pmd carrier account settings. On the first request it fills the reference-field lists with
 * sorted fields and binds the upload transmission type list to the PmdUploadTransmissionType
 * names. Then, on every request with a saved item, it copies that item into the controls.
 * GetAccountProperties builds a new PmdAccountProperties from the controls and parses the
 * transmission type name back into the enum. Validate always passes, while a separate
 * server-validate handler rejects an SFTP private key file name that contains characters invalid
 * in file names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using WeltaZo.Integration.DataObjects.Management;
using System.IO;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public class PmdAccountControl : AccountPropertiesUserControl
    {
        protected TextBox BillingAccountNumber;
        protected DropDownList UploadTransmissionType;
        protected TextBox UploadServer;
        protected TextBox UploadUserName;
        protected TextBox UploadPassword;
        protected TextBox UploadPrivateKeyFile;
        protected TextBox ProductDescription;
        protected DropDownList ProductDescriptionRefField;
        protected DropDownList ReferenceField1;
        protected TextBox labelRefText1TextBox;
        protected DropDownList labelRef1DropDownList;
        protected TextBox labelRefText2TextBox;
        protected DropDownList labelRef2DropDownList;
        protected TextBox labelRefText3TextBox;
        protected DropDownList labelRef3DropDownList;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.InitReferenceLists();
                // Binding a string array makes each item's text and value the same enum name.
                // GetAccountProperties parses that name, and SetListSelection matches against it.
                this.UploadTransmissionType.DataSource = Enum.GetNames(typeof(PmdUploadTransmissionType));
                this.UploadTransmissionType.DataBind();
            }

            // Runs after the list setup so that the saved values have items to select.
            if (this.AccountProperties != null && this.AccountProperties.Item != null)
            {
                PmdAccountProperties pmdAccountProperties = this.AccountProperties.Item as PmdAccountProperties;
                this.LoadAccountProperties(pmdAccountProperties);
            }

        }

        public override void Validate()
        {
            // Always reports valid; the key-file check is made in Unnamed_ServerValidate instead.
            this.IsValid = true;
        }

        public override object GetAccountProperties()
        {
            // A new object is built on each call, so values that are not on the form are not
            // carried over. UploadTransmissionType.Text returns the selected value, which is an
            // enum name. A None selection saves an empty field name.
            return new PmdAccountProperties()
            {
                BillingAccountNumber = this.BillingAccountNumber.Text,
                ProductDescription = this.ProductDescription.Text,
                ProductDescriptionRefField = this.ProductDescriptionRefField.SelectedValue,
                ReferenceField1 = this.ReferenceField1.SelectedValue,
                UploadPassword = this.UploadPassword.Text,
                UploadPrivateKeyFile = this.UploadPrivateKeyFile.Text,
                UploadServer = this.UploadServer.Text,
                UploadTransmissionType = (PmdUploadTransmissionType)Enum.Parse(typeof(PmdUploadTransmissionType), this.UploadTransmissionType.Text),
                UploadUserName = this.UploadUserName.Text,
                LabelRef1Text = this.labelRefText1TextBox.Text,
                LabelRef1Field = this.labelRef1DropDownList.SelectedValue,
                LabelRef2Text = this.labelRefText2TextBox.Text,
                LabelRef2Field = this.labelRef2DropDownList.SelectedValue,
                LabelRef3Text = this.labelRefText3TextBox.Text,
                LabelRef3Field = this.labelRef3DropDownList.SelectedValue
            };
        }

        private void LoadAccountProperties(PmdAccountProperties account)
        {

            this.BillingAccountNumber.Text = account.BillingAccountNumber;
            this.ProductDescription.Text = account.ProductDescription;
            // Setting SelectedValue to a value the list does not hold throws, so saved reference
            // fields must be empty or one of the AvailableReferenceFields values. The same holds
            // for ReferenceField1.Text, which sets the selected value, and for the three label
            // lists below.
            this.ProductDescriptionRefField.SelectedValue = account.ProductDescriptionRefField;
            this.ReferenceField1.Text = account.ReferenceField1;
            this.UploadPassword.Text = account.UploadPassword;
            this.UploadPrivateKeyFile.Text = account.UploadPrivateKeyFile;
            this.UploadServer.Text = account.UploadServer;
            
            // The enum is matched by its name, the same string the data binding used as the item
            // value.
            SetListSelection(this.UploadTransmissionType, account.UploadTransmissionType);

            this.UploadUserName.Text = account.UploadUserName;
            this.labelRefText1TextBox.Text = account.LabelRef1Text;
            this.labelRef1DropDownList.SelectedValue = account.LabelRef1Field;
            this.labelRefText2TextBox.Text = account.LabelRef2Text;
            this.labelRef2DropDownList.SelectedValue = account.LabelRef2Field;
            this.labelRefText3TextBox.Text = account.LabelRef3Text;
            this.labelRef3DropDownList.SelectedValue = account.LabelRef3Field;
        }

        /// <summary>
        /// Selects the item whose value equals value.ToString(), for example SFTP for
        /// PmdUploadTransmissionType.SFTP. When no item matches, the current selection is left as
        /// it is.
        /// </summary>
        protected void SetListSelection<T>(DropDownList list, T value)
        {
            if (list == null)
            {
                return;
            }

            var item = list.Items.FindByValue(value.ToString());

            if (item != null)
            {
                item.Selected = true;
            }
        }

        #region reference lists init

        /// <summary>
        /// Populates all appropriate reference lists with standard
        /// values.
        /// </summary>
        protected void InitReferenceLists()
        {
            // init the reference lists with the standard entries
            var lists = new DropDownList[]
            {
                this.ReferenceField1,
                this.ProductDescriptionRefField,
                this.labelRef1DropDownList,
                this.labelRef2DropDownList,
                this.labelRef3DropDownList,
            };

            // Each list gets its own 17 sorted fields plus a new None item at index 0, so None
            // comes first and is the default, 18 items in all.
            foreach (var list in lists)
            {
                list.Items.Clear();

                list.Items.AddRange(this.AvailableReferenceFields());
                list.Items.Insert(0, new ListItem("None", string.Empty));
            }
        }

        /// <summary>
        /// Gets the standard reference fields that all drop downs should
        /// initially display.
        /// </summary>
        /// <returns>
        /// ListItem collection
        /// </returns>
        protected ListItem[] AvailableReferenceFields()
        {
            List<ListItem> list = new List<ListItem>()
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
            };

            // Sorting by text gives alphabetical order, for example FromReference first and
            // Shipper after ShipmentNumber, whatever the order written above.
            return list.OrderBy(x => x.Text).ToArray();
        }
        #endregion

        /// <summary>
        /// Server-validate handler. Only SFTP uploads check the key file, and the check fails when
        /// the text holds any character that is invalid in a file name. For example, id_rsa.ppk
        /// passes, while keys/id_rsa fails because / is in Path.GetInvalidFileNameChars. Every
        /// other transmission type passes.
        /// </summary>
        protected void Unnamed_ServerValidate(object source, ServerValidateEventArgs args)
        {
            args.IsValid = true;

            if ((PmdUploadTransmissionType)Enum.Parse(typeof(PmdUploadTransmissionType), this.UploadTransmissionType.Text) == PmdUploadTransmissionType.SFTP
                &&
                this.UploadPrivateKeyFile.Text.IndexOfAny(Path.GetInvalidFileNameChars()) > -1)
            {
                args.IsValid = false;
            }
        }
    }
}
