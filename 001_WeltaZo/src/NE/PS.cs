using Fz;

using WeltaZo.Integration.DataObjects.Rating;
using RatingLookups;
using WeltaZo.Business.Rating;

namespace NE {
	/// <summary> Site service details used when building a rate request. </summary>
  	internal sealed class PS {
    	private readonly CarrierServiceInfo siteService;
    	private AddressInfo shipFrom;
    	private AccountIdentifier accountIdentifier;

		private string siteName;
		private string siteServiceCode;
		private string carrierAbbreviation;
		private string siteAccountName;
		private string siteAccountNumber;
		
		public PS(string siteName, string siteServiceCode) : this(siteName, siteServiceCode, string.Empty, string.Empty,string.Empty) {
		}

		/// <summary> Initializes a new instance of the PS class. 
		///  </summary>
		/// <param name="siteName"> Name of the site. </param>
		/// <param name="siteServiceCode"> Name of the site service. </param>
		/// <param name="carrierAbbreviation"> The carrier abbreviation. </param>
		/// <param name="siteAccountName"> Name of the site account. </param>
		/// <param name="siteAccountNumber"> The site account number. </param>
		public PS(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber) {
			this.siteName = siteName;
			this.siteServiceCode = siteServiceCode;

			// The site service is loaded as soon as the instance is built, so a lookup failure
			// surfaces from the constructor and not from the Qa property.
			siteService = CarrierServiceInfo.GetCarrierService(siteName, siteServiceCode);
			this.carrierAbbreviation = carrierAbbreviation;
			this.siteAccountName = siteAccountName;
			this.siteAccountNumber = siteAccountNumber;

			accountIdentifier = null;
			shipFrom = RateSheetAccess.GetFromAddressInfo(siteName);
		}

		/// <summary>
		/// An account that cannot be found, or whose lookup throws, is replaced by the site's
		/// default account for this carrier and service. The exception is swallowed on purpose so
		/// that the fallback still runs.
		/// </summary>
		private void UpdateAccountIdentifier() {
			bool mustUpdateAccountIdentifier = false;
			try {
				if (RateSheetAccess.FindSiteCarrierAccount(carrierAbbreviation, siteAccountNumber, siteAccountName) == null) {
					mustUpdateAccountIdentifier = true;
				}
			} catch {
				mustUpdateAccountIdentifier = true;
			}
			if (mustUpdateAccountIdentifier) {
				var accountId = RateSheetAccess.FindAccountIdentifier(siteName, carrierAbbreviation, siteServiceCode);
				siteAccountName = accountId.SiteAccountName;
				siteAccountNumber = accountId.SiteAccountNumber;
			}
		}

		/// <summary> Gets the information describing the carrier account. </summary>
		public AccountIdentifier PW {
			get {
				// The account is resolved on first read and cached, so later changes to the
				// account fields never reach the returned identifier.
				if (accountIdentifier == null) {
          			this.UpdateAccountIdentifier();
					accountIdentifier = new AccountIdentifier();
					accountIdentifier.CarrierAbbreviation = carrierAbbreviation;
					accountIdentifier.SiteAccountName = siteAccountName;
					accountIdentifier.SiteAccountNumber = siteAccountNumber;
				}
				return accountIdentifier;
			}
    	}

    	/// <summary> Gets the ship from address. </summary>
    	public AddressInfo PY {
      		get { return shipFrom; }
    	}	

		public bool km {
			get {
				return Qa.IsGenericCarrier;
			}
		}

		/// <summary> Gets the site service. </summary>
		public CarrierServiceInfo Qa {
			get { return siteService; }
		}

    	public string Qc(CountryIsoType countryIsoType) {
      		// The origin country is always the United States here, whatever the site's ship-from
      		// address holds.
      		Country country = CountryLookup.ResolveCountry("United States");
      		switch (countryIsoType)	{
      			case CountryIsoType.CountryName: return country.CountryName;
      			case CountryIsoType.Iso2: return country.IsoAlpha2;
      			case CountryIsoType.Iso3: return country.IsoAlpha3;
      			case CountryIsoType.NumericIso: return country.IsoNumeric3;
      			default: return country.CountryName;
    		}
    	}
  	}
}
