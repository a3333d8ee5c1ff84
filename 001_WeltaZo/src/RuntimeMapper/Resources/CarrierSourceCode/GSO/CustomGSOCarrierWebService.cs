using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.CarrierWebServices;
using WeltaZo.Integration.CommonServices;
#endif
using WeltaZo.Carriers.Gso.Responses;
using WeltaZo.Integration.Exceptions;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.ShippingServices;
#endif
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration;
using System.ServiceModel;
using WeltaZo.Carriers.Gso;
using WeltaZo.Carriers.Gso.Requests;
using WeltaZo.Integration.DataObjects.Shipping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.CarrierServices.SupportServices;
#endif

namespace RuntimeMapper.Resources.CarrierSourceCode.GSO
{
    /// <summary>
    /// Builds and sends create, void and rate-and-transit requests to the GSO API for one account,
    /// turning error details and auth result codes into GsoWebServiceRuleException.
    /// </summary>
    class CustomGSOCarrierWebService : IGSOCarrierWebService
    {
        protected Account account;        

        public CustomGSOCarrierWebService(Account account)
        {
            this.account = account;
        }

        /// <summary>
        /// Returns the COD amount from the package's "Collect On Delivery" accessorial, or zero
        /// when it is absent. A non-numeric DataValue makes decimal.Parse throw.
        /// </summary>
        private decimal GetCod(App.Shipping.Support.ShipmentReferenceLookup packageAccessorialList)
        {
            App.Shipping.Support.ReferenceValue codService = packageAccessorialList.FindByName("Collect On Delivery");
            if (codService != null)
            {
                return decimal.Parse(codService.Amount);
            }
            return decimal.Zero;

        }

        /// <summary>
        /// "R" is sent when the shipment has "Residential Delivery", otherwise "B". Only the
        /// shipment-level list is checked.
        /// </summary>
        private string GetDeliveryStop(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorialList)
        {
            App.Shipping.Support.ReferenceValue residentialDelivery = shipmentAccessorialList.FindByName("Residential Delivery");
            return residentialDelivery != null ? "R" : "B";
        }

