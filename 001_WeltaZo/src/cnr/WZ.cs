/*
 * Fills a freight ProcessShipmentRequest for one handling unit from the site, shipment, package
 * and accessorial lookups held by the base builder. hp takes the service and packaging types from
 * the service mapping. It then sets the shipper, the sender-paid payment, the recipient, a single
 * package line item and a 4x6 ZPLII label, plus the printed label origin when no return label is
 * asked for. Residential flags come from two helpers that return null when the accessorial is
 * absent. The collected references choose the manifest detail, and every unit after the first
 * carries the master tracking number from the stored ship result.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using cnr;

namespace cnr
{
	internal class WZ : crp.FxfShipRequestBuilderBase
	{
		public WZ(WeltaZo.Integration.Managers.Site site, cwp.FdxCredential fwsCredentials, WeltaZo.Integration.DataObjects.Management.FxfAccountProperties accountProperties, clh.clw service, WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, App.Shipping.Support.ShipmentReferenceLookup accessorials, WeltaZo.Integration.DataObjects.Shipping.FreightUnit freightUnit, int currentHandlingUnit)
			: base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials, freightUnit, currentHandlingUnit)
		{
		}

		public override void hp(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest request)
		{
			// The mapping is looked up by the service abbreviation; its ship service type,
			// packaging type and optional freight guarantee drive the fields set next.
			WeltaZo.Carriers.Fxf.Shared.FxfServiceMapping freightSpecificOptions = WeltaZo.Carriers.Fxf.Shared.FxfServiceMap.Get(service.Abbreviation);

			var requestedShipment = request.RequestedShipment;
			requestedShipment.ServiceType = freightSpecificOptions.ShipServiceType.ToString();
			requestedShipment.PackagingType = freightSpecificOptions.ShipPackagingType.ToString();
			// The shared proxy carries the timestamp as text (the FDX builders write it with the
			// facility offset); this is the text XmlSerializer wrote for the DateTime before.
			request.RequestedShipment.ShipTimestamp = System.Xml.XmlConvert.ToString(package.ShipDateTime.Date, System.Xml.XmlDateTimeSerializationMode.RoundtripKind);
			request.RequestedShipment.DropoffType = DropoffType.REGULAR_PICKUP;
			// The count is of all freight units on the shipment, not of this package, so every
			// handling-unit request reports the same total; three units give "3".
			request.RequestedShipment.PackageCount = shipment.ShipmentInfo.FreightDetail.FreightUnits.Count().ToString();
			if (freightSpecificOptions.ShipFreightGuarantee.HasValue)
			{
				// The list is built from the types already present, so the guarantee is appended
				// rather than replacing them; SpecialServicesRequested and its array must already
				// be set before hp runs.
				var specialServiceTypes = new List<string>(request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes);
				specialServiceTypes.Add(ShipmentSpecialServiceType.FREIGHT_GUARANTEE.ToString());
				request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = specialServiceTypes.ToArray();

				request.RequestedShipment.SpecialServicesRequested.FreightGuaranteeDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.FreightGuaranteeDetail
				{
					Type = freightSpecificOptions.ShipFreightGuarantee.Value,
					TypeSpecified = true
				};
			}

			// Only when IsCertificationEnabled() is true. ReferenceS3 codes S, C, D and B, in any case, pick the
			// drop-off type; any other value leaves REGULAR_PICKUP.
			if (crp.FxfShipRequestBuilderBase.IsCertificationEnabled())
			{
				string dropoffRefNumValue = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, "ReferenceS3");

				if (!string.IsNullOrEmpty(dropoffRefNumValue))
				{
					// These are separate ifs, but one value can equal only one code, so at most
					// one of them changes the drop-off type.
					if (dropoffRefNumValue.Equals("S", StringComparison.InvariantCultureIgnoreCase))
					{
						request.RequestedShipment.DropoffType = DropoffType.STATION;
					}
					if (dropoffRefNumValue.Equals("C", StringComparison.InvariantCultureIgnoreCase))
					{
						request.RequestedShipment.DropoffType = DropoffType.REQUEST_COURIER;
					}
					if (dropoffRefNumValue.Equals("D", StringComparison.InvariantCultureIgnoreCase))
					{
						request.RequestedShipment.DropoffType = DropoffType.DROP_BOX;
					}
					if (dropoffRefNumValue.Equals("B", StringComparison.InvariantCultureIgnoreCase))
					{
						request.RequestedShipment.DropoffType = DropoffType.BUSINESS_SERVICE_CENTER;
					}
				}
			}

			// Both PREFERRED and LIST rates are requested.
			request.RequestedShipment.RateRequestTypes = new RateRequestType[]
            {
                RateRequestType.PREFERRED,
                RateRequestType.LIST
            };
			// Null when there is no "Residential Pickup" accessorial; GetValueOrDefault then gives
			// false with ResidentialSpecified false, so the flag is left out rather than sent as
			// false.
			bool? pickupResidentialAccessorial = GetPickupResidentialAccessorial(accessorials);
			request.RequestedShipment.Shipper = new Party
			{
				AccountNumber = accountProperties.FwsAccountNumber,
				Contact = new Contact
				{
					CompanyName = site.SiteAddress.CompanyName,
					PersonName = site.SiteAddress.ContactName,
					EMailAddress = site.SiteAddress.EmailAddress,
					FaxNumber = site.SiteAddress.FaxNumber,
					PhoneNumber = site.SiteAddress.PhoneNumber
				},
				Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
				{
					StreetLines = GetAddressLines(new string[]
					{
						site.SiteAddress.AddressLine1,
						site.SiteAddress.AddressLine2,
						site.SiteAddress.AddressLine3
					}),
					City = site.SiteAddress.City,
					StateOrProvinceCode = site.SiteAddress.State,
					PostalCode = site.SiteAddress.PostalCode,
					CountryCode = RatingLookups.CountryLookup.ResolveCountry(site.SiteAddress.CountryName, CountryIsoType.Unknown).IsoAlpha2,
					Residential = pickupResidentialAccessorial.GetValueOrDefault(),
					ResidentialSpecified = pickupResidentialAccessorial.HasValue
				}
			};
			// The sender pays on the same FWS account; Contact and Address are the very objects
			// held by the shipper, not copies, so changing a field inside them changes both
			// parties.
			request.RequestedShipment.ShippingChargesPayment = new Payment
			{
				PaymentType = PaymentType.SENDER,
				Payor = new Payor
				{
					ResponsibleParty = new Party
					{
						AccountNumber = accountProperties.FwsAccountNumber,
						Contact = request.RequestedShipment.Shipper.Contact,
						Address = request.RequestedShipment.Shipper.Address
					}
				}
			};
			// Same null rule as the pickup flag, keyed on "Residential Delivery".
			bool? deliveryResidentialAccessorial = GetDeliveryResidentialAccessorial(accessorials);
			request.RequestedShipment.Recipient = new Party
			{
				Contact = new Contact
				{
					CompanyName = shipment.ShipmentInfo.ShipToAddress.CompanyName,
					PersonName = shipment.ShipmentInfo.ShipToAddress.ContactName,
					EMailAddress = shipment.ShipmentInfo.ShipToAddress.EmailAddress,
					FaxNumber = shipment.ShipmentInfo.ShipToAddress.FaxNumber,
					PhoneNumber = shipment.ShipmentInfo.ShipToAddress.PhoneNumber
				},
				Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
				{
					StreetLines = GetAddressLines(new string[]
					{
						shipment.ShipmentInfo.ShipToAddress.AddressLine1,
						shipment.ShipmentInfo.ShipToAddress.AddressLine2,
						shipment.ShipmentInfo.ShipToAddress.AddressLine3
					}),
					City = shipment.ShipmentInfo.ShipToAddress.City,
					StateOrProvinceCode = shipment.ShipmentInfo.ShipToAddress.State,
					PostalCode = shipment.ShipmentInfo.ShipToAddress.PostalCode,
					CountryCode = RatingLookups.CountryLookup.ResolveCountry(shipment.ShipmentInfo.ShipToAddress.CountryName, CountryIsoType.Unknown).IsoAlpha2,
					Residential = deliveryResidentialAccessorial.GetValueOrDefault(),
					ResidentialSpecified = deliveryResidentialAccessorial.HasValue
				}
			};

			// Sequence number comes from currentHandlingUnit, the current handling unit.
			var requestedPackage = new RequestedPackageLineItem { SequenceNumber = currentHandlingUnit.ToString() };

			// The ?? guard starts from an empty list when the new line item has no references yet.
			var customerReferences = new List<CustomerReference>(requestedPackage.CustomerReferences ?? new CustomerReference[0]);

			// The department defaults to the ship-from reference number; a non-empty third value
			// on the ATO accessorial overrides it.
			string dept = shipment.ShipmentInfo.ShipFromAddress.ReferenceNumber;

			App.Shipping.Support.ReferenceValue auOwner = accessorials.FindByName("Australian Tax Office (ATO)");
			if (auOwner != null && !string.IsNullOrEmpty(auOwner.ThirdValue))
			{
				// Spaces are stripped, then "ARN" is prefixed unless already there in any case: "
				// 123 456" becomes "ARN123456", while "arn 12" becomes "arn12".
				dept = auOwner.ThirdValue.Replace(" ", string.Empty);
				if (!dept.StartsWith("ARN", StringComparison.InvariantCultureIgnoreCase))
				{
					dept = "ARN" + dept;
				}
			}

			// A null or empty department adds no reference at all.
			if (!string.IsNullOrEmpty(dept))
			{
				customerReferences.Add(new CustomerReference()
				{
					CustomerReferenceType = CustomerReferenceType.DEPARTMENT_NUMBER,
					Value = dept
				});
			}

			// Each request carries exactly one line item, the current handling unit.
			request.RequestedShipment.RequestedPackageLineItems =
				new RequestedPackageLineItem[]{
                    requestedPackage
                };
			request.RequestedShipment.LabelSpecification = new LabelSpecification
			{
				LabelFormatType = LabelFormatType.COMMON2D,
				LabelStockType = LabelStockType.STOCK_4X6,
				LabelStockTypeSpecified = true,
				ImageType = ShippingDocumentImageType.ZPLII,
				ImageTypeSpecified = true
			};
			// The printed label origin is set only when no return label is requested. It is built
			// from the ship-from address, and the person name is the first non-empty of contact
			// name and customer name.
			if (!accessorials.ContainsName("Print Return Label"))
			{
				var origin = request.RequestedShipment.LabelSpecification;
				origin.PrintedLabelOrigin = new ContactAndAddress
				{
					Contact = new Contact
					{
						CompanyName = shipment.ShipmentInfo.ShipFromAddress.CompanyName,
						PersonName = FirstNonEmpty(new string[] { shipment.ShipmentInfo.ShipFromAddress.ContactName, shipment.ShipmentInfo.ShipFromAddress.CustomerName }),
						PhoneNumber = shipment.ShipmentInfo.ShipFromAddress.PhoneNumber,
						FaxNumber = shipment.ShipmentInfo.ShipFromAddress.FaxNumber,
						EMailAddress = shipment.ShipmentInfo.ShipFromAddress.EmailAddress
					},
					Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
					{
						StreetLines = GetAddressLines(new string[]
						{
							shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
							shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
							shipment.ShipmentInfo.ShipFromAddress.AddressLine3
						}),
						City = shipment.ShipmentInfo.ShipFromAddress.City,
						StateOrProvinceCode = shipment.ShipmentInfo.ShipFromAddress.State,
						PostalCode = shipment.ShipmentInfo.ShipFromAddress.PostalCode,
						CountryCode = RatingLookups.CountryLookup.ResolveCountry(shipment.ShipmentInfo.ShipFromAddress.CountryName, CountryIsoType.Unknown).IsoAlpha2
					}
				};

				if (crp.FxfShipRequestBuilderBase.IsCertificationEnabled())
				{
					// In certification mode, three site names, compared ignoring case, force the
					// label origin country to CA over the resolved one.
					if (String.Compare(shipment.SiteName, "MISSISSAUGA DC", true) == 0 || String.Compare(shipment.SiteName, "MISSISSAUGA FREIGHT", true) == 0 || String.Compare(shipment.SiteName, "CANADA FREIGHT DC", true) == 0)
					{
						request.RequestedShipment.LabelSpecification.PrintedLabelOrigin.Address.CountryCode = "CA";
					}
				}
			}
			request.RequestedShipment.ShippingDocumentSpecification = new ShippingDocumentSpecification
			{
				ShippingDocumentTypes = new RequestedShippingDocumentType[]
				{
					RequestedShippingDocumentType.LABEL
				}
			};
			// The references are assigned only after the department reference is added, and the
			// same list then picks the manifest detail.
			requestedPackage.CustomerReferences = customerReferences.ToArray();
			ShipmentManifestDetail shipmentManifestDetail = this.GetManifestDetail(customerReferences);
			if (shipmentManifestDetail != null)
			{
				request.RequestedShipment.ManifestDetail = shipmentManifestDetail;
			}
			// Unit 1 sends no master id; units 2 and up are tied to the master tracking number
			// stored in the shipment's ship result.
			if (currentHandlingUnit > 1)
			{
				request.RequestedShipment.MasterTrackingId = new TrackingId()
				{
					TrackingIdTypeSpecified = true,
					TrackingIdType = TrackingIdType.FEDEX,
					TrackingNumber = shipment.ShipmentInfo.ShipResult.MasterTrackingNumber
				};

			}
		}

		/// <summary>
		/// Returns true when the accessorial is present and null otherwise, never false.
		/// </summary>
		protected bool? GetDeliveryResidentialAccessorial(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            return accessorials.ContainsName("Residential Delivery") ? true : default(bool?);
        }

        protected bool? GetPickupResidentialAccessorial(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            return accessorials.ContainsName("Residential Pickup") ? true : default(bool?);
        }

        /// <summary>
        /// Picks the manifest reference type in fixed precedence: invoice number, then customer
        /// reference, then PO number. A null or empty list, or one holding none of these types,
        /// returns null, and the caller then leaves ManifestDetail unset; a list with only a
        /// DEPARTMENT_NUMBER gives null.
        /// </summary>
        protected ShipmentManifestDetail GetManifestDetail(List<CustomerReference> customerReferences)
        {
            if (customerReferences != null && customerReferences.Count > 0)
            {
                if (customerReferences.Any(x => x.CustomerReferenceType == CustomerReferenceType.INVOICE_NUMBER))
                {
                    return new ShipmentManifestDetail
                    {
                        ManifestReferenceTypeSpecified = true,
                        ManifestReferenceType = CustomerReferenceType.INVOICE_NUMBER
                    };
                }
                else if (customerReferences.Any(x => x.CustomerReferenceType == CustomerReferenceType.CUSTOMER_REFERENCE))
                {
                    return new ShipmentManifestDetail
                    {
                        ManifestReferenceTypeSpecified = true,
                        ManifestReferenceType = CustomerReferenceType.CUSTOMER_REFERENCE
                    };
                }
                else if (customerReferences.Any(x => x.CustomerReferenceType == CustomerReferenceType.P_O_NUMBER))
                {
                    return new ShipmentManifestDetail
                    {
                        ManifestReferenceTypeSpecified = true,
                        ManifestReferenceType = CustomerReferenceType.P_O_NUMBER
                    };
                }
            }
            return null;
        }
    }
}
