using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carriers.Del.Api
{
    /// <summary>
    /// The DEL carrier's order API: JSON orders to the endpoint of the account's transaction mode
    /// (appSettings DelApiUrl for production, DelApiTestUrl otherwise).
    /// </summary>
    internal class DelApiClient
    {
        private readonly string baseUrl;

        public DelApiClient(AccountType transactionMode)
        {
            baseUrl = (ConfigurationManager.AppSettings[transactionMode == AccountType.Production ? "DelApiUrl" : "DelApiTestUrl"] ?? string.Empty).TrimEnd('/');
        }

        public OrderResponse CreateOrder(OrderRequest request)
        {
            return Send<OrderResponse>("POST", "orders", request);
        }

        public OrderDetail GetOrder(string orderId)
        {
            return Send<OrderDetail>("GET", "orders/" + Uri.EscapeDataString(orderId), null);
        }

        public OrderStatus GetOrderStatus(string orderId)
        {
            return Send<OrderStatus>("GET", "orders/" + Uri.EscapeDataString(orderId) + "/status", null);
        }

        public void CancelOrder(string orderId)
        {
            Send<object>("POST", "orders/" + Uri.EscapeDataString(orderId) + "/cancel", null);
        }

        /// <summary>A refusal of the carrier (an error status) throws with its text.</summary>
        private T Send<T>(string method, string path, object body)
        {
            var http = (HttpWebRequest)WebRequest.Create(baseUrl + "/" + path);
            http.Method = method;
            http.Accept = "application/json";
            if (body != null)
            {
                http.ContentType = "application/json";
                byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
                using (var stream = http.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            try
            {
                using (var response = http.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    return JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
                }
            }
            catch (WebException e) when (e.Response != null)
            {
                using (var reader = new StreamReader(e.Response.GetResponseStream()))
                {
                    throw new Delivery.DeliveryFaultException(reader.ReadToEnd());
                }
            }
        }
    }

    /// <summary>The webhook addresses the carrier reports order changes to (appSettings DelWebhookUrl, DelWebhookTestUrl).</summary>
    internal static class DelEndpoints
    {
        public static Uri WebhookUrl
        {
            get { return ToUri(ConfigurationManager.AppSettings["DelWebhookUrl"]); }
        }

        public static Uri TestWebhookUrl
        {
            get { return ToUri(ConfigurationManager.AppSettings["DelWebhookTestUrl"]); }
        }

        private static Uri ToUri(string value)
        {
            return string.IsNullOrEmpty(value) ? null : new Uri(value);
        }
    }

    internal class OrderRequest
    {
        public PickupAddress PickupAddress { get; set; }
        public PickupContactInfo PickupContactInfo { get; set; }
        public string PickupNotes { get; set; }
        public DropoffAddress DropoffAddress { get; set; }
        public DropoffContactInfo DropoffContactInfo { get; set; }
        public string DropoffNotes { get; set; }
        public string ReadyAt { get; set; }
        public string ReferenceNumber1 { get; set; }
        public string ReferenceNumber2 { get; set; }
        public bool RequireIdentityValidation { get; set; }
        public bool RequireIdentityValidationOnPickup { get; set; }
        public string Notes { get; set; }
        public string ServiceLevelId { get; set; }
        public int NumberOfPieces { get; set; }
        public double Weight { get; set; }
        public string VehicleTypeId { get; set; }
        public string WebhookUrl { get; set; }
        public List<string> AttributeIds { get; set; }
        public List<ExtraFee> ExtraFees { get; set; }
        public List<Item> Items { get; set; }
    }

    internal class OrderResponse
    {
        public string orderId { get; set; }
    }

    internal class OrderStatus
    {
        public string status { get; set; }
    }
}
