using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using bNP;
using Newtonsoft.Json;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Carriers.Pbi.Api
{
    /// <summary>
    /// The shipping API of the PBI carrier: rates, shipments and their void, closeouts (manifests)
    /// and container labels. Its address and client credentials are the application settings
    /// PbiApiUrl, PbiApiKey and PbiApiSecret (PbiTestApiUrl, PbiTestApiKey, PbiTestApiSecret in Test
    /// mode); it takes a bearer token from the address's oauth/token with the key and secret.
    /// </summary>
    internal class PbiApiClient
    {
        private static readonly ConcurrentDictionary<string, Tuple<string, DateTime>> Tokens = new ConcurrentDictionary<string, Tuple<string, DateTime>>();

        private readonly string prefix;

        public PbiApiClient(AccountType mode)
        {
            this.prefix = mode == AccountType.Test ? "PbiTest" : "Pbi";
        }

        public Ship.Response.ShipmentResponse Rate(Rate.Request.RateRequest request, string transactionId, string ratePlan, string integratorCarrierId)
        {
            return this.Send<Ship.Response.ShipmentResponse>(HttpMethod.Post, "v1/rates", request, transactionId, ratePlan, integratorCarrierId);
        }

        public Ship.Response.ShipmentResponse Ship(Ship.Request.ShipmentRequest request, string transactionId, string ratePlan, string integratorCarrierId)
        {
            return this.Send<Ship.Response.ShipmentResponse>(HttpMethod.Post, "v1/shipments", request, transactionId, ratePlan, integratorCarrierId);
        }

        public Ship.Response.VoidResponse Void(string shipmentId, string transactionId)
        {
            return this.Send<Ship.Response.VoidResponse>(HttpMethod.Delete, "v1/shipments/" + Uri.EscapeDataString(shipmentId), null, transactionId, null, null);
        }

        public Closeout.Response.CloseoutResponse Closeout(Closeout.Request.CloseoutRequest request, string transactionId)
        {
            return this.Send<Closeout.Response.CloseoutResponse>(HttpMethod.Post, "v1/manifests", request, transactionId, null, null);
        }

        public ContainerLabel.Response.ContainerLabelResponse ContainerLabel(ContainerLabel.Request.ContainerLabelRequest request, string transactionId)
        {
            return this.Send<ContainerLabel.Response.ContainerLabelResponse>(HttpMethod.Post, "v1/container-labels", request, transactionId, null, null);
        }

        private string Setting(string name)
        {
            return ConfigurationManager.AppSettings[this.prefix + name];
        }

        private Uri BaseAddress
        {
            get
            {
                string url = this.Setting("ApiUrl");
                if (string.IsNullOrEmpty(url))
                {
                    throw new CarrierModuleException("The PBI API address (" + this.prefix + "ApiUrl) is not set");
                }
                return new Uri(url.EndsWith("/") ? url : url + "/");
            }
        }

        private string GetToken(HttpClient client)
        {
            Tuple<string, DateTime> cached;
            if (Tokens.TryGetValue(this.prefix, out cached) && cached.Item2 > DateTime.Now)
            {
                return cached.Item1;
            }
            using (var message = new HttpRequestMessage(HttpMethod.Post, "oauth/token"))
            {
                message.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(this.Setting("ApiKey") + ":" + this.Setting("ApiSecret"))));
                message.Content = new FormUrlEncodedContent(new[] { new System.Collections.Generic.KeyValuePair<string, string>("grant_type", "client_credentials") });
                var token = JsonConvert.DeserializeAnonymousType(this.Read(client, message), new { access_token = string.Empty, expires_in = 0 });
                if (token == null || string.IsNullOrEmpty(token.access_token))
                {
                    throw new PbiRuleException("The PBI API gave no access token");
                }
                Tokens[this.prefix] = Tuple.Create(token.access_token, DateTime.Now.AddSeconds(Math.Max(0, token.expires_in - 60)));
                return token.access_token;
            }
        }

        private T Send<T>(HttpMethod method, string path, object body, string transactionId, string ratePlan, string integratorCarrierId) where T : class
        {
            using (var client = new HttpClient { BaseAddress = this.BaseAddress })
            using (var message = new HttpRequestMessage(method, path))
            {
                message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", this.GetToken(client));
                message.Headers.Add("X-PB-TransactionId", transactionId);
                if (!string.IsNullOrEmpty(ratePlan)) { message.Headers.Add("X-PB-Shipper-Rate-Plan", ratePlan); }
                if (!string.IsNullOrEmpty(integratorCarrierId)) { message.Headers.Add("X-PB-Integrator-CarrierId", integratorCarrierId); }
                if (body != null)
                {
                    message.Content = new StringContent(JsonConvert.SerializeObject(body, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }), Encoding.UTF8, "application/json");
                }
                string text = this.Read(client, message);
                return string.IsNullOrEmpty(text) ? null : JsonConvert.DeserializeObject<T>(text);
            }
        }

        /// <summary>
        /// The answer's text; a refusal of the carrier becomes a rule exception with its text, a
        /// failure to reach it a fault.
        /// </summary>
        private string Read(HttpClient client, HttpRequestMessage message)
        {
            HttpResponseMessage response;
            try
            {
                response = Task.Run(() => client.SendAsync(message)).Result;
            }
            catch (AggregateException ex)
            {
                throw new WeltaZoFaultException(ex.InnerException.Message, 900, ex.InnerException);
            }
            using (response)
            {
                string text = Task.Run(() => response.Content.ReadAsStringAsync()).Result;
                if (!response.IsSuccessStatusCode)
                {
                    throw new PbiRuleException(string.IsNullOrEmpty(text) ? response.ReasonPhrase : text);
                }
                return text;
            }
        }
    }
}
