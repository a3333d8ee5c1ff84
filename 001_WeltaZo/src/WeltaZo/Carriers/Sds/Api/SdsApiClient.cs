using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using App.Shipping.Sds;
using Newtonsoft.Json;
using WeltaZo.Carriers.Sds.Auth;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Carriers.Sds.Api
{
    /// <summary>
    /// The partner API of the same-day delivery carrier: rate estimates, orders and their
    /// cancellation, with the mode's bearer token. The API's address is the ShiptApiUrl setting
    /// (ShiptTestApiUrl in Test mode), by default the mode's audience.
    /// </summary>
    internal class SdsApiClient
    {
        private const string StagingApiUrl = "https://staging-partner-api.shipt.com/";
        private const string ProductionApiUrl = "https://partner-api.shipt.com/";

        private readonly AccountType mode;
        private readonly Uri baseAddress;

        public SdsApiClient(AccountType mode)
        {
            this.mode = mode;
            string url = new ShiptSettings(mode).ApiUrl;
            if (string.IsNullOrEmpty(url))
            {
                url = mode == AccountType.Test ? StagingApiUrl : ProductionApiUrl;
            }
            this.baseAddress = new Uri(url.EndsWith("/") ? url : url + "/");
        }

        public RateEstimateResponse GetRateEstimate(RateEstimateRequest request)
        {
            return this.Send<RateEstimateResponse>(HttpMethod.Post, "orders/estimate", request);
        }

        public OrderDetail CreateOrder(OrderRequest request)
        {
            return this.Send<OrderDetail>(HttpMethod.Post, "orders", request);
        }

        /// <summary>
        /// A refusal of the carrier (forbidden) is an instruction: the order is not this account's
        /// to cancel.
        /// </summary>
        public void CancelOrder(string orderId)
        {
            this.Send<object>(HttpMethod.Post, "orders/" + Uri.EscapeDataString(orderId) + "/cancel", null);
        }

        private T Send<T>(HttpMethod method, string path, object body) where T : class
        {
            using (var client = new HttpClient { BaseAddress = this.baseAddress, Timeout = TimeSpan.FromMilliseconds(ShiptSettings.TimeoutMilliseconds) })
            using (var message = new HttpRequestMessage(method, path))
            {
                message.Headers.Add("Authorization", "Bearer " + ShiptTokenCache.Instance.GetToken(this.mode));
                message.Headers.Add("Accept", "application/json");
                if (body != null)
                {
                    message.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                }

                HttpResponseMessage response;
                try
                {
                    response = Task.Run(() => client.SendAsync(message)).Result;
                }
                catch (AggregateException ex) when (ex.InnerException is TaskCanceledException)
                {
                    throw new ShiptCarrierTimeoutException();
                }
                catch (AggregateException ex)
                {
                    throw new ShiptFaultException(ex.InnerException.Message, ex.InnerException);
                }

                using (response)
                {
                    string text = Task.Run(() => response.Content.ReadAsStringAsync()).Result;
                    if (!response.IsSuccessStatusCode)
                    {
                        ErrorResponse error;
                        Exception ignored;
                        string reason = text.deserializeText(out error, out ignored) && error.Error != null ? error.Error.Message : response.ReasonPhrase;
                        if (response.StatusCode == HttpStatusCode.Forbidden)
                        {
                            throw new WeltaZoInstructionException(reason, 903);
                        }
                        if ((int)response.StatusCode >= 500)
                        {
                            throw new ShiptFaultException(reason);
                        }
                        throw new ShiptRuleException(reason);
                    }

                    if (typeof(T) == typeof(object))
                    {
                        return null;
                    }
                    T result;
                    Exception parseError;
                    if (!text.deserializeText(out result, out parseError))
                    {
                        throw new ShiptFaultException("Unable to read the carrier's response", parseError);
                    }
                    return result;
                }
            }
        }
    }
}
