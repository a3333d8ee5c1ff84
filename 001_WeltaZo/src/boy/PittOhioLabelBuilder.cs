/*
 * Fills a PittOhioLabel from the shipment, the package and the matching site when it is
 * constructed, then renders ZPL or EPL in ToString according to the label type. The site is
 * matched by name, ignoring case, from Site.Sites and supplies the ship-from lines. The COD amount
 * and option come from the shipment's reference lookup.
 */
using System;
namespace boy;

#pragma warning restore 436

internal class PittOhioLabelBuilder
{
	private WeltaZo.Core.Shipment shipment;
	private WeltaZo.Integration.DataObjects.Shipping.Package package;
	private WeltaZo.Integration.DataObjects.Shipping.LabelType labelType;
	private PittOhioLabel label = new PittOhioLabel();

	public PittOhioLabelBuilder(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
	{
		this.shipment = shipment;
		this.package = package;
		this.labelType = labelType;
		// All values are copied here in the constructor, so changes made to the shipment or
		// package later do not appear on the label.
		FillLabel();
	}

	public override string ToString()
	{
		if (labelType == WeltaZo.Integration.DataObjects.Shipping.LabelType.ZPL)
		{
			return label.GetZplLabel();
		}
		else if (labelType == WeltaZo.Integration.DataObjects.Shipping.LabelType.EPL)
		{
			return label.GetEplLabel();
		}
		else
		{
			// Any label type other than ZPL or EPL ends in this exception.
			throw new WeltaZo.Integration.Exceptions.CarrierModuleException("Label Type not supported.");
		}
	}

	private void FillLabel()
	{
		label.AccountNumber = shipment.ShipmentInfo.SiteAccount.SiteAccountNumber;
		label.OrderNumber = shipment.OrderNumber;
		label.PackageNumber = package.PackageIdentifier.PackageNumber.ToString();
		label.PackageCount = shipment.ShipmentInfo.PackageCountForLabels.ToString();
		label.TrackingNumber = package.ShipResult.TrackingNumber;
		label.Weight = package.ShipResult.ShipWeight.ToString();
		label.RouteCode = shipment.ShipmentInfo.ShipResult.RouteCode;
		label.CarrierName = "PITT OHIO EXPRESS";
		label.ServiceDescription = shipment.ShipmentInfo.ShipResult.ShippingService.CarrierServiceDescription;
		label.ShipToAddress1 = shipment.ShipmentInfo.ShipToAddress.AddressLine1;
		label.ShipToAddress2 = shipment.ShipmentInfo.ShipToAddress.AddressLine2;
		label.ShipToAddress3 = shipment.ShipmentInfo.ShipToAddress.AddressLine3;
		label.ShipToCity = shipment.ShipmentInfo.ShipToAddress.City;
		label.ShipToCompany = shipment.ShipmentInfo.ShipToAddress.CompanyName;
		label.ShipToContact = shipment.ShipmentInfo.ShipToAddress.ContactName;
		label.ShipToPhone = shipment.ShipmentInfo.ShipToAddress.PhoneNumber;
		label.ShipToState = shipment.ShipmentInfo.ShipToAddress.State;
		label.ShipToPostalCode = shipment.ShipmentInfo.ShipToAddress.PostalCode;
		label.ReferenceNumber = shipment.ShipmentInfo.ShipToAddress.ReferenceNumber;
		label.ShipToCountry = shipment.ShipmentInfo.ShipToAddress.CountryName;
		
		// FirstOrDefault yields null when no site name matches, and the reads below then throw
		// NullReferenceException.
		var site = System.Linq.Enumerable.FirstOrDefault(WeltaZo.Integration.Managers.Site.Sites, (WeltaZo.Integration.DataObjects.Management.Site x) => x.Name.Equals(shipment.SiteName, StringComparison.InvariantCultureIgnoreCase));
		
		label.ShipFromAddress = site.AddressLine1;
		label.ShipFromContact = site.ContactName;
		label.ShipFromCity = site.City;
		// A non-empty site alias is printed in preference to the site name.
		label.ShipFromName = System.String.IsNullOrEmpty(site.Alias) ? site.Name : site.Alias;
		label.ShipFromPhone = site.PhoneNumber;
		label.ShipFromState = site.State;
		label.ShipFromPostalCode = site.PostalCode;
		string[] special;
		special = GetCodDetails();
		label.CodAmount = special[0];
		label.CodOption = special[1];
	}

	private string[] GetCodDetails()
	{
		string[] result = new string[]{string.Empty,string.Empty};
		
		var shipInfo = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);
		// The COD service is matched by name, ignoring case. A null result leaves both entries
		// empty, so nothing prints in the COD fields.
		var accessorialCOD = shipInfo.Find((x) => x.ServiceName.Equals("Collect On Delivery", StringComparison.InvariantCultureIgnoreCase));
		if (accessorialCOD == null)
		{
			return result;
		}
		
		// The amount is rounded to two places and formatted with at least one integer digit in the
		// current culture. Example: 7.5 becomes "COD:7.50" and 0.5 becomes "COD:0.50".
		result[0] = "COD:" + System.Math.Round(Convert.ToDouble(accessorialCOD.Amount), 2).ToString("#0.00");
		// The first option's name becomes the COD option text, so the service must have at least
		// one option.
		result[1] = accessorialCOD.Service.SpecialServiceOptions[0].Name;
		return result;
	}
}
