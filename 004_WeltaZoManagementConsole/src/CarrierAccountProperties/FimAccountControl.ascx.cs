/*
 * Edits one carrier account's settings in a web form. On the first request it fills the mode list
 * from the enum names and builds two reference-field lists; then, on every request, it copies a
 * stored account object into the controls. GetAccountProperties goes the other way, reading the
 * controls back into a new account object with trimmed codes and the mode parsed from its name.
 * The two directions meet in the mode list: its items are enum names, so the name written by
 * loading is the name parsed by saving.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public class FimAccountControl : AccountPropertiesUserControl
    {
        protected System.Web.UI.WebControls.TextBox custCode;
        protected System.Web.UI.WebControls.TextBox serviceId;
        protected System.Web.UI.WebControls.DropDownList awbMode;
        protected System.Web.UI.WebControls.DropDownList airWaybillReference;
        protected System.Web.UI.WebControls.DropDownList shipperReference;

        /// <summary>
        /// The lists are built only on the first request, before the stored values are applied, so
        /// that selecting an entry by value has items to match. The copy from the stored object
        /// runs on postbacks as well.
        /// </summary>
        protected void Page_Load( object sender, EventArgs e )
        {
            if( !Page.IsPostBack ) {
                awbMode.DataSource = Enum.GetNames( typeof (FimAirWaybillMode) );
                awbMode.DataBind();

                InitShipperReferenceList();
                InitAirWaybillReferenceList();
            }
            if( AccountProperties != null && this.AccountProperties.Item != null ) {
                FimAccountProperties credentials = this.AccountProperties.Item as FimAccountProperties;
                LoadAccountProperties( credentials );
            }
        }

        /// <summary>
        /// Builds a placeholder entry with an empty value, followed by fourteen order, shipment and
        /// package fields, and binds them to the air waybill list. These are the same entries, in
        /// the same order, as in the shipper reference list.
        /// </summary>
        private void InitAirWaybillReferenceList()
        {
            var references = new List<System.Web.UI.WebControls.ListItem>();

            references.Add( new System.Web.UI.WebControls.ListItem( "--Select--", "" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "OrderNumber", "rstOrders.OrderNumber" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ShipmentNumber", "rstShipments.ShipmentNumber" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "PackageNumber", "rstPackages.PackageNumber" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "InternalShipmentNumber",
                                                                    "rstShipments.InternalShipmentNumber" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "FromReference", "rstShipments.FromReference" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ShipToCustomer", "rstShipments.ShipToCustomer" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ShipToReference", "rstShipments.ShipToReference" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ProductCode", "rstShipments.ProductCode" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ReferenceS1", "rstShipments.ReferenceS1" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ReferenceS2", "rstShipments.ReferenceS2" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ReferenceS3", "rstShipments.ReferenceS3" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ReferenceS4", "rstShipments.ReferenceS4" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ReferenceP1", "rstPackages.ReferenceP1" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ReferenceP2", "rstPackages.ReferenceP2" ) );
            airWaybillReference.DataSource = references.ToArray();
            airWaybillReference.DataBind();
            // Index 0 is the placeholder, so a new form starts with no field chosen until loading
            // selects a stored one.
            airWaybillReference.SelectedIndex = 0; //--Select--
        }

        /// <summary>
        /// Mirrors the air waybill list entry for entry. Changing the fields offered in one list
        /// does not change the other, so both must be edited together to stay alike.
        /// </summary>
        private void InitShipperReferenceList()
        {
            var references = new List<System.Web.UI.WebControls.ListItem>();

            references.Add( new System.Web.UI.WebControls.ListItem( "--Select--", "" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "OrderNumber", "rstOrders.OrderNumber" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ShipmentNumber", "rstShipments.ShipmentNumber" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "PackageNumber", "rstPackages.PackageNumber" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "InternalShipmentNumber",
                                                                    "rstShipments.InternalShipmentNumber" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "FromReference", "rstShipments.FromReference" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ShipToCustomer", "rstShipments.ShipToCustomer" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ShipToReference", "rstShipments.ShipToReference" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ProductCode", "rstShipments.ProductCode" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ReferenceS1", "rstShipments.ReferenceS1" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ReferenceS2", "rstShipments.ReferenceS2" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ReferenceS3", "rstShipments.ReferenceS3" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ReferenceS4", "rstShipments.ReferenceS4" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ReferenceP1", "rstPackages.ReferenceP1" ) );
            references.Add( new System.Web.UI.WebControls.ListItem( "ReferenceP2", "rstPackages.ReferenceP2" ) );
            shipperReference.DataSource = references.ToArray();
            shipperReference.DataBind();
            shipperReference.SelectedIndex = 0; //--Select--
        }

        /// <summary>
        /// Builds a fresh account object from the current control state. The codes are trimmed of
        /// surrounding spaces. The mode text is parsed back to the enum by name, which matches
        /// because the list was bound from the enum's own names; Enum.Parse throws if the text
        /// matches no name.
        /// </summary>
        public override object GetAccountProperties()
        {
            FimAccountProperties accountProperties = new FimAccountProperties
                                                         {
                                                             CustCode = custCode.Text.Trim(),
                                                             ServiceID = serviceId.Text.Trim(),
                                                             AWBMode = (FimAirWaybillMode)Enum.Parse( typeof(FimAirWaybillMode), awbMode.Text ),
                                                             AWBReferenceField = airWaybillReference.SelectedItem.Value,
                                                             ShipperReferenceField = shipperReference.SelectedItem.Value
                                                         };

            return accountProperties;
        }

        /// <summary>
        /// Copies a stored account into the controls, overwriting whatever they held. The mode is
        /// converted to its enum name before matching, because the mode list's items were bound
        /// from Enum.GetNames and so hold names, not numbers.
        /// </summary>
        private void LoadAccountProperties( FimAccountProperties accountProperties )
        {
            custCode.Text = accountProperties.CustCode;
            serviceId.Text = accountProperties.ServiceID;
            FormHelper.SetListSelectionByValue( awbMode, accountProperties.AWBMode.ToString() );
            FormHelper.SetListSelectionByValue( airWaybillReference, accountProperties.AWBReferenceField );
            FormHelper.SetListSelectionByValue( shipperReference, accountProperties.ShipperReferenceField );
        }
    }
}
