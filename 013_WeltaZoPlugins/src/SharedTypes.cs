/*
 * Defines shared data types: a carrier/site service mapping record, a rate lookup result and a
 * shipping address. The address's string properties never return null, and its key is derived from
 * the address fields when none is set. ShippingAddressFieldAttribute marks address properties with
 * a maximum length and whether null is allowed, and AddressValidationGateway reads these marks by
 * reflection before saving.
 */
using System;

namespace WeltaZo.Plugins
{
	/// <summary>
	/// Plain data holder that pairs a site service code and name with a carrier abbreviation,
	/// service code and name; it has no behavior.
	/// </summary>
	public class SiteServiceInfo
	{
		public SiteServiceInfo() { }

		public String CarrierAbbreviation { get; set; }
		public String CarrierName { get; set; }
		public String CarrierServiceCode { get; set; }
		public String CarrierServiceName { get; set; }
		public Int32 ServiceLevel { get; set; }
		public String SiteServiceCode { get; set; }
		public String SiteServiceName { get; set; }
		public Boolean ServiceIsInternational { get; set; }
		public String ServiceTypeCode { get; set; }
	}

	/// <summary>
	/// Plain result holder for a rate lookup: two decimal rates, a weight, service codes, a zone
	/// and a service level. It has no behavior.
	/// </summary>
	public class ExternalRateResult
	{
		public decimal NegRate { get; set; }
		public decimal PubRate { get; set; }
		public decimal ShipWeight { get; set; }
		public string CarrierServiceCode { get; set; }
		public string SiteServiceCode { get; set; }
		public string ServiceDescription { get; set; }
		public string FreightClass { get; set; }
		public int Zone { get; set; }
		public int ServiceLevel { get; set; }
        public string TransactionId { get; set; }
	}

	/// <summary>
	/// Applies to properties only. Inherited = true lets overriding properties in derived classes
	/// keep the limits.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class ShippingAddressFieldAttribute : Attribute
    {
		/// <summary>
		/// The single-argument form allows null, because it chains with nullable set to true.
		/// </summary>
		public ShippingAddressFieldAttribute(int maxLength)
			: this(maxLength, true) { }

		public ShippingAddressFieldAttribute(int maxLength, bool nullable)
		{
			this.MaxLength = maxLength;
			this.Nullable = nullable;
		}

		public int MaxLength { get; private set; }
		public bool Nullable { get; private set; }
    }

    /// <summary>
    /// Backing fields start as empty strings, and every string getter maps a null field back to
    /// empty. Readers therefore never see null, even after a property is set to null.
    /// </summary>
    public class ShippingAddress
    {
		public ShippingAddress() { }
		private bool isResidentialField;
		private bool isPoBoxField;
		private string addressKeyField = string.Empty;
		private string customerNameField = string.Empty;
		private string contactNameField = string.Empty;
		private string companyNameField = string.Empty;
		private string addressLine1Field = string.Empty;
		private string addressLine2Field = string.Empty;
		private string addressLine3Field = string.Empty;
		private string cityField = string.Empty;
		private string stateField = string.Empty;
		private string postalCodeField = string.Empty;
		private string countryNameField = string.Empty;
		private string phoneNumberField = string.Empty;
		private string faxNumberField = string.Empty;
		private string emailAddressField = string.Empty;
		private string referenceNumberField = string.Empty;

		[ShippingAddressField(256, false)]
		public string AddressKey
		{
			get
			{
				if (addressKeyField == null || addressKeyField.Length == 0)
				{
					return (addressLine1Field + addressLine2Field + addressLine3Field + cityField + stateField + postalCodeField + countryNameField)
						.Replace(" ", String.Empty)
						.ToUpper();
				}
				return this.addressKeyField;
			}
			set { this.addressKeyField = value; }
		}

		[ShippingAddressField(15)]
		public string CustomerName
		{
			get
			{
				if (customerNameField == null)
					return string.Empty;

				return this.customerNameField;
			}
			set { this.customerNameField = value; }
		}

		[ShippingAddressField(35)]
		public string ContactName
		{
			get
			{
				if (contactNameField == null)
					return string.Empty;

				return this.contactNameField;
			}
			set { this.contactNameField = value; }
		}

		[ShippingAddressField(35)]
		public string CompanyName
		{
			get
			{
				if (companyNameField == null)
					return string.Empty;

				return this.companyNameField;
			}
			set { this.companyNameField = value; }
		}

		/// <summary>
		/// AddressLine1, City and CountryName are, with AddressKey, the only properties marked
		/// non-nullable.
		/// </summary>
		[ShippingAddressField(35, false)]
		public string AddressLine1
		{
			get
			{
				if (addressLine1Field == null)
					return string.Empty;

				return this.addressLine1Field;
			}
			set { this.addressLine1Field = value; }
		}

		[ShippingAddressField(35)]
		public string AddressLine2
		{
			get
			{
				if (addressLine2Field == null)
					return string.Empty;

				return this.addressLine2Field;
			}
			set { this.addressLine2Field = value; }
		}

		[ShippingAddressField(35)]
		public string AddressLine3
		{
			get
			{
				if (addressLine3Field == null)
					return string.Empty;

				return this.addressLine3Field;
			}
			set { this.addressLine3Field = value; }
		}

		[ShippingAddressField(35, false)]
		public string City
		{
			get
			{
				if (cityField == null)
					return string.Empty;

				return this.cityField;
			}
			set { this.cityField = value; }
		}

		/// <summary>
		/// State is limited to 2 characters, so CanSave rejects a state written out in full.
		/// </summary>
		[ShippingAddressField(2)]
		public string State
		{
			get
			{
				if (stateField == null)
					return string.Empty;

				return this.stateField;
			}
			set { this.stateField = value; }
		}

		[ShippingAddressField(10)]
		public string PostalCode
		{
			get
			{
				if (postalCodeField == null)
					return string.Empty;

				return this.postalCodeField;
			}
			set { this.postalCodeField = value; }
		}

		[ShippingAddressField(100, false)]
		public string CountryName
		{
			get
			{
				if (countryNameField == null)
					return string.Empty;

				return this.countryNameField;
			}
			set { this.countryNameField = value; }
		}

		[ShippingAddressField(20)]
		public string PhoneNumber
		{
			get
			{
				if (phoneNumberField == null)
					return string.Empty;

				return this.phoneNumberField;
			}
			set { this.phoneNumberField = value; }
		}

		[ShippingAddressField(20)]
		public string FaxNumber
		{
			get
			{
				if (faxNumberField == null)
					return string.Empty;

				return this.faxNumberField;
			}
			set { this.faxNumberField = value; }
		}

		[ShippingAddressField(150)]
		public string EmailAddress
		{
			get
			{
				if (emailAddressField == null)
					return string.Empty;

				return this.emailAddressField;
			}
			set { this.emailAddressField = value; }
		}

		/// <summary>
		/// Has no attribute, so CanSave ignores it, and the gateway neither stores nor reads it.
		/// </summary>
		public string ReferenceNumber
		{
			get
			{
				if (referenceNumberField == null)
					return string.Empty;

				return this.referenceNumberField;
			}
			set { this.referenceNumberField = value; }
		}

		/// <summary>
		/// The two flags have no attribute and are not part of the key. The gateway saves them and
		/// reads them back as integers.
		/// </summary>
		public bool IsResidential
		{
			get { return this.isResidentialField; }
			set { this.isResidentialField = value; }
		}

		public bool IsPoBox
		{
			get { return this.isPoBoxField; }
			set { this.isPoBoxField = value; }
		}
    }
}
