using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Carriers.Stp.Proxy;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using Address = WeltaZo.Integration.DataObjects.Shipping.Address;
using Shipment = WeltaZo.Core.Shipment;
using Proxy = WeltaZo.Carriers.Stp.Proxy;

namespace aLe
{
	/// <summary>
	/// Summary description for StpShipping.
	/// </summary>
	internal class StpShipping : WeltaZo.Core.Processing.PackageShipper
	{
		protected App.Shipping.Support.ShipmentReferenceLookup packageSpecialServices;
		protected readonly ServiceMappings.AddOnMappings addOnMappings = new ServiceMappings.AddOnMappings();
		protected readonly StpRateRequest rateRequest;
		protected readonly string referenceField;
		protected readonly string costCodeField;
		protected StpAccountProperties accountProperties;

		public StpShipping(Shipment shipment, Package package)
			: base(shipment, package)
		{
			// Retrieve our AccountProperties details
			this.accountProperties = this.GetAccountProperties();
			// Construction fails when no STP account properties can be found, because every later
			// call depends on them.
			if (this.accountProperties == null)
				throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.StpAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

			this.referenceField = this.accountProperties.ReferenceField;
			this.costCodeField = this.accountProperties.CostCodeField;

			// The shipping service has already been validated in Shipping.
			WeltaZo.Integration.DataObjects.Shipping.SiteService rs = Shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
			if (rs == null)
				throw new CarrierModuleException(@"Shipping Service expected but not found");

			WeltaZo.Integration.DataObjects.Shipping.Address shipFrom = this.GetShipFromAddress();

			rateRequest = new StpRateRequest(shipFrom,
				Shipment.ShipmentInfo.SiteAccount.SiteName,
				rs.SiteServiceCode,
				"STP",
				Shipment.ShipmentInfo.SiteAccount.SiteAccountName,
				Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
				Shipment.ShipmentInfo.ShipToAddress.City,
				Shipment.ShipmentInfo.ShipToAddress.State,
				Shipment.ShipmentInfo.ShipToAddress.PostalCode,
				Shipment.ShipmentInfo.ShipToAddress.CountryName,
				Shipment.ShipmentInfo.ShipFromAddress.CountryName,
				CountryIsoType.None,
				package.ActualWeight,
				package.Length, package.Width, package.Height,
				package.ShipDateTime.Date,
				decimal.Zero,
				false, false);
		}

		protected virtual StpAccountProperties GetAccountProperties()
		{
			var account = at.dD.dK.eA(Shipment.SiteName).GetAccount(Shipment.ShipmentInfo.SiteAccount);

			if (account.AccountProperties == null || account.AccountProperties.Item == null)
			{
				// Falls back to bo when the stored account has no properties item. A non-STP item
				// makes the cast return null, which the constructor rejects.
				return StpAccountManager.GetAccountProperties(Shipment.ShipmentInfo.SiteAccount);
			}
			return account.AccountProperties.Item as StpAccountProperties;
		}

		protected override PackageRate GetRate()
		{
			WeltaZo.Integration.DataObjects.Shipping.SiteService rs = Shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
			if (rs == null)
				throw new CarrierModuleException(@"Shipping Service expected but not found");

			var carrierConnectRateRequest = new NE.So(
				Shipment.SiteName,
				rs.SiteServiceCode,
				rs.CarrierAbbreviation,
				Shipment.ShipmentInfo.SiteAccount.SiteAccountName,
				Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
				Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
				Shipment.ShipmentInfo.ShipToAddress.City,
				Shipment.ShipmentInfo.ShipToAddress.State,
				Shipment.ShipmentInfo.ShipToAddress.PostalCode,
				Shipment.ShipmentInfo.ShipToAddress.CountryName,
				Shipment.ShipmentInfo.ShipFromAddress.CountryName,
				CountryIsoType.None,
				Package.ActualWeight,
				Package.Length, Package.Width, Package.Height,
				Package.ShipDateTime.Date, null);

			return carrierConnectRateRequest.GetRate();
		}