        /// <summary>
        /// Returns the package's "Declared Value" amount, or zero when it is absent. decimal.Parse
        /// throws on a non-numeric DataValue.
        /// </summary>
        private decimal GetDeclaredValue(App.Shipping.Support.ShipmentReferenceLookup packageAccessorialList)
        {
            App.Shipping.Support.ReferenceValue declaredValueService = packageAccessorialList.FindByName("Declared Value");
            if (declaredValueService != null)
            {
                return decimal.Parse(declaredValueService.Amount);
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Saturday delivery counts when it appears at either the shipment or the package level.
        /// </summary>
        private bool IsSaturday(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorialList, App.Shipping.Support.ShipmentReferenceLookup packageAccessorialList)
        {
            if (shipmentAccessorialList.ContainsName("Saturday Delivery"))
            {
                return true;
            }
            return packageAccessorialList.ContainsName("Saturday Delivery");
        }

        /// <summary>
        /// Adult signature wins over plain signature when both are present, at either level.
        /// </summary>
        private string GetSignature(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorialList, App.Shipping.Support.ShipmentReferenceLookup packageAccessorialList)
        {
            if (packageAccessorialList.ContainsName("Adult Signature Required") || shipmentAccessorialList.ContainsName("Adult Signature Required"))
            {
                return SignatureCode.ADULT_SIG_REQD.ToString();
            }
            else if (packageAccessorialList.ContainsName("Signature Required") || shipmentAccessorialList.ContainsName("Signature Required"))
            {
                return SignatureCode.SIG_REQD.ToString();
            }
            else
            {
                return SignatureCode.SIG_NOT_REQD.ToString();
            }
        }

        /// <summary>
        /// The text comes from AddionalInfo, not DataValue, and may be null when the accessorial
        /// exists without it.
        /// </summary>
        private string GetSpecialInstructionDetails(App.Shipping.Support.ShipmentReferenceLookup packageAccessorialList)
        {
            App.Shipping.Support.ReferenceValue specialInstructionsAccessorial = packageAccessorialList.FindByName("Special Instructions");
            if (specialInstructionsAccessorial != null)
            {
                return specialInstructionsAccessorial.ThirdValue;
            }
            return String.Empty;
        }        

        /// <summary>
        /// Builds one Notification per notification accessorial found on the package. Type codes
        /// are 0 shipment, 1 receipt, 2 delivery, 3 exception, 4 ETA. Commas in the email list
        /// become semicolons, so "a@x,b@y" is sent as "a@x;b@y".
        /// </summary>
        private Notification[] GetNotificationInfo(App.Shipping.Support.ShipmentReferenceLookup packageAccessorialList)
        {
            var notificationAccessorial= packageAccessorialList.FindByName("Notification - Shipment");
            var notificationInfoDelivery = packageAccessorialList.FindByName("Notification - Delivery");
            var notificationInfoReceipt = packageAccessorialList.FindByName("Notification - Receipt");
            var notificationInfoException = packageAccessorialList.FindByName("Notification - Exception");
            var notificationInfoEta = packageAccessorialList.FindByName("Notification - ETA");

            List<Notification> notifications = new List<Notification>();

            if (notificationAccessorial != null)
            {
                string emailAddress = (notificationAccessorial.ThirdValue ?? string.Empty).Replace(',', ';');
                notifications.Add(new Notification { MobileNumber = notificationAccessorial.SecondValue, EmailAddress = emailAddress, NotificationType = 0});
            }

            if (notificationInfoDelivery != null)
            {
                string emailAddress = (notificationInfoDelivery.ThirdValue ?? string.Empty).Replace(',', ';');
                notifications.Add(new Notification { MobileNumber = notificationInfoDelivery.SecondValue, EmailAddress = emailAddress, NotificationType = 2 });
            }

            if (notificationInfoReceipt != null)
            {
                string emailAddress = (notificationInfoReceipt.ThirdValue ?? string.Empty).Replace(',', ';');
                notifications.Add(new Notification { MobileNumber = notificationInfoReceipt.SecondValue, EmailAddress = emailAddress, NotificationType = 1 });
            }

            if (notificationInfoException != null)
            {
                string emailAddress = (notificationInfoException.ThirdValue ?? string.Empty).Replace(',', ';');
                notifications.Add(new Notification { MobileNumber = notificationInfoException.SecondValue, EmailAddress = emailAddress, NotificationType = 3 });
            }

            if (notificationInfoEta != null)
            {
                string emailAddress = (notificationInfoEta.ThirdValue ?? string.Empty).Replace(',', ';');
                notifications.Add(new Notification { MobileNumber = notificationInfoEta.SecondValue, EmailAddress = emailAddress, NotificationType = 4 });
            }

            return notifications.ToArray();
        }        

        /// <summary>
        /// Returns the first value that is neither null nor empty, or an empty string when none
        /// qualify.
        /// </summary>
        static string GetValue(params string[] values) 
        {
            foreach (var v in values) 
            {
                if (!string.IsNullOrEmpty(v)) 
                {
                    return v;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Maps the shipment, package and site onto a GsoShipRequest and returns charges, zone and
        /// units from the response. The trackingNumber parameter is not used; the request takes the
        /// tracking number from package.ShipResult.
        /// </summary>
        public CarrierResponse CreateShipment(WeltaZo.Integration.Managers.Site site, WeltaZo.Core.Shipment shipment, Package package, cau service, string trackingNumber)
        {
            GsoAccountProperties accountProperties = (account.AccountProperties.Item as GsoAccountProperties);
            App.Shipping.Support.ShipmentReferenceLookup packageAccessorialList = new App.Shipping.Support.ShipmentReferenceLookup(package);
            App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorialList = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo);

            GsoShipRequest customShipRequest = new GsoShipRequest();

            // int.Parse throws when the billing account number is not numeric. VoidShipment and
            // PackageRate use ConvertToInt instead, which sends 0.
            customShipRequest.AccountNumber = int.Parse(accountProperties.BillingAccountNumber);
            customShipRequest.Shipment = new WeltaZo.Carriers.Gso.Requests.Shipment();
            // package.ShipResult must already be set before this method is called.
            customShipRequest.Shipment.TrackingNumber = package.ShipResult.TrackingNumber;

            //Sender Information
            customShipRequest.Shipment.ShipperCompany = GetValue(shipment.ShipmentInfo.ShipFromAddress.CompanyName, shipment.ShipmentInfo.ShipFromAddress.ContactName);
            customShipRequest.Shipment.ShipperContact = shipment.ShipmentInfo.ShipFromAddress.ContactName;
            customShipRequest.Shipment.ShipperPhone = shipment.ShipmentInfo.ShipFromAddress.PhoneNumber;
            customShipRequest.Shipment.ShipperEmail = shipment.ShipmentInfo.ShipFromAddress.EmailAddress;
            customShipRequest.Shipment.PickupAddress1 = site.SiteAddress.AddressLine1;
            customShipRequest.Shipment.PickupAddress2 = site.SiteAddress.AddressLine2;
            customShipRequest.Shipment.PickupCity = site.SiteAddress.City;
            customShipRequest.Shipment.PickupState = site.SiteAddress.State;
            customShipRequest.Shipment.PickupZip = site.SiteAddress.PostalCode;
            // The pickup address comes from the site, not from ShipFromAddress, and is always sent
            // as a business stop.
            customShipRequest.Shipment.PickupAddressType = "B";

            //Receiver Information
            customShipRequest.Shipment.ShipToCompany = GetValue(shipment.ShipmentInfo.ShipToAddress.CompanyName, shipment.ShipmentInfo.ShipToAddress.ContactName, shipment.ShipmentInfo.ShipToAddress.CustomerName);
            // Attention falls back to CustomerName only when ContactName is null; an empty
            // ContactName is kept as is.
            customShipRequest.Shipment.ShipToAttention = shipment.ShipmentInfo.ShipToAddress.ContactName ?? shipment.ShipmentInfo.ShipToAddress.CustomerName;
            customShipRequest.Shipment.ShipToPhone = shipment.ShipmentInfo.ShipToAddress.PhoneNumber;
            customShipRequest.Shipment.ShipToEmail = shipment.ShipmentInfo.ShipToAddress.EmailAddress;
            customShipRequest.Shipment.DeliveryAddress1 = shipment.ShipmentInfo.ShipToAddress.AddressLine1;
            customShipRequest.Shipment.DeliveryAddress2 = shipment.ShipmentInfo.ShipToAddress.AddressLine2;
            customShipRequest.Shipment.DeliveryCity = shipment.ShipmentInfo.ShipToAddress.City;
            customShipRequest.Shipment.DeliveryState = shipment.ShipmentInfo.ShipToAddress.State;
            customShipRequest.Shipment.DeliveryZip = shipment.ShipmentInfo.ShipToAddress.PostalCode;
            customShipRequest.Shipment.DeliveryAddressType = GetDeliveryStop(shipmentAccessorialList);

            customShipRequest.Shipment.ShipDate = package.ShipDateTime.Date;

            if (shipment.ShipmentInfo.InhandDate != null)
            {
                customShipRequest.Shipment.DeliveryDate = shipment.ShipmentInfo.InhandDate.Date;
            }
            
            //Service
            customShipRequest.Shipment.ServiceCode = service.bIY(IsSaturday(shipmentAccessorialList, packageAccessorialList));

            //Package Information
            customShipRequest.Shipment.Weight = package.ActualWeight;
            customShipRequest.Shipment.Dimensions = new Dimensions();
            customShipRequest.Shipment.Dimensions.Length = package.Length;
            customShipRequest.Shipment.Dimensions.Width = package.Width;
            customShipRequest.Shipment.Dimensions.Height = package.Height;

            //Reference
            customShipRequest.Shipment.ShipmentReference = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.ShipmentReference);
            customShipRequest.AddnShipperReference1 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.AddnShipperReference);
            customShipRequest.AddnShipperReference2 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.AddnShipperReference2);

            // This empty array is replaced a few lines below by GetNotificationInfo.
            customShipRequest.Notification = new Notification[] { };

            customShipRequest.Shipment.CODValue = this.GetCod(packageAccessorialList);
            customShipRequest.Shipment.DeclaredValue = this.GetDeclaredValue(packageAccessorialList);
            customShipRequest.Shipment.SignatureCode = this.GetSignature(shipmentAccessorialList, packageAccessorialList);
            customShipRequest.Shipment.SpecialInstructions = this.GetSpecialInstructionDetails(packageAccessorialList);

            customShipRequest.Notification = this.GetNotificationInfo(packageAccessorialList);

            var gsoApi = new WeltaZo.Carriers.Gso.RequestInvoker(account);
            GsoShipResponse shipResponse = gsoApi.Ship(customShipRequest);

            // The checks run in this order: null response, then error details, then status 400
            // with an auth code. A 400 with any other auth code falls through to building the
            // result.
            if (shipResponse == null)
            {
                throw new GsoWebServiceRuleException("No response from WebService");
            }
            else if (shipResponse.ErrorDetail != null && shipResponse.ErrorDetail.Length > 0)
            {
                StringBuilder errorDescription = new StringBuilder();
                foreach (var item in shipResponse.ErrorDetail)
                {
                    errorDescription.AppendLine(item.ErrorDescription);
                }
                throw new GsoWebServiceRuleException(errorDescription.ToString());
            }            
            else if (shipResponse.StatusCode == 400)
            {
                if (shipResponse.AuthenticationResultCode == 1)
                {
                    throw new GsoWebServiceRuleException("Invalid GSO credentials");
                }
                else if (shipResponse.AuthenticationResultCode == 2)
                {
                    throw new GsoWebServiceRuleException("GSO credentials have expired");
                }
                else if (shipResponse.AuthenticationResultCode == 3)
                {
                    throw new GsoWebServiceRuleException("Invalid GSO credentials");
                }
            }
            // ShipmentCharges and DeliveryZone are dereferenced without null checks. Units is 0
            // below half a pound and otherwise rounds up, so 0.4 gives 0 and 2.1 gives 3.
            return new CarrierResponse
            {
                FuelSurchargeAmount = shipResponse.ShipmentCharges.FuelSurcharge,
                CodFee = shipResponse.ShipmentCharges.CODCharge,
                TransportationAmount = shipResponse.ShipmentCharges.TotalCharge,
                Zone = (App.Shipping.Support.ShipmentHelpers.ParseInt(shipResponse.DeliveryZone) ?? 0),
                Units = package.ActualWeight < 0.5m ? 0 : Math.Ceiling(package.ActualWeight),
                ExpectedDeliveryDate = shipResponse.DeliveryDateTime
            };            
        }

        /// <summary>
        /// Any status other than 200, 400, 401 or 500 that has no error details returns silently,
        /// the same as success.
        /// </summary>
        public void VoidShipment(string trackingNumber)
        {
            GsoAccountProperties accountProperties = (account.AccountProperties.Item as GsoAccountProperties);

            GsoDeleteRequest gsoDeleteRequest = new GsoDeleteRequest();
            gsoDeleteRequest.AccountNumber = ConvertToInt(accountProperties.BillingAccountNumber);
            gsoDeleteRequest.TrackingNumber = trackingNumber;

            var gsoApi = new WeltaZo.Carriers.Gso.RequestInvoker(account);
            GsoDeleteResponse deleteResponse = gsoApi.Delete(gsoDeleteRequest);

            if (deleteResponse == null)
            {
                throw new GsoWebServiceRuleException("No response from WebService");
            }
            else if (deleteResponse.ErrorDetail != null && deleteResponse.ErrorDetail.Length > 0)
            {
                StringBuilder errorDescription = new StringBuilder();
                foreach (var item in deleteResponse.ErrorDetail)
                {
                    errorDescription.AppendLine(item.ErrorDescription);
                }
                throw new GsoWebServiceRuleException(errorDescription.ToString());
            }
            else if (deleteResponse.StatusCode == 200)
            {
                return;
            }
            else if (deleteResponse.StatusCode == 400)
            {
                // Unlike CreateShipment, auth code 0 is also reported as invalid credentials here.
                if (deleteResponse.AuthenticationResultCode == 0)
                {
                    throw new GsoWebServiceRuleException("Invalid GSO credentials");
                }
                else if (deleteResponse.AuthenticationResultCode == 1)
                {
                    throw new GsoWebServiceRuleException("Invalid GSO credentials");
                }
                else if (deleteResponse.AuthenticationResultCode == 2)
                {
                    throw new GsoWebServiceRuleException("GSO credentials have expired");
                }
                else if (deleteResponse.AuthenticationResultCode == 3)
                {
                    throw new GsoWebServiceRuleException("Invalid GSO credentials");
                }
            }

            if (deleteResponse.StatusCode == 401)
            {
                throw new GsoWebServiceRuleException("Unauthorized");
            }
            else if (deleteResponse.StatusCode == 500)
            {
                throw new GsoWebServiceRuleException("Internal Server Error");
            }
        }

        /// <summary>
        /// Derives the service code, declared value, COD flag and signature from the accessorials,
        /// then rates by postal codes. Only whether COD is greater than zero is sent, not the
        /// amount.
        /// </summary>
        public GsoRatesAndTransitResult PackageRate(WeltaZo.Integration.Managers.Site site, WeltaZo.Core.Shipment shipment, Package package, cau service)
        {
            App.Shipping.Support.ShipmentReferenceLookup saccessorial = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo);
            App.Shipping.Support.ShipmentReferenceLookup paccessorial = new App.Shipping.Support.ShipmentReferenceLookup(package);

            string serviceTypeCode = service.bIY(this.IsSaturday(saccessorial, paccessorial));

            decimal declaredValue = this.GetDeclaredValue(paccessorial);
            bool isCod = this.GetCod(paccessorial) > decimal.Zero;
            var signature = this.GetSignature(saccessorial, paccessorial);

            return this.PackageRate(serviceTypeCode, shipment.ShipmentInfo.ShipFromAddress.PostalCode, shipment.ShipmentInfo.ShipToAddress.PostalCode, package.ActualWeight, package.Length, package.Width, package.Height, package.ShipDateTime.Date, declaredValue, isCod, signature);
        }

