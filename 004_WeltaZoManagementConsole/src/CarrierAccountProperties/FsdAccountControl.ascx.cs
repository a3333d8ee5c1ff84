/*
 * Shows and edits an FsdAccountProperties record in a web user control. On the first request
 * Page_Load fills the reference-field, signature and time drop-downs. On every request it then
 * copies AccountProperties.Item into the controls when that item is present. GetAccountProperties
 * goes the other way: it builds a new FsdAccountProperties from whatever the controls hold, taking
 * each drop-down field from its selected value. The lists are always filled before stored values
 * are selected in them.
 */
using WeltaZo.ManagementConsole.Components;
using WeltaZo.Integration.DataObjects.Management;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
	public partial class FsdAccountControl : AccountPropertiesUserControl
	{
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are built only on the first request. On postbacks they are left alone, so
            // their items must carry over from the earlier request.
            if (!Page.IsPostBack)
            {
                InitReferenceLists();
                
                InitSignatureOptions(signatureOptionDropDownList);

                FillWithTimeOfDayIncrements(readyTimeDropDownList);
                FillWithTimeOfDayIncrements(businessOpenTimeDropDownList);
                FillWithTimeOfDayIncrements(businessCloseTimeDropDownList);
            }

            // This runs on postbacks too, so whenever AccountProperties.Item is set, its values
            // are written over the controls on that request. An item of another type becomes null
            // through the as cast, and LoadAccountProperties then changes nothing.
            if (this.AccountProperties != null && this.AccountProperties.Item != null)
            {
                FsdAccountProperties properties = this.AccountProperties.Item as FsdAccountProperties;
                LoadAccountProperties(properties);
            }
        }

        /// <summary>
        /// Builds a fresh FsdAccountProperties from the controls' current state. A drop-down left
        /// on None yields an empty string, because that item's value is empty.
        /// </summary>
        public override object GetAccountProperties()
        {
            return new FsdAccountProperties()
            {
                BillingAccountNumber = fsdAccountNumberTextBox.Text,
                FsdUserName = fsdUserNameTextBox.Text,
                FsdUserKey = fsdUserKeyTextBox.Text,
                FsdUserPassword = fsdUserPwdTextBox.Text,
                ProductDescription = productDescriptionTextBox.Text,
                PromoCode = promoCodeTextBox.Text,
                ReadyTime = readyTimeDropDownList.SelectedValue,
                BusinessHoursOpenTime = businessOpenTimeDropDownList.SelectedValue,
                BusinessHoursCloseTime = businessCloseTimeDropDownList.SelectedValue,
                SignatureOption = signatureOptionDropDownList.SelectedValue,
                ProductDescriptionRefField = productDescriptionRefDropDownList.SelectedValue,
                ReferenceField1 = reference1DropDownList.SelectedValue,
                ReferenceField2 = reference2DropDownList.SelectedValue,
                ReferenceField3 = reference3DropDownList.SelectedValue,
                ReferenceField4 = reference4DropDownList.SelectedValue,
                ReferenceField5 = reference5DropDownList.SelectedValue,
                LabelRef1Text = labelRefText1TextBox.Text,
                LabelRef1Field = labelRef1DropDownList.SelectedValue,
                LabelRef2Text = labelRefText2TextBox.Text,
                LabelRef2Field = labelRef2DropDownList.SelectedValue,
                LabelRef3Text = labelRefText3TextBox.Text,
                LabelRef3Field = labelRef3DropDownList.SelectedValue,

            };
        }

        /// <summary>
        /// Drop-downs are matched by value, not by text. Each stored reference must therefore be
        /// the table-qualified value (for example rstShipments.ShipToZip), and each stored time its
        /// HH:mm value (for example 16:30).
        /// </summary>
        private void LoadAccountProperties(FsdAccountProperties properties)
        {
            if (properties != null)
            {
                fsdAccountNumberTextBox.Text = properties.BillingAccountNumber;
                fsdUserNameTextBox.Text = properties.FsdUserName;
                fsdUserKeyTextBox.Text = properties.FsdUserKey;
                fsdUserPwdTextBox.Text = properties.FsdUserPassword;
                productDescriptionTextBox.Text = properties.ProductDescription;
                promoCodeTextBox.Text = properties.PromoCode;
                FormHelper.SetListSelectionByValue(readyTimeDropDownList, properties.ReadyTime);
                FormHelper.SetListSelectionByValue(businessOpenTimeDropDownList, properties.BusinessHoursOpenTime);
                FormHelper.SetListSelectionByValue(businessCloseTimeDropDownList, properties.BusinessHoursCloseTime);
                FormHelper.SetListSelectionByValue(signatureOptionDropDownList, properties.SignatureOption);
                FormHelper.SetListSelectionByValue(productDescriptionRefDropDownList, properties.ProductDescriptionRefField);
                FormHelper.SetListSelectionByValue(reference1DropDownList, properties.ReferenceField1);
                FormHelper.SetListSelectionByValue(reference2DropDownList, properties.ReferenceField2);
                FormHelper.SetListSelectionByValue(reference3DropDownList, properties.ReferenceField3);
                FormHelper.SetListSelectionByValue(reference4DropDownList, properties.ReferenceField4);
                FormHelper.SetListSelectionByValue(reference5DropDownList, properties.ReferenceField5);

                labelRefText1TextBox.Text = properties.LabelRef1Text;
                FormHelper.SetListSelectionByValue(labelRef1DropDownList, properties.LabelRef1Field);
                labelRefText2TextBox.Text = properties.LabelRef2Text;
                FormHelper.SetListSelectionByValue(labelRef2DropDownList, properties.LabelRef2Field);
                labelRefText3TextBox.Text = properties.LabelRef3Text;
                FormHelper.SetListSelectionByValue(labelRef3DropDownList, properties.LabelRef3Field);
            }            
        }

        /// <summary>
        /// Gives each of the nine reference drop-downs its own freshly built field items, with None
        /// first. Separate ListItem objects per list matter because a ListItem carries its own
        /// Selected state, so a shared item would tie one list's selection to another's.
        /// </summary>
        protected void InitReferenceLists()
        {
            foreach (DropDownList list in new[] { productDescriptionRefDropDownList, reference1DropDownList, reference2DropDownList, reference3DropDownList, reference4DropDownList, reference5DropDownList, 
                labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList })
            {
                list.Items.Clear();
                list.Items.AddRange(AvailableReferenceFields());
                // Inserted after the sorted fields so None stays at index 0 whatever the
                // alphabetical order puts first.
                list.Items.Insert(0, None);
            }
        }


        /// <summary>
        /// The saved value is the short code in each item's value, not its label; None saves an
        /// empty string.
        /// </summary>
        protected void InitSignatureOptions(System.Web.UI.WebControls.DropDownList list)
        {
            if (list != null)
            {
                list.Items.Clear();
                list.Items.Add(new ListItem("None", string.Empty));
                list.Items.Add(new ListItem("Direct Signature", "DSR"));
                list.Items.Add(new ListItem("Indirect Signature", "ISR"));
                list.Items.Add(new ListItem("Adult Signature", "ASR"));
            }
        }

        protected void FillWithTimeOfDayIncrements(System.Web.UI.WebControls.DropDownList list)
        {
            if (list != null)
            {
                // Clearing first keeps a second call from appending a duplicate set of times.
                list.Items.Clear();

                // start at 12:00 AM
                DateTime time = DateTime.Today;

                // increment in 15 min intervals until we get to the next day
                while (time.Date == DateTime.Today.Date)
                {
                    // Adding a plain string sets both text and value, and HH is a 24-hour clock.
                    // So 4:30 PM is stored as 16:30, and the loop adds 96 entries from 00:00 to
                    // 23:45 (24 hours × 4 per hour) before the date rolls over.
                    list.Items.Add(time.ToString("HH:mm"));
                    time = time.AddMinutes(15);
                }

                // Preselects 16:30 as the default. LoadAccountProperties runs after this in
                // Page_Load, so a stored time is applied after the default.
                FormHelper.SetListSelectionByText(list, "16:30");
            }
        }   

		/// <summary>
		/// Text is the field name shown to the user, and value is a table-qualified column name,
		/// which is what gets saved. Sorting by display text gives alphabetical order, e.g.
		/// FromReference, then InternalShipmentNumber, then OrderNumber.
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
				new ListItem("ShipToZip", "rstShipments.ShipToZip"),
				new ListItem("PackageNumber", "rstPackages.PackageNumber"),
				new ListItem("ReferenceP1", "rstPackages.ReferenceP1"),
				new ListItem("ReferenceP2", "rstPackages.ReferenceP2")

			}.OrderBy(x => x.Text).ToArray();
		}

        /// <summary>
        /// Returns a new item on every read so each list owns its own None; its empty value is what
        /// an unused reference slot saves.
        /// </summary>
        protected ListItem None
        {
            get { return new ListItem("None", string.Empty); }
        }

	}
}