		protected override List<SpecialService> GetSpecialServices()
		{
			List<SpecialService> listCheckoutOnly = new List<SpecialService>();

			string hiddenPostage = @"Hidden Postage";
			string deliveryConfirmation = @"Delivery Confirmation";
			string signatureRequired = @"Signature Required";
			string signatureConfirmation = @"Signature Confirmation";

			WeltaZo.Integration.DataObjects.Shipping.SiteService rs = Shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
			at.ShippingService ssh = new at.ShippingService(Shipment.SiteName, rs.CarrierAbbreviation, rs.SiteServiceCode);

			//Process Special Services

			if (!this.Shipment.HasPackageSpecialService(this.Package.PackageIdentifier.PackageNumber, hiddenPostage))
			{
				if (this.IsHiddenPostageAllowed())
				{
					// Hidden Postage
					SpecialService ss = ssh.GetSpecialServiceByName(hiddenPostage);
					if (ss != null)
						listCheckoutOnly.Add(ss);
				}
			}

			// Create a SpecialServicesHelper instance from the input PackageInfo
			App.Shipping.Support.ShipmentReferenceLookup ssHelper = new App.Shipping.Support.ShipmentReferenceLookup(Package);
			// Retrieve any SignatureRequired Special Service
			App.Shipping.Support.ReferenceValue ssOrdinary = ssHelper.FindByName(signatureRequired);
			// For service code "EM" the signature branch is skipped and the request falls through
			// to the delivery confirmation check, which rejects "EM" anyway.
			if (ssOrdinary != null && !ssh.ServiceCode.Equals("EM", System.StringComparison.InvariantCultureIgnoreCase))
			{
					SpecialService ss = ssh.GetSpecialServiceByName(signatureConfirmation);
					if (ss != null)
						listCheckoutOnly.Add(ss);

				// Remove special service after adding their equivalents
				Shipment.RemovePackageSpecialService(Package.PackageIdentifier, ssOrdinary.Service, true);

				// Also remove the DeliveryConfirmation special service
				App.Shipping.Support.ReferenceValue ssSignature = ssHelper.FindByName(deliveryConfirmation);
				if (ssSignature != null)
					Shipment.RemovePackageSpecialService(Package.PackageIdentifier, ssSignature.Service, true);

				return listCheckoutOnly;
			}

			//From Docs for the DC add on:
			//Delivery confirmation service is available for Priority Mail and First-Class Mail. Do not use the Mail AddOn delivery confirmation or signature confirmation for such pieces.
			if (IsDeliveryConfirmationAllowed() && this.IsDeliveryConfirmationServiceAllowed(ssh))
			{
				SpecialService ss = ssh.GetSpecialServiceByName(deliveryConfirmation);
				if (ss != null)
					listCheckoutOnly.Add(ss);
			}

			return listCheckoutOnly;
		}

		/// <summary>
		/// Returns false when any service listed below is on the package; true only when none of
		/// them is present.
		/// </summary>
		protected bool IsHiddenPostageAllowed()
		{

			//does not allow 'Hidden Postage' if 'Certified Mail' is selected PA-29923
			if (Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, @"Certified Mail"))
			{
				return false;
			}

			//does not allow 'Hidden Postage' if 'COD' is selected PA-29923
			if (Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, @"Collect On Delivery"))
			{
				return false;
			}