        /// <summary>
        /// Public overload with no COD and no signature required.
        /// </summary>
        public GsoRatesAndTransitResult PackageRate(string serviceTypeCode, string fromZip, string shipToZip, decimal weight, int length, int width, int height, DateTime shipdate, decimal declaredValue)
        {
            return this.PackageRate(serviceTypeCode, fromZip, shipToZip, weight, length, width, height, shipdate, declaredValue, false, SignatureCode.SIG_NOT_REQD.ToString());
        }

        private GsoRatesAndTransitResult PackageRate(string serviceTypeCode, string fromZip, string shipToZip, decimal weight, int length, int width, int height, DateTime shipdate, decimal declaredValue, bool isCod, string signatureCode)
        {
            GsoAccountProperties accountProperties = (account.AccountProperties.Item as GsoAccountProperties);
            // The carrier is quoted a whole-pound weight: under 0.5 gives 0, otherwise the
            // ceiling, so 0.5 gives 1 and 3.01 gives 4.
            int units = weight < 0.5m ? 0 : Convert.ToInt32(Math.Ceiling(weight));

            GsoRatesAndTransitRequest gsoTransitRequest = new GsoRatesAndTransitRequest();
            gsoTransitRequest.AccountNumber = ConvertToInt(accountProperties.BillingAccountNumber);
            gsoTransitRequest.DeclaredValue = declaredValue;
            gsoTransitRequest.DestinationZip = shipToZip;
            gsoTransitRequest.OriginZip = fromZip;
            gsoTransitRequest.CODValue = isCod;
            gsoTransitRequest.SignatureCode = signatureCode;
            gsoTransitRequest.PackageDimension = new PackageDimension { Length = length, Width = width, Height = height };
            gsoTransitRequest.PackageWeight = units;
            gsoTransitRequest.ShipDate = shipdate;

            var gsoApi = new WeltaZo.Carriers.Gso.RequestInvoker(account);
            GsoRatesAndTransitResponse gsoTransitResponse = gsoApi.GetRatesAndTransitTimes(gsoTransitRequest);

            if (gsoTransitResponse == null)
            {
                throw new GsoWebServiceRuleException("No response from WebService");
            }
            else if (gsoTransitResponse.ErrorDetail != null && gsoTransitResponse.ErrorDetail.Length > 0)
            {
                StringBuilder errorDescription = new StringBuilder();
                foreach (var item in gsoTransitResponse.ErrorDetail)
                {
                    errorDescription.AppendLine(item.ErrorDescription);
                }
                throw new GsoWebServiceRuleException(errorDescription.ToString());
            }
            else if (gsoTransitResponse.StatusCode == 400)
            {
                if (gsoTransitResponse.AuthenticationResultCode == 0)
                {
                    throw new GsoWebServiceRuleException("Invalid GSO credentials");
                }
                else if (gsoTransitResponse.AuthenticationResultCode == 1)
                {
                    throw new GsoWebServiceRuleException("Invalid GSO credentials");
                }
                else if (gsoTransitResponse.AuthenticationResultCode == 2)
                {
                    throw new GsoWebServiceRuleException("GSO credentials have expired");
                }
                else if (gsoTransitResponse.AuthenticationResultCode == 3)
                {
                    throw new GsoWebServiceRuleException("Invalid GSO credentials");
                }
            }

            if (gsoTransitResponse.StatusCode == 401)
            {
                throw new GsoWebServiceRuleException("Unauthorized");
            }
            else if (gsoTransitResponse.StatusCode == 500)
            {
                // Only this 500 path raises a fault exception; the other paths here raise rule
                // exceptions.
                throw new GsoWebServiceFaultException("Internal Server Error");
            }

            if (gsoTransitResponse.DeliveryServiceTypes == null || gsoTransitResponse.DeliveryServiceTypes.Length == 0)
            {
                throw new GsoServiceNotAvailableException();
            }

            // The response can list several services. Only an exact, case-sensitive match on the
            // requested code is used; no match means the service is unavailable.
            var deliveryServiceType = gsoTransitResponse.DeliveryServiceTypes.FirstOrDefault(x => x.ServiceCode.Equals(serviceTypeCode));

            if (deliveryServiceType == null)
            {
                throw new GsoServiceNotAvailableException();
            }
            return new GsoRatesAndTransitResult
            {
                TransportationAmount = deliveryServiceType.ShipmentCharges.TotalCharge,
                Zone = (App.Shipping.Support.ShipmentHelpers.ParseInt(gsoTransitResponse.DeliveryZone) ?? 0),
                Units = units
            };
        }

        public void GetTransitTime()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns 0 for null or non-numeric input instead of throwing.
        /// </summary>
        private static int ConvertToInt(string value)
        {
            int outValue = 0;
            if (int.TryParse(value, out outValue))
            {
                return outValue;
            }
            return 0;
        }
    }
}
