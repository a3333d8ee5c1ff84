using System;

using Lwd = WeltaZo.Integration.DataObjects.Management;

namespace bbW
{
	#region RrdLabel

	/// ---
	/// <summary>
	/// 	Builds a label for the RR Donnelley carrier.
	/// </summary>
	/// ---
	internal class RrdLabel
	{
		#region Fields (5) 

		/// ---
		/// <summary>
		/// The service the label is created for.
		/// </summary>
		readonly RrdService service;

		/// <summary>
		/// Builds the label text.
		/// </summary>
		readonly LabelTemplates.ShipmentInformation labelBuilder = new LabelTemplates.ShipmentInformation();

		/// ---
		/// <summary>
		/// The shipment to be included in the label.
		/// </summary>
		readonly WeltaZo.Core.Shipment shipment;

		/// ---
		/// <summary>
		/// The package to be included in the label.
		/// </summary>
		readonly WeltaZo.Integration.DataObjects.Shipping.Package package;

		/// ---
		/// <summary>
		/// The type of label to create.
		/// </summary>
		readonly WeltaZo.Integration.DataObjects.Shipping.LabelType labelType;

		#endregion Fields 

		#region Constructors (1) 

		/// ---
		/// <summary>
		/// Initializes a new instance of the <see cref="RrdLabel"/> class.
		/// </summary>
		/// ---
		/// <param name="shipment">
		/// The shipment containing information about the shipment.
		/// </param>
		/// ---
		/// <param name="package">
		/// The package containing information about the package.
		/// </param>
		/// ---
		/// <param name="labelType">
		/// The type of label.
		/// </param>
		/// ---
		public RrdLabel(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package,
			WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
		{
			// The fields must be assigned before BuildLabel runs, because the constructor calls it
			// and it reads every one of them.
			this.shipment = shipment;
			this.package = package;
			this.labelType = labelType;
			// The service is built from the site service code, and ToString uses it to choose the
			// label layout.
			service = new RrdService(shipment.SiteName, shipment.ShipmentInfo.ShipResult.ShippingService.SiteServiceCode);
			BuildLabel();
		}

		#endregion Constructors 

		#region Methods (3) 

		// Private Methods (2) 

		private void BuildLabel()
		{
			// The return line joins city, state and postal code into one string. When the country
			// name is null, "United States" is printed instead.
			labelBuilder.SetFromLines(
				shipment.ShipmentInfo.ShipFromAddress.CompanyName,
				shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
				shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
				shipment.ShipmentInfo.ShipFromAddress.City +", "+ shipment.ShipmentInfo.ShipFromAddress.State +
					" " + shipment.ShipmentInfo.ShipFromAddress.PostalCode,
				shipment.ShipmentInfo.ShipFromAddress.CountryName ?? "United States");
			// When there is no company name, the contact name goes on the label instead. City and
			// state are joined here, but the postal code is passed on its own.
			labelBuilder.SetToLines(
				(string.IsNullOrEmpty(shipment.ShipmentInfo.ShipToAddress.CompanyName))
					? shipment.ShipmentInfo.ShipToAddress.ContactName
					: shipment.ShipmentInfo.ShipToAddress.CompanyName,
				shipment.ShipmentInfo.ShipToAddress.AddressLine1, shipment.ShipmentInfo.ShipToAddress.AddressLine2,
				shipment.ShipmentInfo.ShipToAddress.City + " " + shipment.ShipmentInfo.ShipToAddress.State,
				shipment.ShipmentInfo.ShipToAddress.PostalCode, shipment.ShipmentInfo.ShipToAddress.CountryName);
			// The description comes from the service's Abbreviation value, which is not the ServiceTypeCode
			// assigned on the next line.
			labelBuilder.ServiceBanner = GetServiceDescription(service.Abbreviation);
			labelBuilder.ServiceCode = shipment.ShipmentInfo.ShipResult.ShippingService.ServiceTypeCode;
			// The weight is printed with at most two decimals and no trailing zeros. For example,
			// 2.50 prints as "2.5" and 3.00 prints as "3".
			labelBuilder.ActualWeight = package.ActualWeight.ToString("0.##");
			labelBuilder.ShipDate = package.ShipResult.ShipDateTime.Date;
			labelBuilder.WayBill = package.ShipResult.TrackingNumber;
			labelBuilder.CustomerRef = "Order Number:";
			labelBuilder.CustomerTag = shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber;
			// The reference fields are filled only when the account carries RRD account
			// properties. Otherwise they keep the builder's defaults.
			var props = at.dD.dK.eA(shipment.SiteName).GetAccount(shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as Lwd.RrdAccountProperties;
			if (props != null)
			{
				labelBuilder.CustomerRefText = props.CustomerRefText;
				labelBuilder.CustomerRefValue = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, props.CustomerRefField);
				labelBuilder.DsInstructions = props.LabelRef1Text;
				labelBuilder.DsAPMerchandise = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, props.LabelRef1Field);
				labelBuilder.DsInstructionsSelectValue = props.LabelRef2Text;
				labelBuilder.DsAPMerchandiseSelectValue = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, props.LabelRef2Field);
				labelBuilder.DsInstructionsOtherValue = props.LabelRef3Text;
				labelBuilder.DsAPMerchandiseOther = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, props.LabelRef3Field);

			}

			// The export data is always attached, even when ShipmentExport is null.
			labelBuilder.CustomsDocumentForm = new WeltaZo.Modules.RrdGeneric.CustomsForm(shipment.ShipmentInfo.ShipmentExport, package.PackageCommodityList ?? new WeltaZo.Integration.DataObjects.Shipping.PackageCommodity[0]);
		}

		/// <summary>
		/// The code is compared case-insensitively. Any code not listed falls back to the generic
		/// carrier name.
		/// </summary>
		private string GetServiceDescription(string serviceCode)
		{
			
			if (string.Compare(serviceCode, "RRDISAL", true) == 0)
			{
				return "USPS International Surface Airlift";
			}
			if (string.Compare(serviceCode, "RRDIPA", true) == 0)
			{
				return "USPS International Priority Airmail";
			}
			if (string.Compare(serviceCode, "RRDEPS", true) == 0)
			{
				return "USPS ePacket Service";
			}
			return "RR Donnelley";
		}
		#region Overrides of Object
		/// ---
		/// <summary>
		/// Returns a <see cref="string"/> containing a ZPL string
		/// that when sent to the Zebra printer will produce the
		/// label.
		/// </summary>
		/// <returns>
		/// <para>
		/// A ZPL <see cref="string"/>
		/// </para>
		/// <para>
		/// representing a label.
		/// </para>
		/// </returns>
		/// ---
		public override string ToString()
		{
			// Only ZPLII labels are supported, and every other type throws.
			if(labelType == WeltaZo.Integration.DataObjects.Shipping.LabelType.ZPLII)
			{
				// Priority Mail International is checked first. A code matching both sets would
				// get this layout, although the two sets do not share any code.
				if (service.IsPriorityMailInternational)
				{
					return labelBuilder.GetCustomsLabelTemplate();
				}

				if (service.IsUspsInternational)
				{
					return labelBuilder.GetDalsalorCustomsLabelTemplate();
				}

				return labelBuilder.GetLabelTemplate();
			}

			throw new WeltaZo.Integration.Exceptions.CarrierModuleException("Label Type not supported.");
		}
		#endregion Overrides of Object
		#endregion Methods 
	}
	#endregion RrdLabel
}
