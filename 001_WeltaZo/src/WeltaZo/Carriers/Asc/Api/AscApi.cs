using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carriers.Asc.Api
{
    /// <summary>
    /// The ASC carrier's package API: JSON requests posted to the endpoint of the account's
    /// transaction mode (appSettings AscApiUrl for production, AscApiTestUrl otherwise), each to
    /// its own operation path.
    /// </summary>
    internal class AscShipClient
    {
        private readonly string baseUrl;

        public AscShipClient(AccountType transactionMode)
        {
            baseUrl = (ConfigurationManager.AppSettings[transactionMode == AccountType.Prod ? "AscApiUrl" : "AscApiTestUrl"] ?? string.Empty).TrimEnd('/');
        }

        public PackageResponse GetPackage(PackageRequest request)
        {
            return Post<PackageResponse>("package", request, null);
        }

        /// <summary>The rates of a package; the request id goes along in the RequestId header.</summary>
        public PackageRateResponse GetRate(RateRequest request, string requestId)
        {
            return Post<PackageRateResponse>("rate", request, requestId);
        }

        public CloseDispatchResponse CloseDispatch(CloseDispatchRequest request)
        {
            return Post<CloseDispatchResponse>("closedispatch", request, null);
        }

        /// <summary>Deletes a shipped package; a refusal throws.</summary>
        public void DeletePackage(DeleteRequest request)
        {
            var response = Post<ApiResponse>("delete", request, null);
            if (response == null || response.ResponseStatus == null || response.ResponseStatus.ResponseStatusCode < 200 || response.ResponseStatus.ResponseStatusCode > 299)
            {
                throw new WeltaZo.Integration.Exceptions.WeltaZoInstructionException("Delete package failed " + (response == null || response.ResponseStatus == null ? string.Empty : response.ResponseStatus.ResponseStatusMessage), 900);
            }
        }

        private T Post<T>(string operation, object request, string requestId)
        {
            var http = (HttpWebRequest)WebRequest.Create(baseUrl + "/" + operation);
            http.Method = "POST";
            http.ContentType = "application/json";
            if (requestId != null)
            {
                http.Headers["RequestId"] = requestId;
            }
            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(request));
            using (var stream = http.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)http.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
            }
        }
    }

    internal class ResponseStatus
    {
        public int ResponseStatusCode { get; set; }
        public string ResponseStatusMessage { get; set; }
    }

    internal class ApiResponse
    {
        public ResponseStatus ResponseStatus { get; set; }
    }

    internal class RateRequest
    {
        public string AccountNumber { get; set; }
        public string SubaccountNumber { get; set; }
        public string ProcessingLocation { get; set; }
        public string ProductCode { get; set; }
        public string RecipientCountryCode { get; set; }
        public string RecipientPostalCode { get; set; }
        public decimal TotalPackageWeight { get; set; }
        public string WeightUnit { get; set; }
        public decimal DimLength { get; set; }
        public decimal DimWidth { get; set; }
        public decimal DimHeight { get; set; }
        public string DimUnit { get; set; }
    }

    internal class ShippingRate
    {
        public decimal Rate { get; set; }
    }

    internal class PackageRateResponse : ApiResponse
    {
        public List<ShippingRate> ShippingRates { get; set; }
    }

    internal class CloseDispatchRequest
    {
        public string AccountNumber { get; set; }
        public string SubAccountNumber { get; set; }
        public List<string> DispatchNumber { get; set; }
    }

    internal class CloseDispatchResponse : ApiResponse
    {
    }

    internal class DeleteRequest
    {
        public string AccountNumber { get; set; }
        public string SubaccountNumber { get; set; }
        public string PackageID { get; set; }
    }

    internal class Item
    {
        public string Sku { get; set; }
        public string ItemDescription { get; set; }
        public decimal Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal UnitWeight { get; set; }
        public string HtsNumber { get; set; }
        public string CountryOfOrigin { get; set; }
    }

    internal class ContactInfo
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Number { get; set; }
    }

    internal class PackageRequest
    {
        public string AccountNumber { get; set; }
        public string SubAccountNumber { get; set; }
        public string ProcessingLocation { get; set; }
        public string ProductCode { get; set; }
        public string PackageID { get; set; }
        public string OrderNumber { get; set; }
        public string DispatchNumber { get; set; }
        public string LabelType { get; set; }
        public bool IncludeRate { get; set; }
        public string ContentType { get; set; }
        public string CurrencyType { get; set; }
        public string PackageContentDescription { get; set; }
        public decimal TotalPackageValue { get; set; }
        public decimal TotalPackageWeight { get; set; }
        public string WeightUnit { get; set; }
        public decimal DimLength { get; set; }
        public decimal DimWidth { get; set; }
        public decimal DimHeight { get; set; }
        public string DimUnit { get; set; }
        public string CustomerReferenceNumber1 { get; set; }
        public string CustomerReferenceNumber2 { get; set; }
        public string CustomerReferenceNumber3 { get; set; }
        public string VatNumber { get; set; }
        public List<Item> Items { get; set; }
        public string RecipientFirstName { get; set; }
        public string RecipientLastName { get; set; }
        public string RecipientBusinessName { get; set; }
        public string RecipientAddressLine1 { get; set; }
        public string RecipientAddressLine2 { get; set; }
        public string RecipientAddressLine3 { get; set; }
        public string RecipientCity { get; set; }
        public string RecipientProvince { get; set; }
        public string RecipientPostalCode { get; set; }
        public string RecipientCountryCode { get; set; }
        public string RecipientPhone { get; set; }
        public string RecipientEmail { get; set; }
        public string RecipientTaxID { get; set; }
        public string ReturnFirstName { get; set; }
        public string ReturnLastName { get; set; }
        public string ReturnCompanyName { get; set; }
        public string ReturnAddressLine1 { get; set; }
        public string ReturnAddressLine2 { get; set; }
        public string ReturnAddressLine3 { get; set; }
        public string ReturnCity { get; set; }
        public string ReturnProvince { get; set; }
        public string ReturnPostalCode { get; set; }
        public string ReturnCountryCode { get; set; }
        public string ReturnPhone { get; set; }
        public string ReturnEmail { get; set; }
    }

    internal class Label
    {
        public string Content { get; set; }
    }

    internal class PackageLabel
    {
        public List<Label> Labels { get; set; }
    }

    internal class PackageResponse : ApiResponse
    {
        public PackageLabel PackageLabel { get; set; }
    }
}
