/*
 * Builds DHL XML requests, sends them through one HTTP client and turns the replies into typed
 * results or CarrierModuleException. There are two kinds of request: a quote request
 * (DCTRequestGetQuote), which both ValidateShipment overloads use to check that a route and its
 * pieces are accepted, and a ShipmentRequest, which ApplyShipment uses to book the shipment. The
 * constructor resolves credentials from the account properties and creates the client that every
 * call shares. ApplyShipment gets its shipper, consignee, billing, duty, customs and export data
 * from private helpers, most of which look up entries in the special-service lookup by display
 * name. Every public call checks the reply the same way: a matching success type is returned,
 * known error envelopes are joined into one message, web failures go through HandleWebException,
 * and any other exception is wrapped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using WeltaZo.Carriers.Dhl.Proxy.Ship.Request;
using WeltaZo.Carriers.Dhl.Proxy.Ship.Response;
using WeltaZo.Carriers.Dhl.Proxy.Ship.Response.Error;
using WeltaZo.Carriers.Dhl.Proxy.ValidateRequest;
using WeltaZo.Carriers.Dhl.Proxy.ValidateResponse;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using ValidateRequest = WeltaZo.Carriers.Dhl.Proxy.ValidateRequest;
using Request = WeltaZo.Carriers.Dhl.Proxy.Ship.Request.Request;
using ServiceHeader = WeltaZo.Carriers.Dhl.Proxy.Ship.Request.ServiceHeader;
using SpecialService = WeltaZo.Carriers.Dhl.Proxy.Ship.Request.SpecialService;
using ErrorResponse = WeltaZo.Carriers.Dhl.Proxy.ErrorResponse;
using ErrorResponse1 = WeltaZo.Carriers.Dhl.Proxy.ErrorResponse1;

namespace dfx
{
    /// <summary>
    /// Holds the DHL client and account data for the whole lifetime of the instance; dispose it to
    /// release the client.
    /// </summary>
    internal sealed class DhlShipmentService : IDisposable
    {
        /// <summary>
        /// Set by Dispose(bool) so that a second call does not dispose the client again.
        /// </summary>
        private bool _isDisposed;
        /// <summary>
        /// Created once in the constructor and used by every Send call; this instance owns it, and
        /// Dispose releases it.
        /// </summary>
        private DhlHttpClient _client;
        /// <summary>
        /// Provider resolved from the account's user name, password and transaction mode; its
        /// UserName and Password become the SiteID and Password of every request header.
        /// </summary>
        private readonly WeltaZo.Carrier.Dhl.DhlProvider _credentials;
        /// <summary>
        /// Kept for the shipper account number, which is used as the quote payment account and as
        /// the billing and duty fallback in ApplyShipment.
        /// </summary>
        private readonly DhlAccountProperties _accountProperties;

        /// <summary>
        /// The provider must be resolved before the client is built, because the client is created
        /// from it; a null accountProperties throws here, before any request is made.
        /// </summary>
        public DhlShipmentService(DhlAccountProperties accountProperties)
        {
            _accountProperties = accountProperties;
            _credentials = WeltaZo.Carrier.Dhl.DhlProviderFactory.GetProvider(accountProperties.UserName, accountProperties.Password, accountProperties.TransactionMode);
            _client = new DhlHttpClient(_credentials);
        }

        #region -- Public Methods --

        /// <summary>
        /// Builds a quote request for the route and pieces, adds extra-charge codes taken from the
        /// special-service lookup, and sends it. Returns the GetQuote response, or null when the
        /// success envelope holds some other item type. Any DHL-reported problem becomes a
        /// CarrierModuleException.
        /// </summary>
        public DCTResponseGetQuoteResponse ValidateShipment(bool isDutiable, float declaredValue, bool declaredValueSpecified, Address fromAddress, Address toAddress, DateTime shipDate, Package[] packages, App.Shipping.Support.ShipmentReferenceLookup specialServices)
        {
            // Countries are resolved by name outside the try block, so an exception from the
            // lookup, or from a null country read at the address blocks below, reaches the caller
            // unwrapped.
            Country fromCountry = RatingLookups.CountryLookup.ResolveCountry(fromAddress.CountryName);
            Country toCountry = RatingLookups.CountryLookup.ResolveCountry(toAddress.CountryName);

            // Each call gets a fresh message reference: a GUID in "N" format, which is 32 hex
            // digits with no hyphens. MessageTime is local time, with its Specified flag set so
            // that the value is sent.
            var shipRequest = new ValidateRequest.Request
            {
                ServiceHeader = new ValidateRequest.ServiceHeader
                {
                    SiteID = _credentials.UserName,
                    Password = _credentials.Password,
                    MessageReference = Guid.NewGuid().ToString("N"),
                    MessageTime = DateTime.Now,
                    MessageTimeSpecified = true
                }
            };

            // The quote origin carries only city, postal code and ISO alpha-2 country code; street
            // lines are not part of this request.
            var dctFrom = new DCTFrom
            {
                City = fromAddress.City,
                Postalcode = fromAddress.PostalCode,
                CountryCode = fromCountry.IsoAlpha2
            };

            // The destination is built the same way as the origin, from the toAddress fields.
            var dctTo = new DCTTo
            {
                City = toAddress.City,
                Postalcode = toAddress.PostalCode,
                CountryCode = toCountry.IsoAlpha2
            };


            // One PieceType per package, in array order; PieceID is the 1-based position, so
            // packages[0] becomes "1" and packages[2] becomes "3".
            var pieces = new List<PieceType>();
            // Enumerable.Count runs on every pass; for an array it returns the length. A null
            // packages array throws here, before the try block.
            for (var index = 0; Enumerable.Count(packages) > index; index++)
            {
                var package = packages[index];

                // Dimensions are copied as they are, and every piece is typed BOX. Weight is
                // rounded to 3 decimals with midpoints away from zero, so 2.0005 becomes 2.001 and
                // 2.0004 becomes 2.000.
                var piece = new PieceType
                {
                    Depth = package.Length,
                    DepthSpecified = true,
                    Width = package.Width,
                    WidthSpecified = true,
                    Height = package.Height,
                    HeightSpecified = true,
                    Weight = Math.Round((decimal)package.ActualWeight, 3, MidpointRounding.AwayFromZero),
                    PackageTypeCode = PieceTypePackageTypeCode.BOX,
                    PieceID = (index + 1).ToString()
                };

                pieces.Add(piece);
            }

            // A single QtdShp entry carries all extra charges; its array starts as null and is
            // filled after the special services are translated.
            var qtdShpTypes = new[]
                                  {
                                      new QtdShpType
                                          {
                                              QtdShpExChrg = null
                                          }
                                  };

            // Each service name is mapped to a DHL code by GetServiceName; a name it does not know
            // comes back empty and is skipped, so the list holds only recognised services, in
            // lookup order.
            var specialServiceCodes = new List<QtdShpExChrgType>();
            foreach (var service in specialServices)
            {
                var serviceName = GetServiceName(service.ServiceName);
                if (!string.IsNullOrEmpty(serviceName))
                {
                    var specialService = new QtdShpExChrgType();
                    specialService.SpecialServiceType = serviceName;
                    specialServiceCodes.Add(specialService);
                }
            }

            // This name is matched exactly and case-sensitively, while the option value "S" is
            // compared ignoring case. The block runs only when the duty and tax billing option is
            // the shipper.
            var billDutyTaxesService = specialServices.FirstOrDefault(x => x.ServiceName == "Duty and Tax Billing Options");
            if (billDutyTaxesService != null && billDutyTaxesService.OptionValue.Equals("S", StringComparison.InvariantCultureIgnoreCase))
            {
                // When "Duties and Taxes Paid" is also present (any casing), a "DD" charge is
                // added and the first "D" charge is removed. Example: services {billing option
                // "s", "Duties and Taxes Paid"} produce the mapped code from the loop, then "DD",
                // with no "D".
                if (specialServices.FirstOrDefault(x => string.Compare("Duties and Taxes Paid", x.ServiceName, true) == 0) != null)
                {
                    var dplusPayService = new QtdShpExChrgType();
                    dplusPayService.SpecialServiceType = "DD";
                    specialServiceCodes.Add(dplusPayService);

                    // Only the first entry whose code equals "D", ignoring case, is removed; a
                    // second "D" entry would stay in the list.
                    var dtTaxService = specialServiceCodes.FirstOrDefault(x => x.SpecialServiceType.Equals("D", StringComparison.InvariantCultureIgnoreCase));
                    if (dtTaxService != null && specialServiceCodes.Contains(dtTaxService))
                    {
                        specialServiceCodes.Remove(dtTaxService);
                    }
                }
                else
                {
                    // With a shipper billing option but no "Duties and Taxes Paid" entry, a plain
                    // "D" charge is appended after the mapped services.
                    var dtTaxService = new QtdShpExChrgType();
                    dtTaxService.SpecialServiceType = "D";
                    specialServiceCodes.Add(dtTaxService);
                }
            }

            // The extra-charge array is attached only now, after the "D"/"DD" adjustments, so the
            // request carries the final list.
            qtdShpTypes[0].QtdShpExChrg = specialServiceCodes.ToArray();

            // Weights are in pounds and dimensions in inches, and the payment country is fixed to
            // US. ShipmentWeight is the sum of the already rounded piece weights, rounded again:
            // 1.2345 and 2.0004 become 1.235 + 2.000 = 3.235. IsDutiableSpecified follows
            // isDutiable, so a non-dutiable quote sets N but leaves that flag false.
            var bkgDetails = new BkgDetailsType
            {
                Pieces = pieces.ToArray(),
                PaymentAccountNumber = (string)_accountProperties.ShipperAccountNumber,
                ReadyTime = "PT24H",
                ReadyTimeSpecified = false,
                WeightUnit = BkgDetailsTypeWeightUnit.LB,
                PaymentCountryCode = "US",
                ShipmentWeight = Math.Round(pieces.Sum(x => x.Weight), 3, MidpointRounding.AwayFromZero),
                ShipmentWeightSpecified = true,
                Date = shipDate,
                QtdShp = qtdShpTypes,
                DimensionUnit = BkgDetailsTypeDimensionUnit.IN,
                IsDutiable = (isDutiable ? BkgDetailsTypeIsDutiable.Y : BkgDetailsTypeIsDutiable.N),
                IsDutiableSpecified = isDutiable,
            };

            // The quote request combines the header, origin, destination and booking details;
            // Dutiable is added below only when a declared value applies.
            var request = new DCTRequestGetQuote
            {
                Request = shipRequest,
                From = dctFrom,
                To = dctTo,
                BkgDetails = bkgDetails
            };

            // A declared value is sent only for dutiable shipments whose caller marked the value
            // as given; its currency is always USD here.
            if (isDutiable && declaredValueSpecified)
            {

                var objdutiable = new DCTDutiable
                {
                    DeclaredCurrency = "USD",
                    DeclaredValue = declaredValue,
                    DeclaredValueSpecified = declaredValueSpecified
                };

                request.Dutiable = objdutiable;
            }

            // The quote is wrapped in the DCTRequest envelope that the client sends.
            var requestData = new DCTRequest
            {
                Item = request
            };

            // Everything from sending to deserializing runs in this try, so serialization and
            // parsing failures are wrapped by the general catch below.
            try
            {
                // Send returns a wrapper that can be tested against each expected reply type
                // before it is deserialized.
                DhlResponse proxyResponse = _client.Send(requestData);

                // A null reply skips every branch and reaches the final "Service validation
                // failed" exception.
                if (proxyResponse != null)
                {
                    // A success envelope is cast to the GetQuote item; if the item is some other
                    // type, the cast gives null, the note check is skipped and null is returned.
                    if (proxyResponse.CanDeserialize<DCTResponse>())
                    {
                        var response = proxyResponse.Deserialize<DCTResponse>().Item as DCTResponseGetQuoteResponse;
                        if (response != null && response.Note != null)
                        {
                            // Only the first note condition is checked. A code other than "0", for
                            // example "123" with data "X", throws with the message "123:X (DHL)".
                            var noteCondition = response.Note.FirstOrDefault();
                            if (noteCondition != null && noteCondition.ConditionCode != "0") // 0 means it's not an error.
                            {
                                throw new CarrierModuleException(System.String.Format("{0}:{1} (DHL)", noteCondition.ConditionCode, noteCondition.ConditionData));
                            }
                        }
                        return response;
                    }
                    // An ErrorResponse keeps its conditions under Response.Status; all of them are
                    // joined, one "code: data" per line, into a single exception.
                    if (proxyResponse.CanDeserialize<ErrorResponse>())
                    {
                        var response = proxyResponse.Deserialize<ErrorResponse>();
                        var errorMsgStringBuilder = new StringBuilder();
                        foreach (var condition in response.Response.Status.Condition)
                        {
                            errorMsgStringBuilder.Append(condition.ConditionCode + ": " + condition.ConditionData + Environment.NewLine);
                        }
                        throw new CarrierModuleException(System.String.Format("{0} (DHL)", errorMsgStringBuilder.ToString()));
                    }
                    // ErrorResponse1 keeps its Status directly on the root, which is why the path
                    // differs from the branch above; the message is built the same way.
                    if (proxyResponse.CanDeserialize<ErrorResponse1>())
                    {
                        var errorResponseResponse = proxyResponse.Deserialize<ErrorResponse1>();
                        var errorMsgStringBuilder = new StringBuilder();
                        foreach (var condition in errorResponseResponse.Status.Condition)
                        {
                            errorMsgStringBuilder.Append(condition.ConditionCode + ": " + condition.ConditionData + Environment.NewLine);
                        }
                        throw new CarrierModuleException(System.String.Format("{0} (DHL)", errorMsgStringBuilder.ToString()));
                    }
                }
            }
            catch (WebException webex)
            {
                // HandleWebException always throws. Because it throws from inside a catch block,
                // the general catch below does not wrap that exception, and control never reaches
                // the final throw from here.
                HandleWebException(webex);
            }
            catch (Exception ex)
            {
                // This also catches the CarrierModuleExceptions thrown inside the try, so the
                // caller receives the generic message with the DHL-specific one as the inner
                // exception.
                throw new CarrierModuleException("Failed to validate shipment (DHL)", ex);
            }
            // Reached only when the reply is null or matches none of the three known types.
            throw new CarrierModuleException("Service validation failed. (DHL)");
        }
        
        /// <summary>
        /// Same quote flow as the other overload, but for AddressInfo addresses and with no
        /// special-service lookup: the request always carries one extra charge with the TypeE code
        /// and applies no "D"/"DD" logic.
        /// </summary>
        public DCTResponseGetQuoteResponse ValidateShipment(bool isDutiable, float declaredValue, bool declaredValueSpecified,
                    AddressInfo fromAddress, AddressInfo toAddress, DateTime shipDate, Package[] packages)
        {
            // Countries are resolved from the country value together with its ISO type, not from
            // the country name alone.
            Country fromCountry = RatingLookups.CountryLookup.ResolveCountry(fromAddress.Country, fromAddress.CountryIsoType);
            Country toCountry = RatingLookups.CountryLookup.ResolveCountry(toAddress.Country, toAddress.CountryIsoType);

            // A fresh header with a new GUID reference and the current local time, built as in the
            // other overload.
            var shipRequest = new ValidateRequest.Request
                                  {
                                          ServiceHeader = new ValidateRequest.ServiceHeader
                                                                      {
                                                                              SiteID = _credentials.UserName,
                                                                              Password = _credentials.Password,
                                                                              MessageReference = Guid.NewGuid().ToString("N"),
                                                                              MessageTime = DateTime.Now,
                                                                              MessageTimeSpecified = true
                                                                          }
                                      };

            // AddressInfo exposes the postal code as Zip; only city, Zip and country code are
            // sent.
            var dctFrom = new DCTFrom
                              {
                                      City = fromAddress.City, 
                                      Postalcode = fromAddress.Zip,
                                      CountryCode = fromCountry.IsoAlpha2
                              };

            // The destination is built from the AddressInfo fields in the same way as the origin.
            var dctTo = new DCTTo
                            {
                                    City = toAddress.City, 
                                    Postalcode = toAddress.Zip,
                                    CountryCode = toCountry.IsoAlpha2
                            };


            // Pieces are numbered 1-based by position, and their weights are rounded to 3
            // decimals, as in the other overload.
            var pieces = new List<PieceType>();
            // The loop bound is re-evaluated on each pass; a null array throws before the try
            // block.
            for (var index = 0; Enumerable.Count(packages) > index; index++)
            {
                var package = packages[index];

                // Dimensions are copied unchanged and every piece is a BOX.
                var piece = new PieceType
                                {
                                        Depth = package.Length, 
                                        DepthSpecified = true,
                                        Width = package.Width, 
                                        WidthSpecified = true, 
                                        Height = package.Height, 
                                        HeightSpecified = true,
                                        Weight = Math.Round((decimal)package.ActualWeight, 3, MidpointRounding.AwayFromZero), 
                                        PackageTypeCode = PieceTypePackageTypeCode.BOX,
                                        PieceID = (index + 1).ToString()
                                };

                // Pieces are kept in the same order as the packages.
                pieces.Add(piece);
            }

            // Booking details match the other overload (pounds, inches, US payment country,
            // re-rounded total weight), except that the extra charges are fixed inline rather than
            // taken from a lookup.
            var bkgDetails = new BkgDetailsType
                                 {
                                         Pieces = pieces.ToArray(), 
                                         PaymentAccountNumber = (string)_accountProperties.ShipperAccountNumber,
                                         ReadyTime = "PT24H", 
                                         ReadyTimeSpecified = false,
                                         WeightUnit = BkgDetailsTypeWeightUnit.LB, 
                                         PaymentCountryCode = "US",
                                         ShipmentWeight = Math.Round(pieces.Sum(x => x.Weight), 3, MidpointRounding.AwayFromZero), 
                                         ShipmentWeightSpecified = true,
                                         Date = shipDate,
                                         QtdShp = new[]
                                                      {
                                                              new QtdShpType
                                                                  {
                                                                          // Exactly one extra charge is always requested,
                                                                          // whatever services the shipment has.
                                                                          QtdShpExChrg = new QtdShpExChrgType[]
                                                                                             {
                                                                                                     new QtdShpExChrgType
                                                                                                         {
                                                                                                                 // The TypeE code is the same code that
                                                                                                                 // GetServiceName returns for "Duties and Taxes
                                                                                                                 // Paid".
                                                                                                                 SpecialServiceType = WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeE.SpecialServiceType
                                                                                                             }
                                                                                             }
                                                                      }
                                                      },
                                         DimensionUnit = BkgDetailsTypeDimensionUnit.IN,
                                         IsDutiable = (isDutiable ? BkgDetailsTypeIsDutiable.Y : BkgDetailsTypeIsDutiable.N), 
                                         IsDutiableSpecified = isDutiable,
                                 };

            // The request is assembled from header, origin, destination and booking details before
            // the optional Dutiable block is added.
            var request = new DCTRequestGetQuote
                              {
                                      Request = shipRequest, 
                                      From = dctFrom, 
                                      To = dctTo, 
                                      BkgDetails = bkgDetails
                              };
            // A declared value is attached only when the shipment is dutiable and the value was
            // marked as given.
            if (isDutiable && declaredValueSpecified)
            {
                
                    // The currency is fixed to USD no matter where the addresses are.
                    var objdutiable=new DCTDutiable
                                      {
                                          DeclaredCurrency = "USD",
                                          DeclaredValue = declaredValue,
                                          DeclaredValueSpecified = declaredValueSpecified
                                      };
                    // Assigned after construction because it is optional.
                    request.Dutiable = objdutiable;
            }

            // The quote is wrapped in the DCTRequest envelope.
            var requestData = new DCTRequest
                                  {
                                          Item = request
                                  };

            // Reply handling is the same as in the other overload, including the rewrapping of
            // inner CarrierModuleExceptions by the general catch.
            try
            {
                // A single send; there is no retry.
                DhlResponse proxyResponse = _client.Send(requestData);

                // A null reply falls through to the final exception.
                if (proxyResponse != null)
                {
                    // The first note condition decides success; a non-GetQuote item is returned as
                    // null.
                    if (proxyResponse.CanDeserialize<DCTResponse>())
                    {
                        var response = proxyResponse.Deserialize<DCTResponse>().Item as DCTResponseGetQuoteResponse;
                        if (response != null && response.Note != null)
                        {
                            // Only the first condition is checked, as in the other overload.
                            var noteCondition = response.Note.FirstOrDefault();
                            if (noteCondition != null && noteCondition.ConditionCode != "0") // 0 means it's not an error.
                            {
                                throw new CarrierModuleException(System.String.Format("{0}:{1} (DHL)", noteCondition.ConditionCode, noteCondition.ConditionData));
                            }
                        }
                        return response;
                    }
                    // All conditions are flattened into one multi-line message.
                    if (proxyResponse.CanDeserialize<ErrorResponse>())
                    {
                        var response = proxyResponse.Deserialize<ErrorResponse>();
                        var errorMsgStringBuilder = new StringBuilder();
                        foreach (var condition in response.Response.Status.Condition)
                        {
                            errorMsgStringBuilder.Append(condition.ConditionCode + ": " + condition.ConditionData + Environment.NewLine);
                        }
                        throw new CarrierModuleException(System.String.Format("{0} (DHL)", errorMsgStringBuilder.ToString()));
                    }
                    // This error type carries Status on its root.
                    if (proxyResponse.CanDeserialize<ErrorResponse1>())
                    {
                        var errorResponseResponse = proxyResponse.Deserialize<ErrorResponse1>();
                        var errorMsgStringBuilder = new StringBuilder();
                        foreach (var condition in errorResponseResponse.Status.Condition)
                        {
                            errorMsgStringBuilder.Append(condition.ConditionCode + ": " + condition.ConditionData + Environment.NewLine);
                        }
                        throw new CarrierModuleException(System.String.Format("{0} (DHL)", errorMsgStringBuilder.ToString()));
                    }
                }
            }
            catch (WebException webex)
            {
                // Always throws, and that exception is not rewrapped by the catch below.
                HandleWebException(webex);
            }
            catch (Exception ex)
            {
                // Wraps every other failure, including the CarrierModuleExceptions thrown above.
                throw new CarrierModuleException("Failed to validate shipment (DHL)", ex);
            }
            // Reached when nothing usable was returned.
            throw new CarrierModuleException("Service validation failed. (DHL)");
        }

        /// <summary>
        /// Builds and sends a full shipment request: shipper from the site address, consignee,
        /// pieces, billing and duty accounts, special services, customs values, export declaration
        /// and label format. Returns the ShipmentResponse when DHL reports "Success"; every other
        /// outcome throws a CarrierModuleException.
        /// </summary>
        public ShipmentResponse ApplyShipment(string orderShipmentNumber, DateTime shipDate, bool isDutiable, WeltaZo.Integration.Managers.Site site, string shipperId, Fz.CarrierServiceInfo carrierServiceInfo, Address shipFromAddress, Address shipToAddress, Address[] referenceAddresses, Package[] packages, App.Shipping.Support.ShipmentReferenceLookup specialServices, ShipmentExport exports, IEnumerable<PackageCommodity> commodities, LabelType labelType, IEnumerable<DhlCarrierIntegration.DhlStringPair> labelReferences)
        {
            // The origin country comes from the site's address, the same address that fills the
            // Shipper block.
            Country fromCountry = RatingLookups.CountryLookup.ResolveCountry(site.SiteAddress.CountryName);
            Country toCountry = RatingLookups.CountryLookup.ResolveCountry(shipToAddress.CountryName);
            // This header sets no MessageTimeSpecified flag, unlike the quote header, and adds
            // MetaData carrying a fixed software name and version.
            var shipRequest = new Request
            {
                ServiceHeader = new ServiceHeader
                {
                    SiteID = _credentials.UserName,
                    Password = _credentials.Password,
                    MessageTime = DateTime.Now,
                    MessageReference = Guid.NewGuid().ToString("N")
                },

                MetaData = new MetaData()
                {
                    SoftwareName = "WeltaZo",
                    SoftwareVersion = "5.0"
                }
            };


            // The optional address lines and the fax number go through FormatField, so blank
            // values become null. The shipper's registration numbers are built from the export
            // data and from named entries in the special-service lookup.
            var shipper = new Shipper
            {
                AddressLine1 = site.SiteAddress.AddressLine1,
                AddressLine2 = FormatField(site.SiteAddress.AddressLine2),
                AddressLine3 = FormatField(site.SiteAddress.AddressLine3),
                City = site.SiteAddress.City,
                PostalCode = site.SiteAddress.PostalCode,
                CompanyName = site.SiteAddress.CompanyName,
                Contact = new Contact
                {
                    PhoneNumber = site.SiteAddress.PhoneNumber,
                    Email = site.SiteAddress.EmailAddress,
                    PersonName = site.SiteAddress.ContactName,
                    FaxNumber = FormatField(site.SiteAddress.FaxNumber)
                },
                CountryCode = fromCountry.IsoAlpha2,                                // Country ISO2 Code
                CountryName = fromCountry.CountryName,                          // Country name
                Division = site.SiteAddress.State,                                  // State
                ShipperID = shipperId,                                // Shipper Account Unmber used by Dhl
                RegistrationNumbers = GetShipperRegistrationNumbers(exports, specialServices)
            };

            // The optional address lines go through FormatField. Registration numbers come only
            // from the export's recipient identification number.
            var consignee = new Consignee
            {
                AddressLine1 = shipToAddress.AddressLine1,
                AddressLine2 = FormatField(shipToAddress.AddressLine2),
                AddressLine3 = FormatField(shipToAddress.AddressLine3),
                City = shipToAddress.City,
                Division = shipToAddress.State,        // StateCode
                PostalCode = shipToAddress.PostalCode,
                CountryCode = toCountry.IsoAlpha2,        // Shipping Country ISO2 Code
                CountryName = toCountry.CountryName,      // Country Name
                CompanyName = shipToAddress.CompanyName,
                Contact = new Contact                                   // Contact Information
                {
                    PersonName = shipToAddress.ContactName,
                    Email = shipToAddress.EmailAddress,
                    PhoneNumber = shipToAddress.PhoneNumber,
                    FaxNumber = shipToAddress.FaxNumber
                },
                RegistrationNumbers = GetConsigneeRegistrationNumbers(exports, specialServices)
            };

            // Unlike the quote, dimensions are sent as strings, the package type is CP, and
            // PieceID comes from each package's own package number rather than its position.
            var pieces = new List<Piece>();
            foreach (var package in packages)
            {
                var piece = new Piece
                {
                    Depth = package.Length.ToString(),
                    Height = package.Height.ToString(),
                    Width = package.Width.ToString(),
                    Weight = Math.Round(package.ActualWeight, 3, MidpointRounding.AwayFromZero),
                    PieceID = package.PackageIdentifier.PackageNumber.ToString(),
                    PackageType = PackageType.CP,
                    PackageTypeSpecified = true
                };
                pieces.Add(piece);
            }

            // Computed before the billing block because the same value feeds both the duty account
            // choice and Dutiable.TermsOfTrade; the two must agree.
            var termsOfTrade = GetTermsOfTradeServiceSelectionsCode(exports, specialServices);
            // The resolved payer account goes into Billing and is also passed to GetDutyAcctNumber
            // as its fallback for DDP terms.
            var dhlAccountNumber = GetBillingAccountNumber(specialServices, _accountProperties.ShipperAccountNumber);

            // ShipperAccountNumber is always the configured account; BillingAccountNumber and the
            // payment type both depend on the "Billing Options" entry.
            var billing = new Billing
            {
                BillingAccountNumber = dhlAccountNumber,
                ShipperAccountNumber = _accountProperties.ShipperAccountNumber,
                ShippingPaymentType = GetBillingType(specialServices),
                DutyAccountNumber = GetDutyAcctNumber(isDutiable, dhlAccountNumber, _accountProperties.ShipperAccountNumber, specialServices, termsOfTrade)
            };

            // Date uses the current time, not shipDate; shipDate is used only as the invoice date
            // below. Currency falls back to USD when the export has none, and GlobalProductCode is
            // the selected service type code.
            var shipmentDetails = new ShipmentDetails
            {
                Contents = exports.DescriptionOfGoods,
                Pieces = pieces.ToArray(),
                WeightUnit = WeightUnit.L,  // Package weight measure
                Date = DateTime.Now,          // SHIP DATE SHOULD BE WITHIN 48 HOURS FROM THE TIME OF THE DHL SERVER!!!
                CurrencyCode = (!string.IsNullOrEmpty(exports.CurrencyType) ? exports.CurrencyType : "USD"),
                DimensionUnit = DimensionUnit.I,
                DimensionUnitSpecified = true,
                GlobalProductCode = carrierServiceInfo.ServiceTypeCode,
                IsDutiable = (!isDutiable ? YesNo.N : YesNo.Y),
            };


            // Label format: ZPL maps to ET, EPL to EP, and anything else to PDF. The DHL invoice
            // is requested when "Paperless Trade Documents" is present. Dutiable is always filled,
            // even for non-dutiable shipments.
            var request = new ShipmentRequest
            {
                Request = shipRequest,
                Shipper = shipper,
                Consignee = consignee,
                Billing = billing,
                ShipmentDetails = shipmentDetails,
                SpecialService = GetSpecialServiceResult(specialServices, exports),
                LabelImageFormat = labelType == LabelType.ZPL ? LabelImageFormat.ET : (labelType == LabelType.EPL ? LabelImageFormat.EP : LabelImageFormat.PDF),
                LabelImageFormatSpecified = true,
                Reference = GetReferences(labelReferences),
                RegionCode = RegionCode.AM,// Region code. Values : AM or AP  -- AM--> America's AP--> Asia Pacific
                LanguageCode = "EN",                // Language Code
                UseDHLInvoice = (specialServices.ContainsName("Paperless Trade Documents") ? YesNo.Y : YesNo.N),
                DHLInvoiceLanguageCode = InvLanguageCode.en,
                DHLInvoiceType = InvoiceType.CMI,
                Dutiable = new Dutiable
                {
                    DeclaredValue = GetDeclaredValue(commodities, specialServices),
                    DeclaredValueSpecified = true,
                    DeclaredCurrency = (!string.IsNullOrEmpty(exports.CurrencyType) ? exports.CurrencyType : "USD"),
                    Filing = GetFilingTypeCode(exports),
                    TermsOfTrade = termsOfTrade
                }
            };

            // The invoice number prefers the commercial invoice's number over the order shipment
            // number; the export reason is sent with its Specified flag only for dutiable
            // shipments.
            var exportDeclaration = new ExportDeclaration
            {
                ExportLineItem = GetPackageCommodityLineItems(commodities),
                IsPartiesRelation = (exports.IsPartiesRelated ? YesNo.Y : YesNo.N),
                IsPartiesRelationSpecified = true,
                PlaceOfIncoterm = "United States",
                InvoiceNumber = GetInvoiceNumber(orderShipmentNumber, exports),
                InvoiceDate = shipDate,
                ExportReasonCode = GetReasonExportCode(exports),
                ExportReasonCodeSpecified = isDutiable,
            };


            // An AES transaction number selects the ITN form of the SED number.
            if (!string.IsNullOrEmpty(exports.AESTransNumber))
            {
                exportDeclaration.SedNumber = SEDNumber.ITN;
                exportDeclaration.SedNumberSpecified = true;
                exportDeclaration.SedNumberType = SEDNumberType.I;
                exportDeclaration.SedNumberTypeSpecified = true;
            }

            // This check runs second, so when both an AES number and an XTN suffix are present,
            // the XTN settings overwrite the ITN ones.
            if (!string.IsNullOrEmpty(exports.XTNSuffixNumber))
            {
                exportDeclaration.SedNumber = SEDNumber.XTN;
                exportDeclaration.SedNumberSpecified = true;
                exportDeclaration.SedNumberType = SEDNumberType.X;
                exportDeclaration.SedNumberTypeSpecified = true;
            }

            // Attached after the SED checks so that the final SED settings are sent.
            request.ExportDeclaration = exportDeclaration;

            // Sending and parsing run inside the try so that their failures are translated into
            // carrier exceptions.
            try
            {
                // The shipment request is sent as it is, with no envelope, unlike the quote.
                DhlResponse proxyResponse = _client.Send(request);

                // A null reply falls through to "Shipment processing failed".
                if (proxyResponse != null)
                {
                    // Success is judged by Note.ActionNote equal to "Success", ignoring case.
                    // Otherwise the first condition with a code other than "0" becomes the
                    // message, and failing that, "Rate not found (DHL)" is thrown.
                    if (proxyResponse.CanDeserialize<ShipmentResponse>())
                    {
                        var packageTrackingResponse = proxyResponse.Deserialize<ShipmentResponse>();
                        if (!String.Equals(packageTrackingResponse.Note.ActionNote, "Success", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (packageTrackingResponse.Note != null && packageTrackingResponse.Note.Condition != null)
                            {
                                var noteCondition = packageTrackingResponse.Note.Condition.FirstOrDefault();
                                if (noteCondition != null && noteCondition.ConditionCode != "0") // 0 means it's not an error.
                                {
                                    throw new CarrierModuleException(String.Format("{0}:{1} (DHL)", noteCondition.ConditionCode, noteCondition.ConditionData));
                                }
                            }
                            // Reached when the action note is not a success but there are no
                            // conditions, or the first one has code "0".
                            throw new CarrierModuleException(String.Format("{0} (DHL)", "Rate not found"));
                        }

                        // Returned only on a success note; label data and tracking values stay
                        // inside this object for the caller.
                        return packageTrackingResponse;
                    }
                    // Errors under Response.Status are joined, one "code: data" per line.
                    if (proxyResponse.CanDeserialize<ErrorResponse>())
                    {
                        var errorResponse = proxyResponse.Deserialize<ErrorResponse>();
                        var errorMsgStringBuilder = new StringBuilder();
                        foreach (var condition in errorResponse.Response.Status.Condition)
                        {
                            errorMsgStringBuilder.Append(condition.ConditionCode + ": " + condition.ConditionData + Environment.NewLine);
                        }
                        throw new CarrierModuleException(String.Format("{0} (DHL)", errorMsgStringBuilder.ToString()));
                    }
                    // Errors with Status on the root are joined the same way.
                    if (proxyResponse.CanDeserialize<ErrorResponse1>())
                    {
                        var errorResponse1 = proxyResponse.Deserialize<ErrorResponse1>();
                        var errorMsgStringBuilder = new StringBuilder();
                        foreach (var condition in errorResponse1.Status.Condition)
                        {
                            errorMsgStringBuilder.Append(condition.ConditionCode + ": " + condition.ConditionData + Environment.NewLine);
                        }
                        throw new CarrierModuleException(String.Format("{0} (DHL)", errorMsgStringBuilder.ToString()));
                    }
                    // A third error shape, for shipment validation errors, also kept under
                    // Response.Status.
                    if (proxyResponse.CanDeserialize<ShipmentValidateErrorResponse>())
                    {
                        var errorResponseResponse = proxyResponse.Deserialize<ShipmentValidateErrorResponse>();
                        var errorMsgStringBuilder = new StringBuilder();
                        foreach (var condition in errorResponseResponse.Response.Status.Condition)
                        {
                            errorMsgStringBuilder.Append(condition.ConditionCode + ": " + condition.ConditionData + Environment.NewLine);
                        }
                        throw new CarrierModuleException(String.Format("{0} (DHL)", errorMsgStringBuilder.ToString()));
                    }
                }
            }
            catch (WebException webex)
            {
                // Translates the web failure; that exception escapes this method without being
                // wrapped again.
                HandleWebException(webex);
            }
            catch (Exception ex)
            {
                // Also wraps the CarrierModuleExceptions thrown in the try above, keeping them as
                // the inner exception.
                throw new CarrierModuleException("Failed to create shipment (DHL)", ex);
            }
            // Reached when the reply is null or of an unknown type.
            throw new CarrierModuleException("Shipment processing failed. (DHL)");
        }

        #endregion

        #region -- Private Methods --

        /// <summary>
        /// DHL request fields cannot contain empty strings. Null - is OK.
        /// </summary>
        private string FormatField(String input)
        {
            // IsNullOrWhiteSpace also turns whitespace-only values such as "   " into null, not
            // just empty strings; any other value is returned untrimmed.
            if (!String.IsNullOrWhiteSpace(input))
            {
                return input;
            }

            return null;
        }

        /// <summary>
        /// Uses the commercial invoice number when the export, its invoice and a non-blank number
        /// all exist; otherwise the order shipment number, which may itself be null.
        /// </summary>
        private String GetInvoiceNumber(String orderShipmentNumber, ShipmentExport export)
        {
            if (export != null
                && export.CommercialInvoice != null
                && !String.IsNullOrWhiteSpace(export.CommercialInvoice.InvoiceNumber))
            {
                return export.CommercialInvoice.InvoiceNumber;
            }
            else
            {
                return orderShipmentNumber;
            }
        }

        /// <summary>
        /// Returns null when there are no accessorials, and an empty array when none of them map to
        /// a DHL code. Insurance and Declared Value get a charge amount when Amount parses as a
        /// decimal (current culture), rounded to 3 places, in the export currency or USD.
        /// </summary>
        private SpecialService[] GetSpecialServiceResult(App.Shipping.Support.ShipmentReferenceLookup accessorials, ShipmentExport export)
        {
            if ((accessorials == null) || (accessorials.Count() == 0))
            {
                return null;
            }

            var specialServices = new List<SpecialService>();
            foreach (var service in accessorials)
            {
                var serviceName = GetServiceName(service.ServiceName);
                if (!string.IsNullOrEmpty(serviceName))
                {
                    var specialService = new SpecialService { SpecialServiceType = serviceName };

                    // These names are compared case-sensitively, unlike GetServiceName, so only
                    // these exact spellings carry an amount; an Amount that does not parse still
                    // adds the service, without a charge value.
                    if (service.ServiceName == "Insurance"
                        || service.ServiceName == "Declared Value")
                    {
                        decimal value;
                        if (!string.IsNullOrEmpty(service.Amount) && decimal.TryParse(service.Amount, out value))
                        {
                            specialService.ChargeValue = Math.Round(value, 3, MidpointRounding.AwayFromZero);
                            specialService.ChargeValueSpecified = true;
                            specialService.CurrencyCode = (!string.IsNullOrEmpty(export.CurrencyType) ? export.CurrencyType : "USD");
                        }
                    }
                    specialServices.Add(specialService);
                }
            }
            return specialServices.ToArray();
        }

        /// <summary>
        /// Returns null for no commodities. Otherwise it returns one line item per distinct invoice
        /// line and part number, after GetGroupedCommodities has merged and checked them.
        /// </summary>
        private ExportLineItem[] GetPackageCommodityLineItems(IEnumerable<PackageCommodity> packageCommodities)
        {
            if ((packageCommodities == null) || (packageCommodities.Count() == 0))
            {
                return null;
            }

            var list = new List<ExportLineItem>();

            // Grouping comes first, so quantities are summed before value and gross weight are
            // multiplied out; a clash of line numbers throws from here.
            var newCommodities = GetGroupedCommodities(packageCommodities);
            foreach (var item in newCommodities)
            {
                // A PAN reference with the part number is always added; an AFE reference is added
                // only when an ECCN is present.
                var references = new List<ItemReference>
                {
                  new ItemReference {ItemReferenceType = ItemReferenceType.PAN, ItemReferenceNumber = item.PartNumber}
                };

                if (!string.IsNullOrWhiteSpace(item.ECCN))
                {
                    references.Add(new ItemReference { ItemReferenceType = ItemReferenceType.AFE, ItemReferenceNumber = item.ECCN });
                }

                // An unresolved manufacture country defaults the line's country code to "US".
                Country origincountry = RatingLookups.CountryLookup.ResolveCountry(item.CountryOfManufacture);

                // Value and gross weight scale the unit values by quantity, while Weight stays the
                // unit weight. Example: quantity 3 at a unit value of 2.3335 gives a Value of
                // 7.0005, rounded away from zero to 7.001.
                var li = new ExportLineItem
                {
                    LineNumber = item.InvoiceLineNumber.ToString(), // reference number 
                    Quantity = item.CommodityQuantity.ToString(),
                    QuantityUnit = GetQuantityUnit(item.CommodityUOM),
                    Description = item.CommodityDesc,
                    Value = Math.Round(item.CommodityQuantity * item.CommodityValue, 3, MidpointRounding.AwayFromZero),
                    CommodityCode = item.HarmonizedCode,
                    Weight = new ExportLineItemWeight
                    {
                        Weight = Math.Round(item.CommodityWeight, 3, MidpointRounding.AwayFromZero),
                        WeightUnit = WeightUnit.L
                    },
                    GrossWeight = new ExportLineItemGrossWeight
                    {
                        Weight = Math.Round(item.CommodityQuantity * item.CommodityWeight, 3, MidpointRounding.AwayFromZero),
                        WeightUnit = WeightUnit.L
                    },
                    ManufactureCountryCode = origincountry == null ? "US" : origincountry.IsoAlpha2,
                    ItemReferences = new ItemReferences { ItemReference = references.ToArray() }
                };

                // A license is attached only with a non-blank export number; its expiry is set
                // only when a date is present.
                if (!String.IsNullOrWhiteSpace(item.LicenseExportNumber))
                {
                    li.License = new ExportLineItemLicense { LicenseNumber = item.LicenseExportNumber };

                    if (item.LicenseExpirationDate.HasValue)
                    {
                        li.License.ExpiryDate = item.LicenseExpirationDate.Value;
                    }
                }

                // Items keep the ascending line-number, then part-number order from the grouping.
                list.Add(li);
            }
            // The array is never empty here, because the input held at least one commodity.
            return list.ToArray();
        }

        /// <summary>
        /// Merges commodities that share both invoice line number and part number: quantities are
        /// summed and every other field comes from the first entry. Example: (1,"A",qty 2) and
        /// (1,"A",qty 3) become (1,"A",qty 5).
        /// </summary>
        private IEnumerable<PackageCommodity> GetGroupedCommodities(IEnumerable<PackageCommodity> commodities)
        {
            var aggregated = commodities
                .GroupBy(item => new { item.InvoiceLineNumber, item.PartNumber })
                .Select(group => new PackageCommodity
                {
                    InvoiceLineNumber = group.Key.InvoiceLineNumber,
                    PartNumber = group.Key.PartNumber,
                    CommodityQuantity = group.Sum(item => item.CommodityQuantity),
                    CommodityValue = group.First().CommodityValue,
                    CommodityWeight = group.First().CommodityWeight,
                    CommodityCONumber = group.First().CommodityCONumber,
                    CommodityCOType = group.First().CommodityCOType,
                    CommodityCurrencyType = group.First().CommodityCurrencyType,
                    CommodityDesc = group.First().CommodityDesc,
                    CommodityRemarks = group.First().CommodityRemarks,
                    CommodityUOM = group.First().CommodityUOM,
                    CountryOfManufacture = group.First().CountryOfManufacture,
                    ECCN = group.First().ECCN,
                    EECAgreement = group.First().EECAgreement,
                    EFTAAgreement = group.First().EFTAAgreement,
                    HarmonizedCode = group.First().HarmonizedCode,
                    LicenseExceptionSymbol = group.First().LicenseExceptionSymbol,
                    LicenseExpirationDate = group.First().LicenseExpirationDate,
                    LicenseExportNumber = group.First().LicenseExportNumber,
                    MarksAndNumbers = group.First().MarksAndNumbers,
                    NAFTAAgreement = group.First().NAFTAAgreement,
                    NAFTANetCost = group.First().NAFTANetCost,
                    NAFTAPrefCriterion = group.First().NAFTAPrefCriterion,
                    NAFTAProducer = group.First().NAFTAProducer,
                    NetCostRVCBegDate = group.First().NetCostRVCBegDate,
                    NetCostRVCEndDate = group.First().NetCostRVCEndDate,
                    ProducerOfGoodsCode = group.First().ProducerOfGoodsCode,
                    SalesOrderNumber = group.First().SalesOrderNumber,
                    SalesOrderQuantity = group.First().SalesOrderQuantity,
                    ScheduleB1Quantity = group.First().ScheduleB1Quantity,
                    ScheduleB1UOM = group.First().ScheduleB1UOM,
                    ScheduleB2Quantity = group.First().ScheduleB2Quantity,
                    ScheduleB2UOM = group.First().ScheduleB2UOM,
                    ScheduleBCode = group.First().ScheduleBCode,
                    SEDLineAmount = group.First().SEDLineAmount,
                    SEDRequired = group.First().SEDRequired
                });

            // Sorted by line number, then part number; the sequence is lazy, so the grouping runs
            // again each time it is enumerated.
            var orderedAggregated = aggregated.OrderBy(x => x.InvoiceLineNumber).ThenBy(x => x.PartNumber);
            // After merging, a line number can still repeat only when different part numbers share
            // it, for example (1,"A") and (1,"B").
            var duplicateLineNumbers = orderedAggregated
                .GroupBy(item => item.InvoiceLineNumber)
                .Where(group => group.Count() > 1)
                .Select(group => group.Key)
                .ToList();
            // Any such repeat is fatal; the message lists at most the first three duplicated line
            // numbers, such as "...: 1, 4, 7".
            if (duplicateLineNumbers.Any())
            {
                throw new CarrierModuleException("Duplicate Invoice Line Numbers found after grouping: " + string.Join(", ", duplicateLineNumbers.Take(3)));
            }

            // Returned unevaluated; GetPackageCommodityLineItems enumerates it once, which builds
            // fresh merged objects.
            return orderedAggregated;
        }

        /// <summary>
        /// Converts supplied collection of references to DHL specific reference format.
        /// </summary>
        private Reference[] GetReferences(IEnumerable<DhlCarrierIntegration.DhlStringPair> references)
        {
            // Null or empty input returns null; pairs with a blank value are dropped, so the
            // result can be an empty array.
            if ((references == null) || (references.Count() == 0))
            {
                return null;
            }

            var list = new List<Reference>();
            foreach (var reference in references)
            {
                if (!string.IsNullOrEmpty(reference.SecondValue) && !string.IsNullOrEmpty(reference.FirstValue))
                {
                    // SecondValue supplies the reference type and FirstValue the reference ID.
                    var referenceField = new Reference { ReferenceType = reference.SecondValue, ReferenceID = reference.FirstValue };
                    list.Add(referenceField);
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Retrieves Dhl Account number based on the provided account details [billing options].
        /// </summary>
        private string GetBillingAccountNumber(App.Shipping.Support.ShipmentReferenceLookup specialServices, string shipperAccountNumber)
        {
            // Codes are matched exactly: "R" and "T" return SecondValue even when it is empty, "S"
            // uses SecondValue or falls back to the shipper account, and a missing entry or any
            // other code falls through to the shipper account.
            App.Shipping.Support.ReferenceValue billingOptions = specialServices.FindByName("Billing Options");
            if (billingOptions != null)
            {
                if (billingOptions.OptionValue == "R") // recipient
                {
                    // No fallback for a recipient; an empty SecondValue is passed on as the
                    // billing account.
                    return billingOptions.SecondValue;
                }
                else if (billingOptions.OptionValue == "S") // shipper
                {
                    if (string.IsNullOrWhiteSpace(billingOptions.SecondValue))
                    {
                        // A shipper option without an account number uses the configured shipper
                        // account.
                        return shipperAccountNumber;
                    }
                    else
                    {
                        return billingOptions.SecondValue;
                    }
                }
                else if (billingOptions.OptionValue == "T") // third party
                {
                    // A third-party option returns whatever account number was entered.
                    return billingOptions.SecondValue;
                }
            }

            // it's the best guess if we can't determine the payer account
            return shipperAccountNumber;
        }

        /// <summary>
        /// Retrieves the Dhl Billing Type [billing options].
        /// </summary>
        private ShipmentPaymentType GetBillingType(App.Shipping.Support.ShipmentReferenceLookup specialServices)
        {
            // The same "Billing Options" entry and the same exact, case-sensitive codes as
            // GetBillingAccountNumber, so the payment type and the billing account stay
            // consistent; a lowercase "r" falls to S.
            App.Shipping.Support.ReferenceValue billingOptions = specialServices.FindByName("Billing Options");
            if (billingOptions != null)
            {
                if (billingOptions.OptionValue == "R") // recipient
                {
                    return ShipmentPaymentType.R;
                }
                else if (billingOptions.OptionValue == "S") // shipper
                {
                    return ShipmentPaymentType.S;
                }
                else if (billingOptions.OptionValue == "T") // third party
                {
                    return ShipmentPaymentType.T;
                }
            }

            // return SENDER by default
            return ShipmentPaymentType.S;
        }

        /// <summary>
        /// Translates Export Reason for Export to DHL specific reason code.
        /// </summary>
        /// <returns>ExportReasonCode</returns>
        private ExportReasonCode GetReasonExportCode(ShipmentExport export)
        {
            // The reason is trimmed and upper-cased before matching, so " sale " maps to C. The
            // letter "S" maps to C, while the word "SAMPLE" maps to S. A null export throws here.
            if (!string.IsNullOrWhiteSpace(export.ReasonForExport))
            {
                switch (export.ReasonForExport.Trim().ToUpper())
                {
                    case "PRM":
                    case "PERMANENT":
                    case "P":
                        return ExportReasonCode.P;
                    case "REX":
                    case "RE EXPORT":
                    case "REEXPORT":
                    case "R":
                        return ExportReasonCode.R;
                    case "SALE":
                    case "MERCH":
                    case "MERCHANDISE":
                    case "COMMERCIAL SALE":
                    case "COMMERCIAL PURPOSE/ SALE":
                    case "S":
                        return ExportReasonCode.C;
                    case "SAMPLE":
                        return ExportReasonCode.S;
                    case "GIFT":
                        return ExportReasonCode.G;
                    case "WARRANTY":
                    case "WARRANTY REPLACEMENT":
                    case "W":
                        return ExportReasonCode.W;
                }
            }
            //Permanent by default
            return ExportReasonCode.P;
        }

        /// <summary>
        /// The export's exporter EIN is used first; the sender number is consulted only when the
        /// exporter object is null, so an exporter object with a blank number adds no EIN at all.
        /// EOR, VAT and FTZ entries follow, and null is returned when nothing was added.
        /// </summary>
        private RegistrationNumber[] GetShipperRegistrationNumbers(ShipmentExport export, App.Shipping.Support.ShipmentReferenceLookup specialServices)
        {
            var list = new List<RegistrationNumber>();

            if (export.ExporterIdentificationNumber != null)
            {
                if (!string.IsNullOrWhiteSpace(export.ExporterIdentificationNumber.Number))
                {
                    // IRS EIN (always U.S.)
                    list.Add(new RegistrationNumber
                    {
                        Number = export.ExporterIdentificationNumber.Number,
                        NumberIssuerCountryCode = "US",
                        NumberTypeCode = NumberTypeCode.EIN
                    });
                }
            }
            else if (export.SenderIdentificationNumber != null)
            {
                if (!string.IsNullOrWhiteSpace(export.SenderIdentificationNumber.Number))
                {
                    // IRS EIN (always U.S.)
                    list.Add(new RegistrationNumber
                    {
                        Number = export.SenderIdentificationNumber.Number,
                        NumberIssuerCountryCode = "US",
                        NumberTypeCode = NumberTypeCode.EIN
                    });
                }
            }

            // Lookup entries store the ID in FirstValue and a country in SecondValue; an entry
            // whose country cannot be resolved is skipped.
            var eorRegistrationNumberService = specialServices.FindByName("EOR - Economic Operator Registration ID");
            if (eorRegistrationNumberService != null)
            {
                Country country = RatingLookups.CountryLookup.ResolveCountry(eorRegistrationNumberService.SecondValue);
                if (country != null)
                {
                    list.Add(new RegistrationNumber
                    {
                        Number = eorRegistrationNumberService.FirstValue,
                        NumberIssuerCountryCode = country.IsoAlpha2,
                        NumberTypeCode = NumberTypeCode.EOR
                    });
                }
            }

            // VAT/GST numbers follow the same rule: both the number and a resolvable issuer
            // country are needed.
            var vatRegistrationNumberService = specialServices.FindByName("VAT - VAT/GST Registration");
            if (vatRegistrationNumberService != null)
            {
                Country country = RatingLookups.CountryLookup.ResolveCountry(vatRegistrationNumberService.SecondValue);
                if (country != null)
                {
                    list.Add(new RegistrationNumber
                    {
                        Number = vatRegistrationNumberService.FirstValue,
                        NumberIssuerCountryCode = country.IsoAlpha2,
                        NumberTypeCode = NumberTypeCode.VAT
                    });
                }
            }

            // The export's FTZ identifier is used only when there is no FTZ lookup entry at all;
            // an entry with an unresolvable country blocks it.
            var ftzRegistrationNumberService = specialServices.FindByName("FTZ - Free Trade Zone ID");
            if (ftzRegistrationNumberService != null)
            {
                Country country = RatingLookups.CountryLookup.ResolveCountry(ftzRegistrationNumberService.SecondValue);
                if (country != null)
                {
                    list.Add(new RegistrationNumber
                    {
                        Number = ftzRegistrationNumberService.FirstValue,
                        NumberIssuerCountryCode = country.IsoAlpha2,
                        NumberTypeCode = NumberTypeCode.FTZ
                    });
                }
            }
            else if (!string.IsNullOrWhiteSpace(export.FTZIdentifier))
            {
                // The export-level FTZ identifier is always recorded as issued by US.
                list.Add(new RegistrationNumber
                {
                    Number = export.FTZIdentifier,
                    NumberIssuerCountryCode = "US",
                    NumberTypeCode = NumberTypeCode.FTZ
                });
            }

            // Null rather than an empty array when no numbers apply.
            if (list.Count == 0)
            {
                return null;
            }

            return list.ToArray();
        }

        /// <summary>
        /// Only the recipient's identification number is sent, as a US EIN; null when it is absent
        /// or blank.
        /// </summary>
        private RegistrationNumber[] GetConsigneeRegistrationNumbers(ShipmentExport export, App.Shipping.Support.ShipmentReferenceLookup specialServices)
        {
            if (export.RecipientIdentificationNumber != null && !string.IsNullOrWhiteSpace(export.RecipientIdentificationNumber.Number))
            {
                return new[] {
                    new RegistrationNumber{
                        Number = export.RecipientIdentificationNumber.Number,
                        NumberIssuerCountryCode = "US",
                        NumberTypeCode = NumberTypeCode.EIN
                    }
                };
            }

            return null;
        }

        /// <summary>
        /// Priority: a "Duties and Taxes Paid" entry gives DDP; otherwise a duty billing option of
        /// "S" or "T" gives DDP; otherwise the export's terms of shipment go through ParseEnum with
        /// DDU as the default argument; otherwise DDU. Names and codes are matched exactly.
        /// </summary>
        private TermsOfTrade GetTermsOfTradeServiceSelectionsCode(ShipmentExport export, App.Shipping.Support.ShipmentReferenceLookup specialServices)
        {
            // Duties and Taxes Paid
            var dpptax = specialServices.Find(x => x.ServiceName == "Duties and Taxes Paid");
            // Presence alone decides; the entry's options are not read.
            if (dpptax != null)
            {
                return TermsOfTrade.DDP;
            }

            // Duty and Tax Billing Options
            var dutyTax = specialServices.Find(x => x.ServiceName == "Duty and Tax Billing Options");
            if (dutyTax != null)
            {
                // A recipient option ("R") does not force DDP and falls through to the export
                // terms.
                if (dutyTax.OptionValue == "S" || dutyTax.OptionValue == "T") // shipper or third party
                {
                    return TermsOfTrade.DDP;
                }
            }

            // The terms value is passed to ParseEnum by its name, with DDU as the default
            // argument.
            if (export.TermsOfShipment.HasValue)
            {
                return App.Shipping.Support.ShipmentHelpers.ParseEnum(export.TermsOfShipment.Value.ToString(), TermsOfTrade.DDU);
            }

            return TermsOfTrade.DDU;
        }

        /// <summary>
        /// Returns null for non-dutiable shipments. Otherwise it checks, in order: "Duties and
        /// Taxes Paid", then the duty billing option, then DDP terms. Example: a recipient option
        /// with an empty account skips the option branch; with DDU terms the result is null.
        /// </summary>
        private string GetDutyAcctNumber(bool isDutiable, string billingAccountNumber, string shipperAccountNumber, App.Shipping.Support.ShipmentReferenceLookup specialServices, TermsOfTrade termsOfTrade)
        {
            // we don't need the payment account if it's not dutiable or it's document
            if (!isDutiable)
            {
                return null;
            }

            // Dhl don't accept ddp tariffication if there is some other local tariffication in place for duties and taxes by sender
            if (specialServices.Find(x => x.ServiceName == "Duties and Taxes Paid") != null)
            {
                // "Duties and Taxes Paid" wins over any duty billing option and always uses the
                // shipper account.
                return shipperAccountNumber;
            }

            // Duty and Tax Billing Options
            var dutyTax = specialServices.Find(x => x.ServiceName == "Duty and Tax Billing Options");
            if (dutyTax != null)
            {
                if (dutyTax.OptionValue == "R" || dutyTax.OptionValue == "T") // recipient or third party
                {
                    // A recipient or third-party option without an account number is not an error;
                    // it falls through to the terms check.
                    if (!string.IsNullOrEmpty(dutyTax.SecondValue))
                    {
                        return dutyTax.SecondValue;
                    }
                }
                // A shipper option always returns here, either with the entered account or with
                // the configured shipper account.
                if (dutyTax.OptionValue == "S") // shipper
                {
                    if (!string.IsNullOrEmpty(dutyTax.SecondValue))
                    {
                        return dutyTax.SecondValue;
                    }
                    else
                    {
                        return shipperAccountNumber;
                    }
                }
            }

            // Reached with DDP terms only when no duty option decided the account, for example
            // when DDP came from the export terms; the billing account is used then.
            if (termsOfTrade == TermsOfTrade.DDP)
            {
                return billingAccountNumber;
            }

            return null;
        }

        //Convert UOM to QuantityUnit
        private QuantityUnit GetQuantityUnit(string uom)
        {
            // Blank units and unknown units both map to EA; matching is case-insensitive after
            // ToUpper, so "pcs" gives PCS and "ft" gives EA.
            if (string.IsNullOrWhiteSpace(uom))
            {
                return QuantityUnit.EA;
            }

            switch (uom.ToUpper())
            {
                case "BOX":
                case "BX":
                    return QuantityUnit.BOX;
                case "CM":
                    return QuantityUnit.CM;
                case "CT":
                    return QuantityUnit.CT;
                case "DOZ":
                    return QuantityUnit.DOZ;
                case "EA":
                    return QuantityUnit.EA;
                case "KGS":
                case "KG":
                    return QuantityUnit.KG;
                case "L":
                    return QuantityUnit.L;
                case "LBS":
                case "LB":
                    return QuantityUnit.LBS;
                case "M":
                    return QuantityUnit.M;
                case "PCS":
                case "PC":
                    return QuantityUnit.PCS;
                case "PRS":
                case "PR":
                    return QuantityUnit.PRS;
                case "RL":
                case "ROLL":
                    return QuantityUnit.ROLL;
                case "SET":
                    return QuantityUnit.SET;
                case "SME":
                case "M2":
                    return QuantityUnit.M2;
                case "TU":
                case "TUBE":
                    return QuantityUnit.TU;
                case "YDS":
                case "YD":
                    return QuantityUnit.YDS;
                default:
                    return QuantityUnit.EA;
            }
        }

        /// <summary>
        /// Sums unit value times quantity over the raw, ungrouped commodities, skipping null
        /// entries, with no rounding: 2 × 10.005 + 1 × 5 = 25.010. Returns 0 for null or empty
        /// input.
        /// </summary>
        private decimal GetTotalDeclaredValue(IEnumerable<PackageCommodity> commodities)
        {
            if ((commodities == null) || (commodities.Count() == 0))
            {
                return 0.0M;
            }

            decimal total = 0;
            foreach (var commodity in commodities)
            {
                if (commodity != null)
                {
                    total += commodity.CommodityValue * commodity.CommodityQuantity;
                }
            }
            return total;
        }

        /// <summary>
        /// Starts from the commodity total. An amount that parses on a "Customs Value" entry
        /// replaces it, or, when that entry is absent, one on a "Declared Value" entry does. The
        /// result is rounded to 2 places: 25.005 becomes 25.01.
        /// </summary>
        public decimal GetDeclaredValue(IEnumerable<PackageCommodity> commodities, App.Shipping.Support.ShipmentReferenceLookup specialServices)
        {
            var declaredValue = GetTotalDeclaredValue(commodities);

            // Customs Value
            var customValue = specialServices.FindByName("Customs Value");
            if (customValue == null)
            {
                // Declared Value is consulted only when no Customs Value entry exists; a Customs
                // Value entry with an amount that does not parse keeps the commodity total.
                customValue = specialServices.FindByName("Declared Value");
            }

            decimal customValueDecimal;
            if (customValue != null && decimal.TryParse(customValue.Amount, out customValueDecimal))
            {
                declaredValue = customValueDecimal;
            }

            return Math.Round(declaredValue, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// With an AES transaction number the filing is ITN, carrying that number. Otherwise it is
        /// FTR with an exemption code, one value when the ultimate destination is Canada and the
        /// other for every other destination.
        /// </summary>
        private Filing GetFilingTypeCode(ShipmentExport export)
        {
            var filing = new Filing();

            if (!string.IsNullOrWhiteSpace(export.AESTransNumber))
            {
                filing.FilingTypeSpecified = true;
                filing.FilingType = FilingType.ITN;
                filing.ITN = export.AESTransNumber;
            }
            else
            {
                filing.FilingTypeSpecified = true;
                filing.FilingType = FilingType.FTR;

                filing.FTSRSpecified = true;
                if (RatingLookups.CountryLookup.IsCanada(export.UltimateDestinationCountryName))
                {
                    filing.FTSR = FTSR.Item3036;
                }
                else
                {
                    filing.FTSR = FTSR.Item3037a;
                }
            }

            return filing;
        }

        /// <summary>
        /// Maps display names to DHL special-service codes, ignoring case. A null or unknown name
        /// yields an empty string, which every caller treats as "skip". String.Compare tolerates
        /// null, so a null name falls through without throwing.
        /// </summary>
        private static string GetServiceName(string specialServiceName)
        {
            if (String.Compare(specialServiceName, "Customs Services", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeW.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Delivery Notification", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeJ.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Delivery Signature", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeS.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Duties and Taxes Paid", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeE.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Fuel Surcharge", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.FuelSurcharge.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "GOGREEN Carbon Neutral", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeF.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Insurance", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeII.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Neutral Delivery", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeN.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Remote Area Service", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeO.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Saturday Delivery", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.SaturdayDelivery.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Security Validation", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeCA.SpecialServiceType;
            }
            
            if (String.Compare(specialServiceName, "Shipment Preperation", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeP.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Paperless Trade Documents", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeB.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Lithium Ion PI965 Section II", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeHB.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Dry Ice UN1845", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeHC.SpecialServiceType;
            }
            
            if (String.Compare(specialServiceName, "Lithium Ion PI966 Section II", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeHD.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Consumer Goods ID8000", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeHK.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Limited Quantities ADR", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeHL.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Lithium Metal PI969 Section II", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeHM.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Pharmaceuticals", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeHP.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Lithium Ion PI967 Section II", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeHV.SpecialServiceType;
            }

            if (String.Compare(specialServiceName, "Lithium Metal PI970 Section II", true) == 0)
            {
                return WeltaZo.Carriers.Dhl.ShipSpecialServices.DhlSpecialServices.TypeHW.SpecialServiceType;
            }

            // The empty-string sentinel is what the callers' IsNullOrEmpty checks rely on.
            return string.Empty;
        }

        #endregion

        #region -- Exception handling --

        /// <summary>
        /// Always throws. A timeout comes first; then the HTTP error body, trimmed and suffixed
        /// with "(DHL)"; then messages for a missing stream, a non-HTTP response or no response at
        /// all; a null argument gives ArgumentNullException.
        /// </summary>
        private static void HandleWebException(WebException ex)
        {
            if (ex != null)
            {
                if (ex.Status == WebExceptionStatus.Timeout)
                {
                    throw new CarrierModuleException("Timeout connecting to DHL", ex);
                }

                if (ex.Response != null)
                {
                    // The as-cast yields null for a non-HTTP response; using accepts null, and
                    // that case is reported below as a null response.
                    using (HttpWebResponse response = ex.Response as HttpWebResponse)
                    {
                        if (response != null)
                        {
                            using (Stream respStream = response.GetResponseStream())
                            {
                                if (respStream != null)
                                {
                                    using (StreamReader streamReader = new StreamReader(respStream))
                                    {
                                        // The nested using blocks dispose the reader, stream and
                                        // response as this exception leaves them, and the original
                                        // WebException is kept as its inner exception.
                                        throw new CarrierModuleException(streamReader.ReadToEnd().Trim() + "(DHL)", ex);
                                    }
                                }
                                throw new CarrierModuleException("DHL response stream is null", ex);
                            }
                        }
                        throw new CarrierModuleException("DHL response is null", ex);
                    }
                }
                throw new CarrierModuleException("DHL returned no response", ex);
            }
            // Only a null argument reaches this point, since every non-null path above throws
            // first.
            throw new ArgumentNullException("ex", "WebException is null");
        }

        #endregion
        #region IDisposable Members

        /// <summary>
        /// Suppresses finalization after releasing the client, following the standard dispose
        /// pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the client only on the first call with disposing true; _isDisposed is set on
        /// every call, so a later call does nothing.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    // The empty using block is a way to call Dispose on the client, which using
                    // skips when the client is null; _client is not cleared afterward.
                    using (_client)
                    {
                    }
                }
            }
            _isDisposed = true;
        }

        #endregion
    }
}
