/*
 * Gathers one package's shipment, address, option and account values into an OnTracLabelData and
 * turns them into label text when ToString is called. The constructor stores the shipment and
 * package, then runs LoadLabelData. LoadLabelData copies addresses, weights and tracking data,
 * reads named options from a package lookup and a shipment lookup, and fills the reference lines
 * from the account's properties. ToString asks OnTracLabelTemplate for template text, choosing its
 * optional sections from the loaded flags and strings. It then passes that text, together with the
 * label data, to qc.qd. LoadLabelData is private and runs only from the constructor.
 */
using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using at;

namespace drE
{
	internal class OnTracLabel
	{
		public OnTracLabel(WeltaZo.Core.Shipment shipment, Package package, LabelType labelType)
		{
			this.shipment = shipment;
			this.package = package;
			this.labelType = labelType;
			// This call must come after the three assignments because it reads shipment and
			// package. labelData and template already exist, since field initialisers run before
			// the constructor body.
			this.LoadLabelData();
		}

		public override string ToString()
		{
			// The signature flag is true when any of the three signature options was found. Each
			// reference flag tests the data getters, so an empty value leaves its line out of the
			// template. For example, if only AdultSignatureRequired is set, signatureRequired is
			// true and the template gets the {Signature} line.
			return qc.qd(this.template.BuildTemplate(this.labelData.IsSaturdayDelivery, this.labelData.SignatureRequired || this.labelData.ResidentialSignatureRequired || this.labelData.AdultSignatureRequired, this.labelData.IsCod, !string.IsNullOrEmpty(this.labelData.Reference), !string.IsNullOrEmpty(this.labelData.LabelRef1Field), !string.IsNullOrEmpty(this.labelData.LabelRef2Field), !string.IsNullOrEmpty(this.labelData.LabelRef3Field), !string.IsNullOrEmpty(this.labelData.Instructions)), this.labelData);
		}

