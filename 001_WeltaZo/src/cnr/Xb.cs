/*
 * Adjusts an already built freight ship request according to the "Billing Options" accessorial,
 * whose OptionValue picks who pays. S moves the payer, shipper and client account to the number in
 * SecondValue and takes addresses from the Sender reference address. R bills the recipient, and T
 * bills a third party. When the accessorial is missing, hp changes nothing. It expects Shipper,
 * ShippingChargesPayment.Payor.ResponsibleParty and LabelSpecification to be filled before it
 * runs.
 */
using System;
using System.Linq;

using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using cnr;

namespace cnr
{
	internal class Xb : crp.FxfShipRequestBuilderBase
	{
		public Xb(WeltaZo.Integration.Managers.Site site, cwp.FdxCredential fwsCredentials, WeltaZo.Integration.DataObjects.Management.FxfAccountProperties accountProperties, clh.clw service, WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, App.Shipping.Support.ShipmentReferenceLookup accessorials, WeltaZo.Integration.DataObjects.Shipping.FreightUnit freightUnit, int currentHandlingUnit)
			: base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials, freightUnit, currentHandlingUnit)
		{
		}

		public override void hp(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest request)
		{
			if (accessorials.ContainsName("Billing Options"))
			{
				App.Shipping.Support.ReferenceValue accessorial = accessorials.FindByName("Billing Options");
				if (accessorial.OptionValue.Equals("S", StringComparison.InvariantCultureIgnoreCase))
				{
					WeltaZo.Integration.DataObjects.Shipping.Address referenceAddress = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.Sender);
					if (referenceAddress != null && !(
						string.IsNullOrEmpty(accessorial.SecondValue) ||
						string.IsNullOrEmpty(referenceAddress.AddressLine1) ||
						string.IsNullOrEmpty(referenceAddress.City) ||
						string.IsNullOrEmpty(referenceAddress.State) ||
						string.IsNullOrEmpty(referenceAddress.PostalCode) ||
						string.IsNullOrEmpty(referenceAddress.CountryName)))
					{
						// When the lookup returns null, the country code below falls back to "US".
						var country = RatingLookups.CountryLookup.ResolveCountry(referenceAddress.CountryName, CountryIsoType.Unknown);
						request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.AccountNumber = accessorial.SecondValue;
						request.RequestedShipment.Shipper.AccountNumber = accessorial.SecondValue;
						// The same account number goes to the payer, the shipper and ClientDetail,
						// so all three agree.
						request.ClientDetail.AccountNumber = accessorial.SecondValue;
						var address = request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty;

						address.Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
						{
							StreetLines = new[]
							{
								referenceAddress.AddressLine1,
								referenceAddress.AddressLine2 ?? string.Empty,
								referenceAddress.AddressLine3 ?? string.Empty
							},
							City = referenceAddress.City,
							StateOrProvinceCode = referenceAddress.State,
							PostalCode = referenceAddress.PostalCode,
							CountryCode = country == null ? "US" : country.IsoAlpha2
						};
						if (!accessorials.ContainsName("Print Return Label"))
						{
							// The shipper and a new label origin both point at the payer's new
							// Address object; the label origin carries no contact.
							request.RequestedShipment.Shipper.Address = request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address;
							request.RequestedShipment.LabelSpecification.PrintedLabelOrigin = new ContactAndAddress
							{
								Address = request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address
							};
						}
					}
				}

				else
				{
					// R and T are checked separately; any value other than S, R or T leaves the
					// payment as built.
					if (accessorial.OptionValue.Equals("R", StringComparison.InvariantCultureIgnoreCase))
					{
						request.RequestedShipment.ShippingChargesPayment.PaymentType = PaymentType.RECIPIENT;

						// A new Payor replaces the sender one, using the account in SecondValue
						// and the recipient's own address and contact objects.
						request.RequestedShipment.ShippingChargesPayment.Payor = new Payor
						{
							ResponsibleParty = new Party
							{
								AccountNumber = accessorial.SecondValue,
								Address = request.RequestedShipment.Recipient.Address,
								Contact = request.RequestedShipment.Recipient.Contact
							}
						};
					}

					if (accessorial.OptionValue.Equals("T", StringComparison.InvariantCultureIgnoreCase))
					{
						// The payment type changes to THIRD_PARTY even without a Sender reference
						// address, and in that case the payer keeps the account, contact and
						// address it already had.
						request.RequestedShipment.ShippingChargesPayment.PaymentType = PaymentType.THIRD_PARTY;

						WeltaZo.Integration.DataObjects.Shipping.Address referenceAddress = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.Sender);
						if (referenceAddress != null)
						{
							// The existing payer party is edited in place, but its Contact and
							// Address get new objects, so the shipper, which shared the old ones,
							// is left unchanged.
							request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.AccountNumber = accessorial.SecondValue;
							request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Contact = new Contact
							{
								CompanyName = referenceAddress.CompanyName,
								PersonName = referenceAddress.ContactName,
								PhoneNumber = referenceAddress.PhoneNumber,
								EMailAddress = referenceAddress.EmailAddress
							};

							request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
							{
								StreetLines = GetAddressLines(new string[]
								{
									referenceAddress.AddressLine1,
									referenceAddress.AddressLine2,
									referenceAddress.AddressLine3
								}),
								City = referenceAddress.City,
								StateOrProvinceCode = referenceAddress.State,
								PostalCode = referenceAddress.PostalCode,
								CountryCode = RatingLookups.CountryLookup.ResolveCountry(referenceAddress.CountryName, CountryIsoType.Unknown).IsoAlpha2
							};
						}
					}
				}
			}
		}
	}
}