			//does not allow 'Hidden Postage' if 'Pay By Phone (Electronic Return Receipt)' is selected PA-29923
			if (Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, @"Electronic Return Receipt"))
			{
				return false;
			}

			//does not allow 'Hidden Postage' if 'Registered' is selected PA-29923
			if (Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, @"Registered Mail"))
			{
				return false;
			}

			//does not allow 'Hidden Postage' if 'Return Receipt (Merchandise)' is selected PA-29923
			if (Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, @"Return Receipt for Merchandise"))
			{
				return false;
			}

			//does not allow 'Hidden Postage' if 'Restricted Delivery' is selected PA-29923
			if (Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, @"Restricted Delivery"))
			{
				return false;
			}

			//does not allow 'Hidden Postage' if 'USPS Insurance' is selected PA-29923
			if (Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, @"USPS Insurance"))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Delivery Confirmation is blocked when the package already has a confirmation or
		/// signature service, Certified Mail, or Restricted Delivery.
		/// </summary>
		protected bool IsDeliveryConfirmationAllowed()
		{

			//does not allow DC if 'Certified Mail' is selected PA-29923
			if (Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, @"Certified Mail"))
			{
				return false;
			}

			#region Section Not Documented that I could find.
			//NOT STATED HERE BUT CANT HAVE BOTH DC AND SC
			if (Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, @"Delivery Confirmation"))
			{
				return false;
			}

			//NOT STATED HERE BUT CANT HAVE BOTH DC AND SC
			if (Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, @"Signature Confirmation"))
			{
				return false;
			}
			#endregion

			//Both are basically SR but with a charge (SR is not listed in list of AddONS since we pass it into the <RATE/> Element) so SR not allowed with dc or sc
			if (Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, @"Signature Required"))
			{
				return false;
			}

			//Both are basically SR but with a charge (SR is not listed in list of AddONS since we pass it into the <RATE/> Element) so ASR not allowed with dc or sc
			if (Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, @"Adult Signature Required"))
			{
				return false;
			}

			//NOTE: ADULT SIGNATURE (ADD ON 219) AND ADULT RESTRICTED REQUIRED (ADD ON 232) CAN BE USED WITH Domestic First-Class and Package Services Services ONLY.
			if (Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, @"Adult Signature Required Restricted Delivery"))
			{
				return false;
			}

			//NOTE: RESTRICTED DELIVERY (ADD ON 216) CAN BE USED WITH Priority Mail, Priority Mail Express, Express Mail, Plus 2 PAYG, Plus 2 Grey, Priority Plus Parcels LTR, Priority Plus Parcels FRT, SmartPost, First-Class Mail, CubicSoft
			if (Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, @"Restricted Delivery"))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// PA-36268: Only allows DC - Delivery Confirmation if service is Priority Mail and First-Class Mail.
		/// </summary>
		/// <param name="service">Service Information is effected by</param>
		/// <returns>Bool -> True if service qualifies for DC</returns>
		protected bool IsDeliveryConfirmationServiceAllowed(at.ShippingService service)
		{
			//From Docs for the DC add on:
			//Delivery confirmation service is available for Priority Mail and First-Class Mail. 

			//Accounting For: 
			//From the Docs for the Hidden Postage add on: "Addon signature confirmation and delivery confirmation service is not available if Hidden Postage Add-on is used"
			if (service.IsInternational)
			{
				return false;
			}

			//Interesting -> FCIntlType.Parcel, FC Intl: Confirmation -> Delivery Confirmation should be allowed (SC is not allowed though)
			if (service.ServiceCode.Equals("FC", System.StringComparison.InvariantCultureIgnoreCase) && service.Name.Contains("Envelope"))
			{
				return false;
			}

			//From Doc for Certified Mail: " In non-USPS eVS systems, the Certified Mail
			//charges are returned via a RATE record with the ADDON_TYPE field set to 140.
			//Add on 140 (Certified Mail)
			if (service.ServiceCode.Equals("EM", System.StringComparison.InvariantCultureIgnoreCase))
			{
				return false;
			}

			if (service.ServiceCode.Equals("CM", System.StringComparison.InvariantCultureIgnoreCase))
			{
				return false;
			}

			return true;
		}

		protected virtual Address GetShipFromAddress()
		{
			// In SiteAddress mode the site's own address is used as ship-from instead of the
			// shipment's address.
			if (this.accountProperties.FromAddressMode == FromAddressMode.SiteAddress)
			{
				return at.dD.dK.eA(Shipment.SiteName).SiteAddress;
			}

			return this.Shipment.ShipmentInfo.ShipFromAddress;
		}

		protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
		{
			packageSpecialServices = new App.Shipping.Support.ShipmentReferenceLookup(Package);

			using (StpSoapAgent client = new StpSoapAgent(accountProperties))
			{
				AddOnV18[] stpAddOns = this.GetAddOns();
				Proxy.Address shipTo = this.ConvertShipToAddress(Shipment.ShipmentInfo.ShipToAddress);
				// The rate call must come before the shipping call because its RateV42 result
				// (rr.StampsRate) is passed in as the rate to ship with, and its weights, rates and zone
				// are recorded first.
				ServiceMappings.RateComparison rr = rateRequest.aME(shipTo, InsuranceAmount, CodAmount, RegisteredMail.Amount, stpAddOns);

				packageResults.ShipResult.DimWeightFactor = rr.PackageRate.PackageWeight.DimWeightFactor;
				packageResults.ShipResult.DimWeight = rr.PackageRate.PackageWeight.DimWeight;
				packageResults.ShipResult.ShipWeight = rr.PackageRate.PackageWeight.ShipWeight;
				packageResults.ShipResult.ShipNegRate = rr.PackageRate.NegRate;
				packageResults.ShipResult.ShipPubRate = rr.PackageRate.PubRate;

				shipmentResults.ShipResult.Zone = rr.PackageRate.Zone.ZoneNumber;

				at.ShippingService service = new at.ShippingService(this.Shipment.SiteName, shipmentResults.SiteService.CarrierAbbreviation, shipmentResults.SiteService.SiteServiceCode);
				ImageType imageType = this.GetLabelImageType(this.Shipment.ShipmentInfo.ShippedAtWorkstation);

				// Only a state that passes the dHL check gets the NormalCN22 print layout, and PR
				// and VI are always excluded from it.
				if (this.UseNormalCn22Layout(rr.StampsRate.To))
				{
					rr.StampsRate.PrintLayout = "NormalCN22";
				}
				if (this.RequiresPdfLabel(service, rr.StampsRate.To))
				{
					// Need to force labels to be Pdf for specific countries
					if (imageType != ImageType.Png)
					{
						imageType = ImageType.Pdf;
					}
				}

				// Check for ShipmentNotification
				string emailNotification;
				if (this.Shipment.HasShipmentSpecialService("Shipment Notification"))
					emailNotification = this.Shipment.ShipmentInfo.ShipToAddress.EmailAddress;
				else
					emailNotification = string.Empty;

				string reference = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.Shipment.ShipmentInfo, this.Package, this.referenceField);
				// The cost code is resolved through the client, and the result may be null.
				int? custId = client.GetCostCode(App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.Shipment.ShipmentInfo, this.Package, this.costCodeField));

				CustomsV7 customs = this.BuildCustoms(service);
				Proxy.Address shipFrom = GetShipFromProxyAddress(); //WE now allow shipmenfromaddress

				StampsNewIndicium result = client.CreateIndicium(Shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, shipFrom, CustomData, emailNotification,
										 rr.StampsRate, stpAddOns, imageType, customs, reference, custId, RegisteredMail.InternalTransactionNumber);

				packageResults.ShipResult.DeliveryDateTime = this.GetDeliveryDateTime(rr);
				packageResults.ShipResult.TrackingNumber = result.ResponseUrl ?? string.Empty;
				// The negotiated rate is written again after shipping, using the same rr value as
				// before.
				packageResults.ShipResult.ShipNegRate = rr.PackageRate.NegRate;
				packageResults.ShipResult.ReturnTrackingNumber = result.PartnerTransactionId.ToString();

				// Charges are recorded only for add-ons that were sent, that the rate priced, and
				// that have a mapping.
				this.AddAddOnCharges(rr.StampsRate, stpAddOns, packageResults.SpecialServiceCharges);

				StpPackageTracker labelProcessor = new StpPackageTracker();
				WeltaZo.Integration.DataObjects.Shipping.LabelType convertedImageType;
				switch (imageType)
				{
					case ImageType.Epl:
						convertedImageType = WeltaZo.Integration.DataObjects.Shipping.LabelType.Epl;
						break;
					case ImageType.Zpl:
						convertedImageType = WeltaZo.Integration.DataObjects.Shipping.LabelType.Zpl;
						break;
					case ImageType.Pdf:
						convertedImageType = WeltaZo.Integration.DataObjects.Shipping.LabelType.pdf;
						break;
					case ImageType.Png:
						convertedImageType = WeltaZo.Integration.DataObjects.Shipping.LabelType.png;
						break;
					// An unrecognised image type is reported as ZPL.
					default:
						convertedImageType = WeltaZo.Integration.DataObjects.Shipping.LabelType.Zpl;
						break;
				}
				labelProcessor.aMS(packageResults, result, //<-Should be the same as above
										  imageType.ToString(), convertedImageType);

				//From Docs: "The Add On Signature Confirmation is used for Online Customers shipping First-Class Mail® Letters, First-Class Mail® Presort Letters, First-Class Mail® Flats, and First-Class Mail® Presort Flats. This Add On service is not available for any other mail services.""
				if (Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber,
															 @"Signature Required")
						&& !service.ServiceCode.Equals("EM", System.StringComparison.InvariantCultureIgnoreCase))
				{
					SpecialService ss = service.GetSpecialServiceByName(
										  @"Signature Required");
					if (ss != null)
						Shipment.RemovePackageSpecialService(Package.PackageIdentifier, ss, true);
				}
			}
		}

		private Proxy.Address ConvertShipToAddress (Address shipTo)
		{
			at.PostalCodeParser stz = new at.PostalCodeParser(shipTo.PostalCode);

			Proxy.Address stpShipTo = new Proxy.Address
			{
				Address1 = shipTo.AddressLine1,
				Address2 = shipTo.AddressLine2,
				Address3 = shipTo.AddressLine3,
				City = shipTo.City,
				Company = shipTo.CompanyName,
				Country = new WeltaZo.Core.Countries.Country(shipTo.CountryName).IsoAlpha2,
				FullName = shipTo.ContactName,
				PhoneNumber = shipTo.PhoneNumber
			};

			// A non-US destination sends the postal code and state as-is, in the province field. A
			// US destination must pass the ZIP format check and is split into ZIP and add-on
			// parts, so an invalid US ZIP throws.
			if (stpShipTo.Country != "US")
			{
				stpShipTo.PostalCode = shipTo.PostalCode;
				stpShipTo.Province = shipTo.State;
			}
			else
			{
				stpShipTo.State = shipTo.State;

				if (!stz.IsValid())
					throw new WeltaZo.Carriers.Stp.StampsRuleException("ShipTo Zip Code is not a valid format");

				stpShipTo.ZIPCode = stz.Zip5;
				stpShipTo.ZIPCodeAddOn = stz.Plus4;
			}

			return stpShipTo;
		}

		private PackageShipResultDeliveryDateTime GetDeliveryDateTime(ServiceMappings.RateComparison rate)
		{
			DateTime revisedDate = rate.StampsRate.DeliveryDate;
			// A default DateTime has year 1, so a year above 1 means the rate carries a real
			// delivery date; otherwise the date is derived from the ship date plus the service
			// level in days. Example: ship date 10 March with ServiceLevel 3 gives 13 March, time
			// of day dropped.
			if (revisedDate.Year > 1)
			{
				return new PackageShipResultDeliveryDateTime
				{
					Date = rate.StampsRate.DeliveryDate
				};
			}

			if (rate.PackageRate.ServiceLevel > 0)
			{
				PackageShipResultDeliveryDateTime psrddt = new PackageShipResultDeliveryDateTime();
				revisedDate = rate.PackageRate.ShipDate;
				revisedDate = revisedDate.Date;
				revisedDate = revisedDate.AddDays(rate.PackageRate.ServiceLevel);
				psrddt.Date = revisedDate.Date;
				
				return psrddt;
			}

			// Returns null when neither a delivery date nor a positive service level is present,
			// so callers must accept a missing delivery date.
			return null;
		}

		private bool RequiresPdfLabel(at.ShippingService service, Proxy.Address shipTo)
		{
			//From Docs:
			//Customers shipping Express Mail® International should be aware that payments for such pieces must be deposited with a USPS® MBD within 5 calendar days from the time the pieces are accepted for mailing. Information on national Express Mail® International payment MBDs is available from the MBD Coordinator in USPS Headquarters. Any customer with direct deposits must have a local on-call payment mailbox at that MBD in addition to the shipping payment mailbox at the time of deposit. Shipping payments may not be taken from deposits.
			return false;
		}

		private bool IsHiddenPostageService(at.ShippingService service)
		{
			return service.IsInternational;
		}

		private bool UseNormalCn22Layout(Proxy.Address shipTo)
		{
			if (RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsMilitaryOrTerritory(shipTo.State))
			{
				if (shipTo.State.Equals("PR", System.StringComparison.InvariantCultureIgnoreCase))
				{
					return false;
				}
				else if (shipTo.State.Equals("VI", System.StringComparison.InvariantCultureIgnoreCase))
				{
					return false;
				}
				else
				{
					return true;
				}
			}

			return false;
		}

		private void AddAddOnCharges(RateV42 rate, IEnumerable<AddOnV18> addOns, 
			List<WeltaZo.Integration.SpecialServiceCharge> charges)
		{
			// Create an empty package charges object, if one doesn't exist
			if (charges == null)
			{
				// A null list is replaced with a local list, so charges added to it are not seen
				// by the caller.
				charges = new List<WeltaZo.Integration.SpecialServiceCharge>();
			}

			foreach (var addOn in addOns)
			{
				var addOnRate = rate.AddOns.FirstOrDefault(x => x.AddOnType == addOn.AddOnType);
				if (addOnRate != null)
				{
					var addOnCode = addOnMappings.FirstOrDefault(x => x.AddOnType == addOnRate.AddOnType);
					if (addOnCode != null)
						SetPackageCharge(charges, addOnCode.Name, addOnRate.Amount);
				}
			}
		}

		private CustomsV7 BuildCustoms(at.ShippingService service)
		{
			// No customs data is built unless there is export information and at least one
			// commodity.
			if (Shipment.ShipmentInfo.ShipmentExport == null ||
				Package.PackageCommodityList == null || Package.PackageCommodityList.Count() == 0)
			{
				return null;
			}

			CustomsV7 customsInfo = new CustomsV7
			{
				ContentType = this.GetContentType(),
				SendersCustomsReference = GetSendersCustomsReference()
			};

			if (customsInfo.ContentType == ContentTypeV2.Other)
				customsInfo.OtherDescribe = this.Shipment.ShipmentInfo.ShipmentExport.DescriptionOfGoods;

			List<CustomsLine> customsLines = new List<CustomsLine>();
			foreach (var commodity in Package.PackageCommodityList)
			{
				CustomsLine customsLine = new CustomsLine
				{
					Description = commodity.CommodityDesc,
					HSTariffNumber = App.Shipping.Support.ShipmentHelpers.fe(commodity.HarmonizedCode, 6),
					Quantity = commodity.CommodityQuantity,
					Value = commodity.CommodityValue,
				};

				// CommodityUOM is compared without a null check, so a commodity with no unit of
				// measure throws here.
				if (commodity.CommodityUOM.Equals(@"KG", System.StringComparison.InvariantCultureIgnoreCase))
				{
					// Weights given in kilograms are converted to pounds at 2.2046 lb per kg; any
					// other unit is taken as pounds unchanged. Example: 2 KG becomes 4.4092 lb.
					customsLine.WeightLb = System.Convert.ToDouble(commodity.CommodityWeight) * 2.2046;
				}
				else
				{
					customsLine.WeightLb = System.Convert.ToDouble(commodity.CommodityWeight);
				}

				customsLine.CountryOfOrigin = RatingLookups.CountryLookup.ResolveCountry(commodity.CountryOfManufacture).IsoAlpha2;
				customsLines.Add(customsLine);
			}

			customsInfo.CustomsLines = customsLines.ToArray();

			return customsInfo;
		}

		private string GetSendersCustomsReference()
		{
			App.Shipping.Support.ShipmentReferenceLookup ssHelper = new App.Shipping.Support.ShipmentReferenceLookup(Shipment.ShipmentInfo);

			App.Shipping.Support.ReferenceValue metadata = ssHelper.FindByName(@"IOSS/VAT Number");
			// The IOSS/VAT number takes precedence over the HMRC number; either one is passed
			// through fd with 14 before use.
			if (metadata != null && !string.IsNullOrEmpty(metadata.FirstValue))
				return App.Shipping.Support.ShipmentHelpers.fd(metadata.FirstValue, 14);

			metadata = ssHelper.FindByName(@"HM Revenue and Customs (HMRC)");
			if (metadata != null && !string.IsNullOrEmpty(metadata.FirstValue))
				return App.Shipping.Support.ShipmentHelpers.fd(metadata.FirstValue, 14);

			return null;
		}

		private ContentTypeV2 GetContentType()
		{
			if (Shipment.ShipmentInfo.ShipmentExport != null)
			{
				// Documents-only wins first, then an exact "Gift" reason, then reasons containing
				// "Sample" or "Return", in that order. Anything else, including no export
				// information, is Other. A null ReasonForExport would throw here.
				if (Shipment.ShipmentInfo.ShipmentExport.IsDocumentsOnly)
					return ContentTypeV2.Document;

				if (Shipment.ShipmentInfo.ShipmentExport.ReasonForExport.Equals("Gift", System.StringComparison.InvariantCultureIgnoreCase))
					return ContentTypeV2.Gift;

				if (-1 != Shipment.ShipmentInfo.ShipmentExport.ReasonForExport.IndexOf("Sample", System.StringComparison.InvariantCultureIgnoreCase))
				{
					return ContentTypeV2.CommercialSample;
				}

				if (-1 != Shipment.ShipmentInfo.ShipmentExport.ReasonForExport.IndexOf("Return", System.StringComparison.InvariantCultureIgnoreCase))
				{
					return ContentTypeV2.ReturnedGoods;
				}
			}

			return ContentTypeV2.Other;
		}

		protected void SetPackageCharge(List<WeltaZo.Integration.SpecialServiceCharge> charges, 
			string specialServiceName, decimal negRate)
		{
			// Matches by special service name, so a repeated add-on overwrites its earlier charge
			// instead of adding a second one. Both amount fields get the same value.
			var existingCharges = charges.FirstOrDefault(x => x.SpecialServiceName == specialServiceName);
			if (existingCharges != null)
			{
				existingCharges.PubCharge = negRate;
				existingCharges.NegCharge = negRate;
			}
			else
			{
				WeltaZo.Integration.SpecialServiceCharge packageCharges = new WeltaZo.Integration.SpecialServiceCharge(specialServiceName);
				packageCharges.PubCharge = negRate;
				packageCharges.NegCharge = negRate;
				charges.Add(packageCharges);
			}
		}

		protected AddOnV18[] GetAddOns()
		{
			List<AddOnV18> addOns = new List<AddOnV18>();

			// Sends one add-on for each mapping whose special service is on the package.
			// packageSpecialServices must be set first, which gY does before calling this.
			foreach (ServiceMappings.AddOnMapping ssm in addOnMappings)
			{
				if (packageSpecialServices.ContainsName(ssm.Name))
				{
					addOns.Add(new AddOnV18
					{
						AddOnType = ssm.AddOnType
					});
				}
			}

			return addOns.ToArray();
		}

		protected Proxy.Address GetShipFromProxyAddress()
		{
			//We allow Shipmentfromaddress addresses now
			if (this.Shipment.ShipmentInfo.ReferenceAddresses != null)
			{
				// The first ShipmentFrom reference address overrides the ship-from address, and
				// its postal code is sent without the ZIP format check.
				var referenceAddress = this.Shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.ShipmentFrom);
				if (referenceAddress != null)
				{
					return new Proxy.Address
					{
						Address1 = referenceAddress.AddressLine1,
						Address2 = referenceAddress.AddressLine2,
						Address3 = referenceAddress.AddressLine3,
						City = referenceAddress.City,
						Company = referenceAddress.CompanyName,
						Country = new WeltaZo.Core.Countries.Country(referenceAddress.CountryName).IsoAlpha2,
						Department = referenceAddress.ReferenceNumber,
						FullName = referenceAddress.ContactName,
						PhoneNumber = StpLabelMapping.PhoneNumberFormatter.FormatPhoneNumber(referenceAddress.PhoneNumber),
						State = referenceAddress.State,
						ZIPCode = referenceAddress.PostalCode
					};
				}
			}

			return ShipFromProxyAddress;
		}

		protected Proxy.Address ShipFromProxyAddress
		{
			get
			{
				// An invalid ship-from ZIP throws, even for addresses outside the US.
				at.PostalCodeParser stz = new at.PostalCodeParser(Shipment.ShipmentInfo.ShipFromAddress.PostalCode);
				if (!stz.IsValid())
					throw new WeltaZo.Carriers.Stp.StampsRuleException("ShipFrom Zip Code is not a valid format");

				return new Proxy.Address
				{
					Address1 = Shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
					Address2 = Shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
					Address3 = Shipment.ShipmentInfo.ShipFromAddress.AddressLine3,
					City = Shipment.ShipmentInfo.ShipFromAddress.City,
					Company = Shipment.ShipmentInfo.ShipFromAddress.CompanyName,
					Country = new WeltaZo.Core.Countries.Country(Shipment.ShipmentInfo.ShipFromAddress.CountryName).IsoAlpha2,
					Department = Shipment.ShipmentInfo.ShipFromAddress.ReferenceNumber,
					FullName = Shipment.ShipmentInfo.ShipFromAddress.ContactName,
					PhoneNumber = StpLabelMapping.PhoneNumberFormatter.FormatPhoneNumber(Shipment.ShipmentInfo.ShipFromAddress.PhoneNumber),
					State = Shipment.ShipmentInfo.ShipFromAddress.State,
					ZIPCode = stz.Zip5,
				};
			}
		}

		protected string CustomData
		{
			get
			{
				return Shipment.ShipmentInfo.SiteAccount.SiteName;
			}
		}

		protected decimal InsuranceAmount
		{
			get
			{
				//Changed from InsuranceCost to Insurance Value in the below line
				App.Shipping.Support.ReferenceValue ssiInsurance = packageSpecialServices.FindByName("Insurance");

				// USPS Insurance has the same code as STP Insurance, so lets check for it if we don't find the first one
				if( ssiInsurance == null )
					ssiInsurance = packageSpecialServices.FindByName("USPS Insurance");

				if (Package.PackageCommodityList != null)
				{
					// The commodity total wins whenever there is no insurance service or the total
					// exceeds the declared insurance value. Example: commodities worth 120 against
					// an insured value of 100 insure 120; an empty commodity list sums to 0, so
					// the declared value is used.
					decimal commoditySum = Package.PackageCommodityList.Sum(x => x.CommodityValue);
					//Changed from InsuranceCost to Insurance Value in the below line
					if (ssiInsurance == null || commoditySum > App.Shipping.Support.ShipmentHelpers.ft(ssiInsurance.Amount))
						return commoditySum;
				}

				//Changed from InsuranceCost to Insurance Value in the below line
				return ssiInsurance == null ? decimal.Zero : App.Shipping.Support.ShipmentHelpers.ft(ssiInsurance.Amount);
			}
		}

		protected decimal CodAmount
		{
			get
			{
				//Changed InsuranceCost to Insurance Value
				App.Shipping.Support.ReferenceValue ssicod = packageSpecialServices.FindByName("Collect On Delivery");
				return ssicod == null ? decimal.Zero : App.Shipping.Support.ShipmentHelpers.ft(ssicod.Amount);
			}
		}

		protected RegisteredMailInfo RegisteredMail
		{
			get
			{
				App.Shipping.Support.ReferenceValue ssrm = packageSpecialServices.FindByName(@"Registered Mail");
				if (ssrm != null)
				{
					return new RegisteredMailInfo
					{
						IsRegisteredMail = true,
						//Changed InsuranceCost to insurance Value
						Amount = App.Shipping.Support.ShipmentHelpers.ft(ssrm.Amount),
						InternalTransactionNumber = ssrm.ThirdValue
					};
				}

				return new RegisteredMailInfo
				{
					IsRegisteredMail = false,
					Amount = decimal.Zero
				};
			}
		}

		protected class RegisteredMailInfo
		{
			private bool isRegisteredMail;
			private decimal amount;
			private string internalTransactionNumber;

			public RegisteredMailInfo()
			{
			}

			public bool IsRegisteredMail
			{
				get
				{
					return isRegisteredMail;
				}
				set
				{
					isRegisteredMail = value;
				}
			}
			public decimal Amount
			{
				get
				{
					return amount;
				}
				set
				{
					amount = value;
				}
			}
			public string InternalTransactionNumber
			{
				get
				{
					return internalTransactionNumber;
				}
				set
				{
					internalTransactionNumber = value;
				}
			}
		}

		private ImageType GetLabelImageType(string workstation)
		{
			WeltaZo.Integration.DataObjects.Management.Workstation w = at.dD.dK.ea.dwI(workstation);
			if (w != null && w.Peripherals != null)
			{
				WeltaZo.Integration.DataObjects.Management.Peripheral labelPrinter =
									w.Peripherals.FirstOrDefault(x => x.PeripheralType.Equals("Label Printer",
									System.StringComparison.InvariantCultureIgnoreCase));
				if (labelPrinter != null)
				{
					// A printer with no name is passed through as an empty string, the same value
					// used when no label printer is found.
					return StpLabelMapping.LabelImageMapper.ResolvePeripheralImageType((string.IsNullOrEmpty(labelPrinter.PeripheralName)
									? string.Empty : labelPrinter.PeripheralName));
				}
			}

			return StpLabelMapping.LabelImageMapper.ResolvePeripheralImageType(string.Empty);
		}
	}
}
