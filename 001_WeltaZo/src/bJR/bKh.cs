using System;
using System.Linq;
using System.Net.Http;
using System.Text;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using bNA;
#endif
using WeltaZo.Carriers.Pos.Api.RequestModels;
using WeltaZo.Carriers.Pos.Api.ResponseModels;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using Fz;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using Nr;
#endif
using byk;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using LF;
#endif
using rN;

namespace bJR
{
  /// <summary>
  /// Rates one parcel against the postal pricing API, choosing the domestic or international
  /// endpoints from the destination country and adding an insurance charge when the declared value
  /// is over 100.
  /// </summary>
  internal class bKh : WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator
  {
    private readonly decimal _actualWeight;
    private readonly int _length, _width, _height;
    private readonly string _carrierAbbreviation, _siteName, _siteServiceCode, _siteAccountName, _siteAccountNumber, _shipToStreetAddress, _shipToCity, _shipToState, _shipToZip, _shipToCountry, _shipToCountryCode;
    private readonly decimal _declaredValue;
    private readonly bool _isResidential, _isSaturdayDelivery;
    private readonly DateTime _shipDate;
    private PosApiClient _serviceClient;
    private readonly bJQ.PosPackageClassifier _packageClassifier;
    private readonly PackageWeight _packageWeight;
    private readonly PosServiceProperties _serviceMapping;