		private void LoadLabelData()
		{
			// Package-level names (Saturday Delivery, Insurance, Collect On Delivery) are read
			// from packageOptions. Shipment-level names (the signatures, Billing Options, Special
			// Instructions) are read from shipmentOptions. Asking the other lookup for a name
			// reads a different set of options.
			App.Shipping.Support.ShipmentReferenceLookup packageOptions = new App.Shipping.Support.ShipmentReferenceLookup(this.package);
			App.Shipping.Support.ShipmentReferenceLookup shipmentOptions = new App.Shipping.Support.ShipmentReferenceLookup(this.shipment.ShipmentInfo);
			this.labelData.FromCompany = this.shipment.ShipmentInfo.ShipFromAddress.CompanyName;
			this.labelData.FromAddress = this.shipment.ShipmentInfo.ShipFromAddress.AddressLine1;
			this.labelData.FromCity = this.shipment.ShipmentInfo.ShipFromAddress.City;
			this.labelData.FromState = this.shipment.ShipmentInfo.ShipFromAddress.State;
			this.labelData.FromPostalCode = this.shipment.ShipmentInfo.ShipFromAddress.PostalCode;
			this.labelData.FromPhone = this.shipment.ShipmentInfo.ShipFromAddress.PhoneNumber;
			// The origin postal code is taken from the SiteAddress of the object returned for the
			// shipment's SiteName. It is not the ship-from address used for FromPostalCode, so the
			// two can differ.
			this.labelData.OriginPostalCode = dD.dK.eA(this.shipment.SiteName).SiteAddress.PostalCode;
			this.labelData.AccountNumber = this.shipment.ShipmentInfo.SiteAccount.SiteAccountNumber;
			this.labelData.ToCompany = this.shipment.ShipmentInfo.ShipToAddress.CompanyName;
			this.labelData.ToContact = this.shipment.ShipmentInfo.ShipToAddress.ContactName;
			this.labelData.ToAddressLine1 = this.shipment.ShipmentInfo.ShipToAddress.AddressLine1;
			this.labelData.ToAddressLine2 = this.shipment.ShipmentInfo.ShipToAddress.AddressLine2;
			this.labelData.ToAddressLine3 = this.shipment.ShipmentInfo.ShipToAddress.AddressLine3;
			this.labelData.ToCity = this.shipment.ShipmentInfo.ShipToAddress.City;
			this.labelData.ToState = this.shipment.ShipmentInfo.ShipToAddress.State;
			this.labelData.ToPostalCode = this.shipment.ShipmentInfo.ShipToAddress.PostalCode;
			this.labelData.ToPhone = this.shipment.ShipmentInfo.ShipToAddress.PhoneNumber;
			this.labelData.ToCountry = this.shipment.ShipmentInfo.ShipToAddress.CountryName;
			this.labelData.PackageNumber = this.package.PackageIdentifier.PackageNumber.ToString();
			this.labelData.PackageCount = this.shipment.ShipmentInfo.PackageCountForLabels.ToString();
			this.labelData.Weight = this.package.ShipResult.ShipWeight;
			this.labelData.Service = this.shipment.ShipmentInfo.ShipResult.ShippingService;
			this.labelData.RouteCode = this.shipment.ShipmentInfo.ShipResult.RouteCode;
			this.labelData.TrackingNumber = this.package.ShipResult.TrackingNumber;
			this.labelData.ShipDate = this.package.ShipDateTime.Date;
			this.labelData.ToCountryNumericCode = RatingLookups.CountryLookup.ResolveCountry(this.shipment.ShipmentInfo.ShipToAddress.CountryName).IsoNumeric3;
			// Each signature option becomes its own flag. OnTracLabelData.qb prints only the first
			// one set, in the order Signature, Adult, Residential, while the PDF417 data sends one
			// combined 0/1 flag.
			this.labelData.ResidentialSignatureRequired = shipmentOptions.ContainsName("Residential Signature Required");
			this.labelData.AdultSignatureRequired = shipmentOptions.ContainsName("Adult Signature Required");
			this.labelData.SignatureRequired = shipmentOptions.ContainsName("Signature Required");
			this.labelData.IsSaturdayDelivery = packageOptions.ContainsName("Saturday Delivery");
			App.Shipping.Support.ReferenceValue insurance = packageOptions.FindByName("Insurance");
			if (insurance != null)
			{
				// decimal.Parse uses the current culture and throws if Amount is null or not a
				// number, which aborts building the label.
				this.labelData.DeclaredValue = decimal.Parse(insurance.Amount);
			}
			App.Shipping.Support.ReferenceValue billing = shipmentOptions.FindByName("Billing Options");
			// A third-party account is recorded only when the billing option value is exactly "T"
			// and a second value is present. Otherwise ThirdPartyAccount stays unset and reads
			// back as an empty string.
			if (billing != null && billing.OptionValue == "T" && !string.IsNullOrEmpty(billing.SecondValue))
			{
				this.labelData.ThirdPartyAccount = billing.SecondValue;
			}
			App.Shipping.Support.ReferenceValue cod = packageOptions.FindByName("Collect On Delivery");
			if (cod != null)
			{
				this.labelData.IsCod = true;
				// IsSecuredCod picks S or U for the COD marks printed on the label and in the
				// barcode. CodAmount is parsed in the same way as the insurance amount, with the
				// same failure on text that is not numeric.
				this.labelData.IsCodSecured = this.IsSecuredCod(cod.Service);
				this.labelData.CodAmount = decimal.Parse(cod.Amount);
			}
			App.Shipping.Support.ReferenceValue instructions = shipmentOptions.FindByName("Special Instructions");
			if (instructions != null && !string.IsNullOrEmpty(instructions.ThirdValue))
			{
				// Instructions are uppercased here because the Instructions getter in
				// OnTracLabelData returns the stored value unchanged.
				this.labelData.Instructions = instructions.ThirdValue.ToUpper();
			}
			// The as cast yields null when the account properties are of another type. The
			// label-reference values are then never set, so their text getters fall back to "REF
			// n:", the field getters return empty strings, and ToString leaves those lines off.
			WeltaZo.Integration.DataObjects.Management.CalAccountProperties calAccountProperties = (dD.dK.eA(this.shipment.SiteName).GetAccount(this.shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.CalAccountProperties);
			if (calAccountProperties != null)
			{
				this.labelData.Reference = (this.labelData.LabelRef1Text = calAccountProperties.LabelRef1Text);
				// Each reference line takes its value from the shipment or package field that the
				// account names in LabelRef1Field, LabelRef2Field or LabelRef3Field.
				this.labelData.LabelRef1Field = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.shipment.ShipmentInfo, this.package, calAccountProperties.LabelRef1Field);
				this.labelData.LabelRef2Text = calAccountProperties.LabelRef2Text;
				this.labelData.LabelRef2Field = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.shipment.ShipmentInfo, this.package, calAccountProperties.LabelRef2Field);
				this.labelData.LabelRef3Text = calAccountProperties.LabelRef3Text;
				this.labelData.LabelRef3Field = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.shipment.ShipmentInfo, this.package, calAccountProperties.LabelRef3Field);
			}
			this.labelData.Reference = this.GetReference(this.shipment.ShipmentInfo, this.package, calAccountProperties);
		}

		/// <summary>
		/// Returns the first non-empty value in this order: the field named by the account's
		/// ReferenceField, then the ship-to ReferenceNumber, then the order number. For example,
		/// with no account properties and an empty ReferenceNumber, the order number becomes the
		/// reference.
		/// </summary>
		private string GetReference(WeltaZo.Integration.DataObjects.Shipping.Shipment shipmentInfo, Package package, WeltaZo.Integration.DataObjects.Management.CalAccountProperties properties)
		{
			if (properties != null)
			{
				string fieldValue = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.shipment.ShipmentInfo, package, properties.ReferenceField);
				if (!string.IsNullOrEmpty(fieldValue))
				{
					return fieldValue;
				}
			}
			string referenceNumber = this.shipment.ShipmentInfo.ShipToAddress.ReferenceNumber;
			if (!string.IsNullOrEmpty(referenceNumber))
			{
				return referenceNumber;
			}
			return this.shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber;
		}

		private bool IsSecuredCod(SpecialService cod)
		{
			// COD counts as secured only when the first option has a parameter named "Amount" and
			// that option's Value is "M", both compared ignoring case. A null service or an empty
			// option array gives false, which is the unsecured (U) mark.
			return cod != null && cod.SpecialServiceOptions.Length != 0 && cod.SpecialServiceOptions[0].SpecialServiceParameters.FirstOrDefault((SpecialServiceParameter p) => p.Name.Equals("Amount", StringComparison.CurrentCultureIgnoreCase)) != null && cod.SpecialServiceOptions[0].Value.Equals("M", StringComparison.CurrentCultureIgnoreCase);
		}

		private WeltaZo.Core.Shipment shipment;

		private Package package;

		private LabelType labelType;

		/// <summary>
		/// Created at field initialisation, so ToString can use it without further setup.
		/// </summary>
		private OnTracLabelTemplate template = new OnTracLabelTemplate();

		/// <summary>
		/// Filled by LoadLabelData and then read by ToString through the template flags and qc.qd.
		/// </summary>
		private OnTracLabelData labelData = new OnTracLabelData();
	}
}
