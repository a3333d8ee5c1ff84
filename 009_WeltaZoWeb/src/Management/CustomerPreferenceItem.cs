using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Web.Management
{
	/// <summary>
	/// Site name and code are fixed at construction and identify the preference. Each Specified
	/// flag decides whether its group of fields is applied.
	/// </summary>
	public class CustomerPreferenceItem
	{
		private readonly string siteName;
		private readonly string preferenceCode;

		public CustomerPreferenceItem(string siteName, string preferenceCode)
		{
			this.preferenceCode = preferenceCode;
			this.siteName = siteName;
		}

		public string PreferenceCode
		{
			get { return preferenceCode; }
		}

		public string SiteName
		{
			get { return siteName; }
		}

		public string Description { get; set; }

		public bool ShippingMethodSpecified { get; set; }
		public string CarrierAbbreviationOrRateShopGroup { get; set; }
		public string SiteServiceCode { get; set; }

		public bool BillingOptionsSpecified { get; set; }
		/// <summary>
		/// Read-only text form of BillingType.
		/// </summary>
		public string BillingTypeString { get { return BillingType.ToString(); } }
		public string AccountNumber { get; set; }
		public BillingTypeOptions BillingType { get; set; }

		public bool BillingAddressSpecified { get; set; }
		public string BillToCompany { get; set; }
		public string BillToAddress1 { get; set; }
		public string BillToAddress2 { get; set; }
		public string BillToCity { get; set; }
		public string BillToState { get; set; }
		public string BillToZip { get; set; }
		public string BillToCountryName { get; set; }
		public string BillToPhoneNumber { get; set; }

		public bool FromAddressSpecified { get; set; }
		public string ShipFromCompany { get; set; }
		public string ShipFromContact { get; set; }
		public string ShipFromAddress1 { get; set; }
		public string ShipFromAddress2 { get; set; }
		public string ShipFromCity { get; set; }
		public string ShipFromState { get; set; }
		public string ShipFromZip { get; set; }
		public string ShipFromCountryName { get; set; }
		public string ShipFromPhoneNumber { get; set; }
		
		public bool NotificationEmailsSpecified { get; set; }
		public string NotificationEmails { get; set; }
	}
}
