/*
 * Builds a carrier rate request for one package, either from a site, service, addresses and
 * package data, or from a full shipment and one of its packages. Both constructors capture
 * credentials, account properties and the site's shipment information. Only the shipment
 * constructor also keeps the shipment and its options, so every option-driven branch is skipped on
 * the site-based path. ToRateRequest assembles authentication, both addresses, the single package
 * line and the shipment-level services, and calls GetInsuredValue and GetSpecialServices for the
 * package-level data. FillCodVal builds the collect-on-delivery detail used at both levels, and
 * the site's country picks the currency and units throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fxf.Rate.Contracts;
using WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using Address = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.Address;
using ShippingAddress = WeltaZo.Integration.DataObjects.Shipping.Address;

namespace WeltaZo.Carriers.Fxf.Rate.Transaction.Transform
{
	internal class FxrRequestAdapter
	{
		#region Private Member Variables

		#region DrateRen's Types

		/// <summary>
		/// Stays null when built by the site-based constructor, so FillCodVal skips the COD
		/// recipient and the certification site check does not apply.
		/// </summary>
		private readonly WeltaZo.Core.Shipment _shipment;
		/// <summary>
		/// Looked up by site name in both constructors; its site address country decides the
		/// currency, weight units and dimension units.
		/// </summary>
		private readonly ShipmentInformation _shipmentInfo;
		private readonly FwsCredentials _fwsCredentials;
		private readonly FxfAccountProperties _accountProperties;
		private readonly SiteServiceAdapter _siteService;
		private AddressInfo _shipFrom;
		private AddressInfo _shipTo;
		private DateTime _shipDate;
		private readonly PackageInfo _package;
		/// <summary>
		/// Null for the site-based constructor, which turns off the Saturday delivery option, COD,
		/// dry ice, priority alert and insurance everywhere in this class.
		/// </summary>
		private ShipmentOptions _options;

		#endregion

		#endregion

		#region Public Properties
		#endregion

		#region Public Constructor(s)

		#region Other

		/// <summary>
		/// Takes the addresses and package data directly; shipment and options stay null, so the
		/// request carries no option-based services.
		/// </summary>
		public FxrRequestAdapter(FwsCredentials fwsCredentials, FxfAccountProperties accountProperties,
			string siteName, SiteService siteService,
			AddressInfo shipFrom, AddressInfo shipTo, PackageInfo packageInfo, DateTime shipDate)
		{
			_shipmentInfo = ShipmentInformationProvider.Instance.GetShipmentInformation(siteName);
			_fwsCredentials = fwsCredentials;
			_accountProperties = accountProperties;
			_siteService = new SiteServiceAdapter(siteName, siteService);
			_package = packageInfo;
			_shipFrom = shipFrom;
			_shipTo = shipTo;
			_shipDate = shipDate;
		}

		/// <summary>
		/// Derives everything from the shipment and one package, and is the only constructor that
		/// sets the shipment and the options.
		/// </summary>
		public FxrRequestAdapter(FwsCredentials fwsCredentials, FxfAccountProperties accountProperties,
			Core.Shipment shipment, Package package, string masterTrackingNumber)
		{
			_shipment = shipment;
			_shipmentInfo = ShipmentInformationProvider.Instance.GetShipmentInformation(shipment.SiteName);
			_fwsCredentials = fwsCredentials;
			_accountProperties = accountProperties;
			// Cast with as, so a requested service that is not a SiteService passes null to the
			// adapter.
			var requestedService = shipment.ShipmentInfo.RequestedService.Item as SiteService;

			_siteService = new SiteServiceAdapter(shipment.SiteName, requestedService);
			_package = package.ToPackageInfo();

			var options = new ShipmentOptions(shipment.ShipmentInfo, package);
			_options = options;

			_shipFrom = shipment.ShipmentInfo.ShipFromAddress.ToAddressInfo();
			_shipTo = shipment.ShipmentInfo.ShipToAddress.ToAddressInfo();
			// Only the date part is kept, so the ship timestamp sent later carries midnight of the
			// package's ship day.
			_shipDate = package.ShipDateTime.Date;
		}

		#endregion

		#endregion

		#region Class Methods

		/// <summary>
		/// Assembles the full rate request from the fields; it reads them but assigns none.
		/// </summary>
		public RateRequest ToRateRequest()
		{
			// Service type and packaging type come from a translation keyed on the site name, not
			// on package or address data.
			var options = XlatCollectionType.Xlat(_siteService.SiteName);

			var retVal = new RateRequest
			{
				WebAuthenticationDetail = new WebAuthenticationDetail
				{
					ParentCredential = new WebAuthenticationCredential
					{
						Key = _fwsCredentials.FwsParentKey,
						Password = _fwsCredentials.FwsParentPwd
					},

					UserCredential = new WebAuthenticationCredential
					{
						Key = _accountProperties.FwsUserKey,
						Password = _accountProperties.FwsUserPwd
					}
				},
				ClientDetail = new ClientDetail
				{
					AccountNumber = _accountProperties.FwsAccountNumber,
					MeterNumber = _accountProperties.MeterNumber
				},
				Version = new VersionId(),

				RequestedShipment = new RequestedShipment
				{
					ServiceType = options.ServiceType.ToString(),
					DropoffType = DropoffType.REGULAR_PICKUP,
					DropoffTypeSpecified = true,

					PackagingType = options.PackageType.ToString(),
					PreferredCurrency = GetRequestCurrency(),

					RateRequestTypes = new[] { RateRequestType.PREFERRED, RateRequestType.LIST },
					PackageCount = "1",
					Shipper = new Party
					{
						Address = new Address
						{
							City = _shipFrom.City,
							StateOrProvinceCode = _shipFrom.State,
							PostalCode = _shipFrom.Zip,
							CountryCode = _shipFrom.Country.ToCountry(_shipFrom.CountryIsoType).IsoAlpha2
						},
					},
					Recipient = new Party
					{
						Address = new Address
						{
							City = _shipTo.City,
							StateOrProvinceCode = _shipTo.State,
							PostalCode = _shipTo.Zip,
							CountryCode = _shipTo.Country.ToCountry(_shipTo.CountryIsoType).IsoAlpha2,
							Residential = _shipTo.IsResidential.GetValueOrDefault(),
							ResidentialSpecified = _shipTo.IsResidential.HasValue
						}
					},
					RequestedPackageLineItems = new[] { new RequestedPackageLineItem
												{
													// The request always describes exactly one package,
													// matching PackageCount above.
													GroupPackageCount = "1",

													Weight = new Weight
													{
														Value = _package.ActualWeight,
														ValueSpecified = true,
														Units = GetWeightUnits(),
														UnitsSpecified = true
													},
													Dimensions = new Dimensions
													{
														Length = _package.DimLength.ToString(),
														Width = _package.DimWidth.ToString(),
														Height = _package.DimHeight.ToString(),
														Units = GetDimensionalUnits(),
														UnitsSpecified = true
													},
													InsuredValue = GetInsuredValue(),
													SpecialServicesRequested = GetSpecialServices()
												} }
				},
				ReturnTransitAndCommit = true,
				ReturnTransitAndCommitSpecified = true
			};

			// Only in certification mode, and only for shipment-based requests whose site name
			// equals MISSISSAUGA DC ignoring case, the shipper country is forced to CA after the
			// address was built, replacing the converted code.
			if (IsCertification() && _shipment != null && string.Compare(_shipment.SiteName, "MISSISSAUGA DC", true) == 0)
			{
				retVal.RequestedShipment.Shipper.Address.CountryCode = "CA";
			}

            // Created even when no service is added, so the request always carries a
            // shipment-level list, possibly empty.
            retVal.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();
            List<ShipmentSpecialServiceType> shipmentSpecialServiceTypeList = new List<ShipmentSpecialServiceType>();
            // Saturday delivery can come from the recipient's address flag or from the Saturday
            // Delivery option; a null flag adds nothing.
            if (_shipTo.IsSaturdayDelivery.HasValue)
            {
                if (_shipTo.IsSaturdayDelivery.Value)
                    shipmentSpecialServiceTypeList.Add(ShipmentSpecialServiceType.SATURDAY_DELIVERY);
            }
            if (this._options != null && this._options.Count > 0)
            {
                if (this._options.Exists("Saturday Delivery"))
                    shipmentSpecialServiceTypeList.Add(ShipmentSpecialServiceType.SATURDAY_DELIVERY);
                // The indexer yields null for an absent option, so plain COD is chosen over
                // electronic COD when both exist.
                ShipmentOption shipmentOption = this._options["Collect On Delivery"] ?? this._options["Electronic Collect On Delivery"];
                if (shipmentOption != null)
                {
                    CodDetail codVal = this.FillCodVal(shipmentOption);
                    // Shipment-level COD applies when the detail has add-freight charges at
                    // SUM_OF_PACKAGES, or has none and the option is flagged as a shipment
                    // service; GetSpecialServices tests the matching package-level cases on the
                    // same FillCodVal result.
                    if (codVal.AddTransportationChargesDetail != null && codVal.AddTransportationChargesDetail.ChargeBasisLevel == ChargeBasisLevelType.SUM_OF_PACKAGES)
                    {
                        shipmentSpecialServiceTypeList.Add(ShipmentSpecialServiceType.COD);
                        retVal.RequestedShipment.SpecialServicesRequested.CodDetail = this.FillCodVal(shipmentOption);
                    }
                    else if (codVal.AddTransportationChargesDetail == null && shipmentOption.SpecialOption.SpecialServiceType == SpecialServiceType.Shipment)
                    {
                        shipmentSpecialServiceTypeList.Add(ShipmentSpecialServiceType.COD);
                        retVal.RequestedShipment.SpecialServicesRequested.CodDetail = this.FillCodVal(shipmentOption);
                    }
                }
            }
            // Enum values are sent by name, for example SATURDAY_DELIVERY.
            retVal.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = shipmentSpecialServiceTypeList.Select(x => x.ToString()).ToArray();
            retVal.RequestedShipment.ShipTimestamp = _shipDate;
            retVal.RequestedShipment.ShipTimestampSpecified = true;

			return retVal;
		}

		/// <summary>
		/// Builds the package-level services COD, dry ice and priority alert, each only when its
		/// option is present; with no options the list is empty but still set.
		/// </summary>
		protected PackageSpecialServicesRequested GetSpecialServices()
		{
			var retVal = new PackageSpecialServicesRequested();
			var specialServices = new List<PackageSpecialServiceType>();
			if (this._options != null && this._options.Count > 0)
			{
                ShipmentOption shipmentOption = this._options["Collect On Delivery"] ?? this._options["Electronic Collect On Delivery"];
                if (shipmentOption != null)
                {
                    var codDetail = FillCodVal(shipmentOption);
                    // Package-level COD applies when the detail has add-freight charges at
                    // INDIVIDUAL_PACKAGES, or has none and the option is flagged as a package
                    // service.
                    if (codDetail.AddTransportationChargesDetail != null &&
                        codDetail.AddTransportationChargesDetail.ChargeBasisLevel ==
                        ChargeBasisLevelType.INDIVIDUAL_PACKAGES)
                    {
                        specialServices.Add(PackageSpecialServiceType.COD);
                        retVal.CodDetail = codDetail;
                    }
                    else if (codDetail.AddTransportationChargesDetail == null &&
                        shipmentOption.SpecialOption.SpecialServiceType == SpecialServiceType.Package)
                    {
                        specialServices.Add(PackageSpecialServiceType.COD);
                        retVal.CodDetail = codDetail;
                    }
                }

                ShipmentOption shipmentOption1 = this._options["Dry Ice"];
				if (shipmentOption1 != null)
				{
					specialServices.Add(PackageSpecialServiceType.DRY_ICE);
					decimal result;
					// A SpecialValue that fails to parse leaves 0, so dry ice is still requested
					// with zero weight; parsing follows the current culture, and "2.5" gives 2.5.
					decimal.TryParse(shipmentOption1.SpecialValue, out result);
					// Dry ice weight is always labeled kilograms, whatever GetWeightUnits returns
					// for the site.
					retVal.DryIceWeight = new Weight { Units = WeightUnits.KG, UnitsSpecified = true, Value = result, ValueSpecified = true };
				}

                ShipmentOption shipmentOption2 = this._options["Priority Alert"];
				if (shipmentOption2 != null)
				{
					specialServices.Add(PackageSpecialServiceType.PRIORITY_ALERT);
					// The option's FlagText becomes the single content entry.
					retVal.PriorityAlertDetail = new PriorityAlertDetail() { Content = new string[] { shipmentOption2.FlagText } };
				}
			}
			retVal.SpecialServiceTypes = specialServices.Select(x => x.ToString()).ToArray();
			return retVal;
		}

		/// <summary>
		/// Starts from the package's declared value and lets a parsable Insurance option replace
		/// it.
		/// </summary>
		protected Money GetInsuredValue()
		{
			// A null declared value gives Amount 0 with AmountSpecified false, marking the amount
			// as absent.
			var retVal =
				 new Money
				 {
					 Amount = _package.DeclaredValue.GetValueOrDefault(),
					 AmountSpecified = _package.DeclaredValue.HasValue,
					 Currency = GetRequestCurrency()
				 };

			if (this._options != null && this._options.Count > 0)
			{
				var insurance = _options["Insurance"];
				if (insurance != null)
				{
					decimal amount;
					// Example: a declared value of 100 with Insurance "250" sends 250; Insurance
					// "abc" fails to parse and keeps 100.
					if (decimal.TryParse(insurance.SpecialValue, out amount))
					{
						retVal.Amount = amount;
						retVal.AmountSpecified = true;
					}
				}
			}
			return retVal;
		}

		#region Specials procedures

		/// <summary>
		/// Builds a COD detail from one COD option: collection type, amount, the recipient when a
		/// shipment is known, and add-freight charges when that option exists. Callers reach it
		/// only after checking that options exist, and it reads _options directly.
		/// </summary>
		protected CodDetail FillCodVal(ShipmentOption cod)
		{
			// The level follows the option's service type: Package gives INDIVIDUAL_PACKAGES and
			// anything else SUM_OF_PACKAGES; callers use this level to choose between shipment and
			// package placement.
			var chargeBasisLevel =
				cod.SpecialOption.SpecialServiceType == SpecialServiceType.Package
					? ChargeBasisLevelType.INDIVIDUAL_PACKAGES
					: ChargeBasisLevelType.SUM_OF_PACKAGES;

			CodCollectionType collectionType = CodCollectionType.ANY;
			// Any argument other than C or M, null included, leaves ANY.
			switch (cod.OptionArguments)
			{
				case "C":
					collectionType = CodCollectionType.CASH;
					break;

				case "M":
                    collectionType = CodCollectionType.GUARANTEED_FUNDS;
					break;

				case "N":
					collectionType = CodCollectionType.ANY;
					break;
			}


			decimal value;
			// An unparsable amount becomes 0.
			decimal.TryParse(cod.SpecialValue, out value);
			var retVal = new CodDetail
			{
				CollectionType = collectionType,
				CollectionTypeSpecified = true,
				CodCollectionAmount = new Money
				{
					Amount = value,
					Currency = GetRequestCurrency()
				}
			};
			//If COD option,then "Recipient" info in shipment.ShipmentInfo.ReferenceAddresses are express for CodRecipient.
			if (this._shipment != null)
			{
				// Only the first reference address of type Recipient is used; without one,
				// CodRecipient stays unset.
				ShippingAddress codAddress = this._shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.Recipient);
				if (codAddress != null)
				{
					retVal.CodRecipient = new Party
					{
						Address = new Address
						{
							StreetLines =
								BuildAddressLine(codAddress.AddressLine1, codAddress.AddressLine2, codAddress.AddressLine3),
							City = codAddress.City,
							StateOrProvinceCode = codAddress.State,
							PostalCode = codAddress.PostalCode,
							CountryCode = codAddress.CountryName.ToCountry(Integration.DataObjects.Rating.CountryIsoType.Alpha2).IsoAlpha2
						},

						Contact = new Contact
						{
							CompanyName = codAddress.CompanyName,
							PersonName = SelectName(codAddress.ContactName, codAddress.CustomerName),
							PhoneNumber = codAddress.PhoneNumber,
							FaxNumber = codAddress.FaxNumber,
							EMailAddress = codAddress.EmailAddress
						}
					};
				}
			}
			// The COD detail gets add-freight charges only when this option exists, and that
			// presence changes which COD level both callers pick.
			if (_options.Exists("C.O.D. Add Freight Charges"))
			{
				var codAdd = this._options["C.O.D. Add Freight Charges"];

                var transportationChargesDetail = new CodAddTransportationChargesDetail()
                {
                    ChargeBasisLevel = chargeBasisLevel,
                    ChargeBasisLevelSpecified = true
                };

				// Codes 01 to 06 pair a charge basis with a rate type: 01 and 02 use net charge,
				// 03 and 04 the COD surcharge, 05 and 06 net freight, with the odd code on the
				// account rate and the even code on the list rate. Any other code leaves only the
				// charge basis level set.
				if (codAdd.OptionArguments == "01")
				{
					transportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
					transportationChargesDetail.ChargeBasisSpecified = true;
					transportationChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
					transportationChargesDetail.RateTypeBasisSpecified = true;
				}

				if (codAdd.OptionArguments == "02")
				{
					transportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
					transportationChargesDetail.ChargeBasisSpecified = true;
					transportationChargesDetail.RateTypeBasis = RateTypeBasisType.LIST;
					transportationChargesDetail.RateTypeBasisSpecified = true;
				}

				if (codAdd.OptionArguments == "03")
				{
					transportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
					transportationChargesDetail.ChargeBasisSpecified = true;
					transportationChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
					transportationChargesDetail.RateTypeBasisSpecified = true;
				}

				if (codAdd.OptionArguments == "04")
				{
					transportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
					transportationChargesDetail.ChargeBasisSpecified = true;
					transportationChargesDetail.RateTypeBasis = RateTypeBasisType.LIST;
					transportationChargesDetail.RateTypeBasisSpecified = true;
				}

                if (codAdd.OptionArguments == "05")
                {
                    transportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                    transportationChargesDetail.ChargeBasisSpecified = true;
                    transportationChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                    transportationChargesDetail.RateTypeBasisSpecified = true;
                }

                if (codAdd.OptionArguments == "06")
                {
                    transportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                    transportationChargesDetail.ChargeBasisSpecified = true;
                    transportationChargesDetail.RateTypeBasis = RateTypeBasisType.LIST;
                    transportationChargesDetail.RateTypeBasisSpecified = true;
                }

                retVal.AddTransportationChargesDetail = transportationChargesDetail;
            }
			return retVal;
		}

		#endregion

		#region CertificationChecks

		/// <summary>
		/// Reads the configuration on each call and returns true only if the first certification
		/// entry abbreviated FDX, compared ignoring case, exists and is enabled.
		/// </summary>
		public static bool IsCertification()
		{
			var certInfo = WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
			if (certInfo != null && certInfo.Enabled)
			{
				return true;
			}

			return false;
		}
		#endregion

		#region Unit Handlers

		/// <summary>
		/// A site in CA gets CAD and every other country USD; the method is virtual, so a derived
		/// class can change the rule.
		/// </summary>
		protected virtual string GetRequestCurrency()
		{
			if (_shipmentInfo.SiteAddress.CountryName.ToCountry(CountryIsoType.Alpha2).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
			{
				return "CAD";
			}

			return "USD";
		}

		/// <summary>
		/// CA sites use kilograms and all others pounds; the package weight is passed without
		/// conversion, so only the unit label changes.
		/// </summary>
		protected virtual WeightUnits GetWeightUnits()
		{
			if (_shipmentInfo.SiteAddress.CountryName.ToCountry(CountryIsoType.Alpha2).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
			{
				return WeightUnits.KG;
			}

			return WeightUnits.LB;
		}

		/// <summary>
		/// CA sites use centimeters and all others inches; dimensions are not converted here
		/// either.
		/// </summary>
		protected virtual LinearUnits GetDimensionalUnits()
		{
			if (_shipmentInfo.SiteAddress.CountryName.ToCountry(CountryIsoType.Alpha2).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
			{
				return LinearUnits.CM;
			}

			return LinearUnits.IN;
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Keeps the non-null, non-empty lines in order and returns at most the first two. For
		/// example, "A", "", "C" gives A and C, and a null array gives an empty array.
		/// </summary>
		protected virtual string[] BuildAddressLine(params string[] addressLines)
		{
			var strList = new List<string>();
			if (addressLines != null)
			{
				foreach (var addrLine in addressLines)
				{
					if (!string.IsNullOrEmpty(addrLine))
					{
						strList.Add(addrLine);
					}
				}

			}
			return strList.Take(2).ToArray();
		}

		/// <summary>
		/// Returns the first non-empty value, or an empty string when all are empty or the array is
		/// null; FillCodVal passes the contact name before the customer name.
		/// </summary>
		protected virtual string SelectName(params string[] values)
		{
			if (values == null) return string.Empty;
			return values.FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? string.Empty;
		}

		#endregion

		#endregion
	}
}
