using System;
using System.Linq;
using System.Collections.Generic;

using WeltaZo.Integration.Helpers.Logging;
using WeltaZo.Integration.DataObjects.Logging;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Carriers;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using cnr;

namespace cnr
{
	/// <summary>
	/// Fills in the freight ship request from the stored shipment, one handling unit at a time; the
	/// billing option is applied in a separate step afterwards.
	/// </summary>
	internal class WZ : cqF
	{
		public WZ(at.lu site, cmb.cmx fwsCredentials, WeltaZo.Integration.DataObjects.Management.FxfAccountProperties accountProperties, clh.clw service, WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, at.aR accessorials, WeltaZo.Integration.DataObjects.Shipping.FreightUnit freightUnit, int currentHandlingUnit)
			: base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials, freightUnit, currentHandlingUnit)
		{
		}

		/// <summary>
		/// Expects SpecialServicesRequested and its SpecialServiceTypes to be set already, since
		/// both are read without a null check.
		/// </summary>
		public override void hp(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest request)
		{
			cpM freightSpecificOptions = cpJ.aU(aa.kq);

			var requestedShipment = request.RequestedShipment;
			requestedShipment.ServiceType = freightSpecificOptions.cqg.ToString();
			requestedShipment.PackagingType = freightSpecificOptions.cqj.ToString();
			request.RequestedShipment.ShipTimestamp = rs.ShipDateTime.Date;
			// This is the default; the ReferenceS3 block below may replace it.
			request.RequestedShipment.DropoffType = DropoffType.REGULAR_PICKUP;
			request.RequestedShipment.PackageCount = rq.ShipmentInfo.FreightDetail.FreightUnits.Count().ToString();
			if (freightSpecificOptions.cqm.HasValue)
			{
				// Copies the existing types so services added earlier are kept when the freight
				// guarantee is appended.
				var specialServiceTypes = new List<string>(request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes);
				specialServiceTypes.Add(ShipmentSpecialServiceType.FREIGHT_GUARANTEE.ToString());
				request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = specialServiceTypes.ToArray();

				request.RequestedShipment.SpecialServicesRequested.FreightGuaranteeDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.FreightGuaranteeDetail
				{
					Type = freightSpecificOptions.cqm.Value,
					TypeSpecified = true
				};
			}

			// Only when aLi() is true. ReferenceS3 codes S, C, D and B, in any case, pick the
			// drop-off type; any other value leaves REGULAR_PICKUP.
			if (cqF.aLi())
			{
				string dropoffRefNumValue = at.eW.gg(rq.ShipmentInfo, rs, "ReferenceS3");

				if (!string.IsNullOrEmpty(dropoffRefNumValue))
				{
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

			// Asks for both preferred and list rates in the reply.
			request.RequestedShipment.RateRequestTypes = new RateRequestType[]
            {
                RateRequestType.PREFERRED,
                RateRequestType.LIST
            };
			// A null result leaves ResidentialSpecified false, so the flag is left out rather than
			// sent as false.
			bool? pickupResidentialAccessorial = GetPickupResidentialAccessorial(WN);
			request.RequestedShipment.Shipper = new Party
			{
				AccountNumber = WP.FwsAccountNumber,
				Contact = new Contact
				{
					CompanyName = WO.lA.CompanyName,
					PersonName = WO.lA.ContactName,
					EMailAddress = WO.lA.EmailAddress,
					FaxNumber = WO.lA.FaxNumber,
					PhoneNumber = WO.lA.PhoneNumber
				},
				Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
				{
					StreetLines = ciL(new string[]
					{
						WO.lA.AddressLine1,
						WO.lA.AddressLine2,
						WO.lA.AddressLine3
					}),
					City = WO.lA.City,
					StateOrProvinceCode = WO.lA.State,
					PostalCode = WO.lA.PostalCode,
					CountryCode = Fz.Hu.Hv(WO.lA.CountryName, CountryIsoType.Unknown).IsoAlpha2,
					Residential = pickupResidentialAccessorial.GetValueOrDefault(),
					ResidentialSpecified = pickupResidentialAccessorial.HasValue
				}
			};
			// Sender pays by default. The payor shares the Shipper's Contact and Address objects,
			// so changing a field inside one changes the other.
			request.RequestedShipment.ShippingChargesPayment = new Payment
			{
				PaymentType = PaymentType.SENDER,
				Payor = new Payor
				{
					ResponsibleParty = new Party
					{
						AccountNumber = WP.FwsAccountNumber,
						Contact = request.RequestedShipment.Shipper.Contact,
						Address = request.RequestedShipment.Shipper.Address
					}
				}
			};
			bool? deliveryResidentialAccessorial = GetDeliveryResidentialAccessorial(WN);
			request.RequestedShipment.Recipient = new Party
			{
				Contact = new Contact
				{
					CompanyName = rq.ShipmentInfo.ShipToAddress.CompanyName,
					PersonName = rq.ShipmentInfo.ShipToAddress.ContactName,
					EMailAddress = rq.ShipmentInfo.ShipToAddress.EmailAddress,
					FaxNumber = rq.ShipmentInfo.ShipToAddress.FaxNumber,
					PhoneNumber = rq.ShipmentInfo.ShipToAddress.PhoneNumber
				},
				Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
				{
					StreetLines = ciL(new string[]
					{
						rq.ShipmentInfo.ShipToAddress.AddressLine1,
						rq.ShipmentInfo.ShipToAddress.AddressLine2,
						rq.ShipmentInfo.ShipToAddress.AddressLine3
					}),
					City = rq.ShipmentInfo.ShipToAddress.City,
					StateOrProvinceCode = rq.ShipmentInfo.ShipToAddress.State,
					PostalCode = rq.ShipmentInfo.ShipToAddress.PostalCode,
					CountryCode = Fz.Hu.Hv(rq.ShipmentInfo.ShipToAddress.CountryName, CountryIsoType.Unknown).IsoAlpha2,
					Residential = deliveryResidentialAccessorial.GetValueOrDefault(),
					ResidentialSpecified = deliveryResidentialAccessorial.HasValue
				}
			};

			// Sequence number comes from cqD, the current handling unit.
			var requestedPackage = new RequestedPackageLineItem { SequenceNumber = cqD.ToString() };

			// A new line item has no references yet, so this list starts empty.
			var customerReferences = new List<CustomerReference>(requestedPackage.CustomerReferences ?? new CustomerReference[0]);

			string dept = rq.ShipmentInfo.ShipFromAddress.ReferenceNumber;

			// An ATO reference replaces the ship-from reference number. Spaces are removed and
			// "ARN" is added if missing: "12 345" becomes "ARN12345", and "arn 9" stays "arn9".
			at.au auOwner = WN.aU("Australian Tax Office (ATO)");
			if (auOwner != null && !string.IsNullOrEmpty(auOwner.aI))
			{
				dept = auOwner.aI.Replace(" ", string.Empty);
				if (!dept.StartsWith("ARN", StringComparison.InvariantCultureIgnoreCase))
				{
					dept = "ARN" + dept;
				}
			}

			// An empty result adds no department reference.
			if (!string.IsNullOrEmpty(dept))
			{
				customerReferences.Add(new CustomerReference()
				{
					CustomerReferenceType = CustomerReferenceType.DEPARTMENT_NUMBER,
					Value = dept
				});
			}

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
			// The label origin is set only when no return label is asked for.
			if (!WN.aS("Print Return Label"))
			{
				var origin = request.RequestedShipment.LabelSpecification;
				origin.PrintedLabelOrigin = new ContactAndAddress
				{
					Contact = new Contact
					{
						CompanyName = rq.ShipmentInfo.ShipFromAddress.CompanyName,
						PersonName = fk(new string[] { rq.ShipmentInfo.ShipFromAddress.ContactName, rq.ShipmentInfo.ShipFromAddress.CustomerName }),
						PhoneNumber = rq.ShipmentInfo.ShipFromAddress.PhoneNumber,
						FaxNumber = rq.ShipmentInfo.ShipFromAddress.FaxNumber,
						EMailAddress = rq.ShipmentInfo.ShipFromAddress.EmailAddress
					},
					Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
					{
						StreetLines = ciL(new string[]
						{
							rq.ShipmentInfo.ShipFromAddress.AddressLine1,
							rq.ShipmentInfo.ShipFromAddress.AddressLine2,
							rq.ShipmentInfo.ShipFromAddress.AddressLine3
						}),
						City = rq.ShipmentInfo.ShipFromAddress.City,
						StateOrProvinceCode = rq.ShipmentInfo.ShipFromAddress.State,
						PostalCode = rq.ShipmentInfo.ShipFromAddress.PostalCode,
						CountryCode = Fz.Hu.Hv(rq.ShipmentInfo.ShipFromAddress.CountryName, CountryIsoType.Unknown).IsoAlpha2
					}
				};

				if (cqF.aLi())
				{
					// These site names, compared without regard to case, force the label origin
					// country to CA whatever the ship-from country is.
					if (String.Compare(rq.SiteName, "MISSISSAUGA DC", true) == 0 || String.Compare(rq.SiteName, "MISSISSAUGA FREIGHT", true) == 0 || String.Compare(rq.SiteName, "CANADA FREIGHT DC", true) == 0)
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
			// Assigned after all references are added; the manifest detail is chosen from the same
			// list.
			requestedPackage.CustomerReferences = customerReferences.ToArray();
			ShipmentManifestDetail shipmentManifestDetail = this.GetManifestDetail(customerReferences);
			if (shipmentManifestDetail != null)
			{
				request.RequestedShipment.ManifestDetail = shipmentManifestDetail;
			}
			// Handling units after the first are tied to the first unit's master tracking number.
			if (cqD > 1)
			{
				request.RequestedShipment.MasterTrackingId = new TrackingId()
				{
					TrackingIdTypeSpecified = true,
					TrackingIdType = TrackingIdType.FEDEX,
					TrackingNumber = rq.ShipmentInfo.ShipResult.MasterTrackingNumber
				};

			}
		}

		/// <summary>
		/// Returns true or null, never false, so a missing accessorial leaves the flag unspecified.
		/// </summary>
		protected bool? GetDeliveryResidentialAccessorial(at.aR accessorials)
        {
            return accessorials.aS("Residential Delivery") ? true : default(bool?);
        }

        protected bool? GetPickupResidentialAccessorial(at.aR accessorials)
        {
            return accessorials.aS("Residential Pickup") ? true : default(bool?);
        }

        /// <summary>
        /// Picks the manifest reference type in this order: invoice number, then customer
        /// reference, then PO number. Returns null for a null or empty list, or when none of these
        /// is present.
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