    public bKh(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
    {
      // Ship weight is computed once here, and every request below sends this value rather than
      // the raw actual weight.
      _packageWeight = shipWeightCalculator.CalculateShipWeight(shipDate, actualWeight, length, width, height, 0, false);
      _actualWeight = actualWeight;
      _length = length;
      _width = width;
      _height = height;
      _carrierAbbreviation = carrierAbbreviation;
      _siteName = siteName;
      _siteServiceCode = siteServiceCode;
      _siteAccountName = siteAccountName;
      _siteAccountNumber = siteAccountNumber;
      _shipDate = shipDate;
      _shipToStreetAddress = shipToStreetAddress;
      _shipToCity = shipToCity;
      _shipToState = shipToState;
      _shipToZip = shipToZip;
      _shipToCountry = shipToCountry;
      _declaredValue = declaredValue;
      _isResidential = isResidential;
      _isSaturdayDelivery = isSaturdayDelivery;
      _packageClassifier = new bJQ.PosPackageClassifier();

      // When the country lookup fails, the country code stays null and the country name keeps the
      // caller's raw value.
      var country = rN.CountryLookup.FindCountry(shipToCountry);
      if (country != null)
      {
        _shipToCountryCode = country.IsoAlpha2;
        _shipToCountry = country.CountryName;
      }

      _serviceMapping = new PosServiceProperties(siteName, siteServiceCode);
    }

    public PackageWeight GetShipWeight()
    {
      return _packageWeight;
    }

    public PackageRate GetRate()
    {
      var site = at.dD.dK.eA(_siteName);
      var account = site.GetAccountByIdentifier(_carrierAbbreviation, _siteAccountName, _siteAccountNumber);
      var posAccountProperties = account.AccountProperties.Item as PosAccountProperties;
      if (posAccountProperties == null)
      {
        throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PosAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
      }

      // The client is created per rating call because the transaction mode comes from the account,
      // which is only resolved here.
      _serviceClient = new PosApiClient(posAccountProperties.TransactionMode);
      BaseRateResponse rateResponse;
      if (RatingLookups.CountryLookup.IsUsJurisdiction(_shipToCountry))
      {
        var request = CreateDomesticBaseRateRequest(posAccountProperties, site.SiteAddress.PostalCode, _serviceMapping.ServiceCode);
        rateResponse = _serviceClient.Send<BaseRateResponse>(request, PosApiClient.ServiceAction.DomesticBaseRate, false, posAccountProperties);
      }
      else
      {
        var request = CreateInternationalBaseRateRequest(posAccountProperties, site.SiteAddress.PostalCode, _serviceMapping.ServiceCode, _shipToCountryCode);
        rateResponse = _serviceClient.Send<BaseRateResponse>(request, PosApiClient.ServiceAction.InternationalRate, false, posAccountProperties);
      }

      // Every later step reads Rates[0], so an empty or missing rate list must stop here.
      if (rateResponse == null || rateResponse.Rates == null || rateResponse.Rates.Count == 0)
      {
        throw new WeltaZo.Carriers.Pos.PosApiException("No rates available");
      }

      decimal extraServiceCharge = 0m;
      // Any failure while pricing the extra service, including a missing PAYER account or an empty
      // result, is swallowed and the rate is returned without the surcharge.
      try
      {
        // Surcharge applies only above 100: a declared value of exactly 100 adds nothing.
        if (_declaredValue > 100)
        {
          ExtraServiceRateResponse extraServiceRate;
          if (RatingLookups.CountryLookup.IsUsJurisdiction(_shipToCountry))
          {
            // Domestic always requests code 930, whatever the value above 100.
            extraServiceRate = GetDomesticExtraServiceRate(posAccountProperties, 930, rateResponse.Rates[0].MailClass);
          }
          else
          {
            // International splits at 500 inclusive: 500 uses 930 and 500.01 uses 931.
            var serviceCode = _declaredValue <= 500 ? 930 : 931;
            extraServiceRate = GetInternationalExtraServiceRate(posAccountProperties, serviceCode, rateResponse.Rates[0].MailClass);
          }

          if (extraServiceRate != null)
          {
            extraServiceCharge = extraServiceRate.Price;
          }
        }
      }
      catch
      {
      }
      // Negotiated and published rates are the same sum, for example a 12.40 base plus a 3.10
      // surcharge gives 15.50 for both.
      return new PackageRate
      {
        AccountIdentifier = new AccountIdentifier { CarrierAbbreviation = _serviceMapping.ServiceProvider, SiteAccountName = account.AccountName, SiteAccountNumber = account.AccountNumber, SiteName = _siteName },
        IsFreightRate = false,
        PackageWeight = new PackageWeight
        {
          ShipWeight = rateResponse.Rates[0].Weight,
          DimWeight = rateResponse.Rates[0].DimWeight,
          DimLength = _length,
          DimWidth = _width,
          DimHeight = _height
        },
        NegRate = rateResponse.TotalBasePrice + extraServiceCharge,
        PubRate = rateResponse.TotalBasePrice + extraServiceCharge,
        Zone = new Zone { ZoneNumber = App.Shipping.Support.ShipmentHelpers.fr(rateResponse.Rates[0].Zone) },
        SiteName = _siteName,
        ShipDate = _shipDate,
        SiteServiceCode = _siteServiceCode,
        SiteServiceDescription = _serviceMapping.Description,
        CarrierAbbreviation = _serviceMapping.ServiceProvider,
        CarrierServiceCode = _serviceMapping.Abbreviation,
        CarrierServiceDescription = _serviceMapping.Name,
      };
    }

    /// <summary>
    /// Prices one extra service domestically using the PAYER payment account; First throws if the
    /// account has none.
    /// </summary>
    private ExtraServiceRateResponse GetDomesticExtraServiceRate(PosAccountProperties accountProperties, int specialServiceCode, string mailClass)
    {
      var payload = new DomesticExtraServiceRequest
      {
        AccountNumber = accountProperties.ApiPaymentAccounts.Where(x => x.Role == "PAYER").First().AccountNumber,
        AccountType = accountProperties.ApiPaymentAccounts.Where(x => x.Role == "PAYER").First().AccountType,
        ExtraService = specialServiceCode,
        ItemValue = _declaredValue,
        MailClass = mailClass,
        MailingDate = _shipDate.ToString("yyyy-MM-dd"),
        PriceType = "COMMERCIAL",
        Weight = _packageWeight.ShipWeight
      };

      var request = new HttpRequestMessage(HttpMethod.Post, "prices/v3/extra-service-rates/search")
      {
        Content = new StringContent(
            WeltaZo.Common.Serialization.JsonSerialization.Serialize<DomesticExtraServiceRequest>(payload),
            Encoding.UTF8,
            "application/json")
      };

      return _serviceClient.Send<ExtraServiceRateResponse>(request, PosApiClient.ServiceAction.ExtraServiceRate, false, accountProperties);
    }

    /// <summary>
    /// The international lookup sends the item value as a string, adds a rate indicator and the
    /// destination code, and returns only the first extra service; First throws when the list is
    /// empty.
    /// </summary>
    private ExtraServiceRateResponse GetInternationalExtraServiceRate(PosAccountProperties accountProperties, int specialServiceCode, string mailClass)
    {
      var payload = new IntExtraServiceRequest
      {
        AccountNumber = accountProperties.ApiPaymentAccounts.Where(x => x.Role == "PAYER").First().AccountNumber,
        AccountType = accountProperties.ApiPaymentAccounts.Where(x => x.Role == "PAYER").First().AccountType,
        ExtraService = specialServiceCode,
        ItemValue = _declaredValue.ToString(),
        MailClass = mailClass,
        MailingDate = _shipDate.ToString("yyyy-MM-dd"),
        PriceType = "COMMERCIAL",
        Weight = _packageWeight.ShipWeight,
        RateIndicator = _packageClassifier.GetRateIndicator(mailClass, _serviceMapping.Abbreviation, _length, _width, _height),
        DestinationCountryCode = _shipToCountryCode
      };

      var request = new HttpRequestMessage(HttpMethod.Post, "international-prices/v3/extra-service-rates/search")
      {
        Content = new StringContent(
            WeltaZo.Common.Serialization.JsonSerialization.Serialize<IntExtraServiceRequest>(payload),
            Encoding.UTF8,
            "application/json")
      };

      return _serviceClient.Send<IntExtraServiceRateResponse>(request, PosApiClient.ServiceAction.ExtraServiceRate, false, accountProperties).ExtraServices.First();
    }

    /// <summary>
    /// The base rate is priced under the RATE_HOLDER account, unlike the extra-service and
    /// international calls, which use PAYER.
    /// </summary>
    private HttpRequestMessage CreateDomesticBaseRateRequest(PosAccountProperties posAccountProperties, string originZipCode, string serviceTypeCode, string priceType = "COMMERCIAL")
    {
      var mailClass = bJQ.PosPackageClassifier.GetMailClass(serviceTypeCode, false);
      var payload = new DomesticBaseRateRequest
      {
        AccountNumber = posAccountProperties.ApiPaymentAccounts.Where(x => x.Role == "RATE_HOLDER").First().AccountNumber,
        AccountType = posAccountProperties.ApiPaymentAccounts.Where(x => x.Role == "RATE_HOLDER").First().AccountType,
        OriginZIPCode = originZipCode,
        DestinationZIPCode = _shipToZip,
        PriceType = priceType,
        Height = _height,
        Length = _length,
        Width = _width,
        Weight = _packageWeight.ShipWeight,
        MailingDate = _shipDate.ToString("yyyy-MM-dd"),
        MailClass = mailClass,
        DestinationEntryFacilityType = "NONE",
        ProcessingCategory = _packageClassifier.GetProcessingCategory(_serviceMapping.Abbreviation, serviceTypeCode, _actualWeight, _length, _width, _height),
        RateIndicator = _packageClassifier.GetRateIndicator(mailClass, _serviceMapping.Abbreviation, _length, _width, _height)
      };

      return new HttpRequestMessage(HttpMethod.Post, "prices/v3/base-rates/search")
      {
        Content = new StringContent(
            WeltaZo.Common.Serialization.JsonSerialization.Serialize<DomesticBaseRateRequest>(payload),
            Encoding.UTF8,
            "application/json")
      };
    }

    /// <summary>
    /// Origin is the site's postal code, and the destination ZIP goes out as the foreign postal
    /// code.
    /// </summary>
    private HttpRequestMessage CreateInternationalBaseRateRequest(PosAccountProperties posAccountProperties, string originZipCode, string serviceTypeCode, string shipToCountryCode, string priceType = "COMMERCIAL")
    {
      // The true flag selects the international mail class mapping for the same service code.
      var mailClass = bJQ.PosPackageClassifier.GetMailClass(serviceTypeCode, true);
      var payload = new IntBaseRateRequest
      {
        AccountNumber = posAccountProperties.ApiPaymentAccounts.Where(x => x.Role == "PAYER").First().AccountNumber,
        AccountType = posAccountProperties.ApiPaymentAccounts.Where(x => x.Role == "PAYER").First().AccountType,
        OriginZIPCode = originZipCode,
        ForeignPostalCode = _shipToZip,
        DestinationCountryCode = shipToCountryCode,
        PriceType = priceType,
        Height = _height,
        Length = _length,
        Width = _width,
        Weight = _packageWeight.ShipWeight,
        MailingDate = _shipDate.ToString("yyyy-MM-dd"),
        MailClass = mailClass,
        DestinationEntryFacilityType = "NONE",
        ProcessingCategory = _packageClassifier.GetProcessingCategory(_serviceMapping.Abbreviation, serviceTypeCode, _actualWeight, _length, _width, _height),
        RateIndicator = _packageClassifier.GetRateIndicator(mailClass, _serviceMapping.Abbreviation, _length, _width, _height)
      };

      return new HttpRequestMessage(HttpMethod.Post, "international-prices/v3/base-rates/search")
      {
        Content = new StringContent(
            WeltaZo.Common.Serialization.JsonSerialization.Serialize<IntBaseRateRequest>(payload),
            Encoding.UTF8,
            "application/json")
      };
    }
  }
}
