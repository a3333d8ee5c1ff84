/*
 * Sends authenticated requests to the POS API and turns the responses into typed results. Send
 * picks a bearer token for the ServiceAction through GetToken and IsRateHolderMerchant. It sends
 * on one of two static HttpClient instances chosen by account mode, then deserializes JSON, or for
 * multipart bodies rebuilds one JSON object from the parts in TryParseMultipart. Failed statuses
 * become PosApiException, and a 401 also clears the cached access token for the mode. Cancelled or
 * timed-out sends become PosCarrierTimeoutException, and calls slower than a configured threshold
 * are logged.
 */
using WeltaZo.Carriers.Pos.Api.ResponseModels;
using WeltaZo.Integration.DataObjects.Management;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace bJR
{
	internal class PosApiClient
	{
		/// <summary>
		/// Static, so one instance is shared across the process. It is created on first use and
		/// then kept, so its BaseAddress and Timeout come from whichever apiInfo created it first.
		/// </summary>
		private static HttpClient productionClient;
		private static HttpClient testClient;
		private readonly UspsApiInfo apiInfo;

		public PosApiClient(AccountType mode)
		{
			apiInfo = new UspsApiInfo(mode);
		}

		public PosApiClient(UspsApiInfo uspsApiInfo)
		{
			apiInfo = uspsApiInfo;
		}

		/// <summary>
		/// Blocks the caller until the response body is read. A successful DELETE for Void returns
		/// default(T) because no body is parsed. posAccountProperties only affects the three rate
		/// actions, where it can switch the call to the merchant token.
		/// </summary>
		public T Send<T>(HttpRequestMessage requestMessage, ServiceAction action, bool addReturnLabel = false, PosAccountProperties posAccountProperties = null)
		{
			try
			{
				TimeSpan timeSpan;
				// Start point for the elapsed time taken after the body is read, so the logged
				// duration covers the send and the body read but not deserialization.
				var dateTime = DateTime.Now.Ticks;
				var result = default(T);

				var token = GetToken(action, apiInfo, IsRateHolderMerchant(apiInfo, posAccountProperties));
				requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
				var client = GetClient();
				// The async send runs on the thread pool and is waited on, so its exceptions
				// arrive wrapped in AggregateException, which the catch below handles.
				var response = Task.Run(() => client.SendAsync(requestMessage));
				response.Wait();

				using (var responseMessage = response.Result)
				{
					var responseString = Task.Run(() => responseMessage.Content.ReadAsStringAsync());
					responseString.Wait();
					timeSpan = new TimeSpan(DateTime.Now.Ticks - dateTime);

					if (responseMessage.IsSuccessStatusCode)
					{
						if (requestMessage.Method == HttpMethod.Delete && action == ServiceAction.Void)
						{
							return result;
						}

						// Label and SCAN form responses arrive as multipart. The boundary
						// parameter gets a "--" prefix because that is how the delimiter appears
						// in the body.
						if (responseMessage.Content.Headers.ContentType.MediaType.Contains("multipart"))
						{
							var boundary = responseMessage.Content.Headers.ContentType.Parameters.First(p => p.Name.Equals("boundary", StringComparison.OrdinalIgnoreCase)).Value;
							boundary = "--" + boundary;
							Exception error;
							if (!this.TryParseMultipart(responseString.Result, action, addReturnLabel, boundary, out result, out error))
							{
								throw new WeltaZo.Carriers.Pos.PosApiException("Unable to deserialize POS  response", error);
							}
						}
						else
						{
							Exception error;
							if (!WeltaZo.Common.Serialization.JsonSerialization.TryDeserialize(responseString.Result, out result, out error))
							{
								throw new WeltaZo.Carriers.Pos.PosApiException("Unable to deserialize POS  response", error);
							}
						}
					}
					else
					{
						// A 401 drops the cached access token for this mode so the next call
						// fetches a new one; this call still throws the generic status error
						// below.
						if (responseMessage.StatusCode == HttpStatusCode.Unauthorized)
						{
							WeltaZo.Carriers.Pos.Api.OAuth.TokenService.Instance.ClearAccessToken(apiInfo.Mode);
						}
						else
						{
							ErrorResponse errorResponse;
							Exception error;
							// An error body that parses and has an Error object is thrown with its
							// details. Otherwise the code falls through to the status code and
							// reason phrase.
							if (WeltaZo.Common.Serialization.JsonSerialization.TryDeserialize(responseString.Result, out errorResponse, out error) && errorResponse.Error != null)
							{
								throw new WeltaZo.Carriers.Pos.PosApiException(errorResponse);
							}
						}

						throw new WeltaZo.Carriers.Pos.PosApiException("POS Api transaction failed. " + ((int)responseMessage.StatusCode) + " " + responseMessage.ReasonPhrase);
					}
				}

				// Failures while logging are swallowed so they cannot change the outcome of a
				// successful call.
				try
				{
					var millisecondThreshold = apiInfo.TimeTakenLogThreshold;

					// A threshold of zero or less turns logging off. With a threshold of 2000 and
					// a 2500 ms call, one line is written with the timestamp, an empty field, the
					// action name and 2500.
					if (millisecondThreshold > 0 && timeSpan.TotalMilliseconds > millisecondThreshold)
					{
						UspsTimeTakenLogger.WriteLog(string.Format("{0:s}, {1}, {2}, {3:###0}", DateTime.Now, string.Empty,
						                    string.Format("{0}", action), timeSpan.TotalMilliseconds));
					}
				}
				catch
				{
				}

				return result;
			}
			catch (WebException e)
			{
				if (e.Status == WebExceptionStatus.Timeout)
				{
					throw new UspsPosExceptions.PosCarrierTimeoutException();
				}

				throw;
			}
			catch (AggregateException e)
			{
				// An HttpClient timeout shows up as a TaskCanceledException inside the
				// AggregateException from Wait, so that case is reported as a carrier timeout.
				if (e.InnerExceptions.Any(x => x is TaskCanceledException))
				{
					throw new UspsPosExceptions.PosCarrierTimeoutException();
				}

				throw;
			}
		}

		/// <summary>
		/// Does not throw: any failure, including its own PosApiException, is returned as false
		/// with conversionError set and result left at default.
		/// </summary>
		private bool TryParseMultipart<T>(string content, ServiceAction action, bool includeReturnLabel, string boundary, out T result, out Exception conversionError)
		{
			try
			{
				conversionError = null;

				var jsonMetadataString = "";
				var content1 = "";
				var labelImageTypeString = "";
				var returnLabelString = "";

				// The chosen name is both the part name searched for and the JSON property that
				// the image is stored under. Actions without images are rejected.
				switch (action)
				{
					case ServiceAction.DomesticLabel:
					case ServiceAction.InternationalLabel:
					case ServiceAction.DomesticReturnLabel:
						labelImageTypeString = "LabelImage";
						break;
					case ServiceAction.SCANForm:
						labelImageTypeString = "SCANFormImage";
						break;
					default:
						throw new WeltaZo.Carriers.Pos.PosApiException("Unable to deserialize POS  response",
										  new Exception("Invalid action"));
				}

				// Splits the body on the boundary. The segment after the final delimiter starts
				// with "--" and is skipped below.
				var lines = content.Split(new[] { boundary }, StringSplitOptions.RemoveEmptyEntries);

				foreach (var line in lines)
				{
					if (!line.StartsWith("--"))
					{
						var labelCollection = line.Split(new[] { Environment.NewLine },
														 StringSplitOptions.RemoveEmptyEntries);

						// The metadata JSON is taken as the first line of its part that starts
						// with "{", so that JSON must sit on a single line.
						if (labelCollection.Any(x => x.IndexOf("labelMetadata", StringComparison.OrdinalIgnoreCase) >= 0))
						{
							jsonMetadataString =
								labelCollection.Where(x => x.StartsWith("{")).First().ToString();
						}

						var labelImageSearch = "name=\"" + labelImageTypeString + "\"";

						if (labelCollection.Any(x => x.IndexOf(labelImageSearch, StringComparison.OrdinalIgnoreCase) >= 0))
						{
							// The image is taken as the last line of its part, the text that
							// follows the part headers.
							content1 = labelCollection.Last().ToString();
						}
						if (labelCollection.Any(x => x.IndexOf("name=\"returnLabelImage\"", StringComparison.OrdinalIgnoreCase) >= 0))
						{
							returnLabelString = labelCollection.Last().ToString();
						}
					}
				}

				// Metadata is required, plus at least one of the main image or the return image.
				if (String.IsNullOrEmpty(jsonMetadataString) || (String.IsNullOrEmpty(content1) && String.IsNullOrEmpty(returnLabelString)))
				{
					throw new WeltaZo.Carriers.Pos.PosApiException("Unable to deserialize POS  response", new Exception("Can not read json in response."));
				}

				// With addReturnLabel, the return image text is appended to the main image. A
				// return-label action with no main image uses the return image alone.
				if (includeReturnLabel && !String.IsNullOrEmpty(returnLabelString))
				{
					content1 += returnLabelString;
				}
				else if (action == ServiceAction.DomesticReturnLabel && String.IsNullOrEmpty(content1) && !String.IsNullOrEmpty(returnLabelString))
				{
					content1 = returnLabelString;
				}

				// Injects the image as the first property by replacing the opening brace of the
				// metadata: metadata {"a":1} with image XYZ becomes {"LabelImage":"XYZ","a":1}.
				jsonMetadataString = "{\"" + labelImageTypeString + "\":\"" + content1 + "\"," + jsonMetadataString.Substring(1);

				if (!WeltaZo.Common.Serialization.JsonSerialization.TryDeserialize(jsonMetadataString, out result, out conversionError))
				{
					throw new WeltaZo.Carriers.Pos.PosApiException("Unable to deserialize POS  response", conversionError);
				}

				return true;
			}
			catch (Exception e)
			{
				result = default(T);
				conversionError = e;
				return false;
			}
		}

		/// <summary>
		/// Lazily creates and caches one client per mode group: Production_By_DEVELOPER uses
		/// productionClient, and every other mode shares testClient. Cookies are off, and requests
		/// pass through UspsPosClientLoggingHandler.
		/// </summary>
		private HttpClient GetClient()
		{
			if (apiInfo.Mode == AccountType.Production_By_DEVELOPER)
			{
				if (productionClient == null)
				{
					var httpClientHandler = new HttpClientHandler { UseCookies = false };

					productionClient = new HttpClient(new UspsPosClientLoggingHandler(httpClientHandler))
						  {
							  BaseAddress = apiInfo.BaseUri,
							  Timeout = TimeSpan.FromMilliseconds(apiInfo.TimeoutMilliseconds)
						  };

					productionClient.DefaultRequestHeaders.Add("Accept", "application/json");
					productionClient.DefaultRequestHeaders.Add("Cache-Control", "no-cache");
				}

				return productionClient;
			}

			if (testClient == null)
			{
				var httpClientHandler = new HttpClientHandler { UseCookies = false };

				testClient = new HttpClient(new UspsPosClientLoggingHandler(httpClientHandler))
					  {
						  BaseAddress = apiInfo.BaseUri,
						  Timeout = TimeSpan.FromMilliseconds(apiInfo.TimeoutMilliseconds)
					  };
				testClient.DefaultRequestHeaders.Add("Accept", "application/json");
				testClient.DefaultRequestHeaders.Add("Cache-Control", "no-cache");
			}

			return testClient;
		}

		/// <summary>
		/// Rate actions use the merchant token only for a rate holder merchant, payment
		/// authorization always uses it, and the label, SCAN form and void actions use the access
		/// token. A value outside the listed cases throws.
		/// </summary>
		private string GetToken(ServiceAction action, UspsApiInfo uspsApiInfo, bool isRateHolderMerchant)
		{
			switch (action)
			{
				case ServiceAction.DomesticBaseRate:
				case ServiceAction.InternationalRate:
				case ServiceAction.ExtraServiceRate:
					if (isRateHolderMerchant)
					{
						return WeltaZo.Carriers.Pos.Api.OAuth.TokenService.Instance.GetMerchantToken(uspsApiInfo);
					}

					return WeltaZo.Carriers.Pos.Api.OAuth.TokenService.Instance.GetAccessToken(uspsApiInfo);
				case ServiceAction.PaymentAuthorization:
					return WeltaZo.Carriers.Pos.Api.OAuth.TokenService.Instance.GetMerchantToken(uspsApiInfo);
				case ServiceAction.DomesticLabel:
				case ServiceAction.InternationalLabel:
				case ServiceAction.SCANForm:
				case ServiceAction.Void:
				case ServiceAction.DomesticReturnLabel:
					return WeltaZo.Carriers.Pos.Api.OAuth.TokenService.Instance.GetAccessToken(uspsApiInfo);
				default:
					throw new WeltaZo.Carriers.Pos.PosApiException("Invalid action");
			}
		}

		/// <summary>
		/// True only when the properties list a RATE_HOLDER payment account whose number differs
		/// from the configured PaymentAccountNumber. Null properties or no such account give false.
		/// </summary>
		private bool IsRateHolderMerchant(UspsApiInfo uspsApiInfo, PosAccountProperties posAccountProperties)
		{
			if (posAccountProperties == null)
			{
				return false;
			}

			var paymentAccount = posAccountProperties.ApiPaymentAccounts.FirstOrDefault(x => x.Role == "RATE_HOLDER");

			if (paymentAccount == null)
			{
				return false;
			}

			return uspsApiInfo.PaymentAccountNumber != paymentAccount.AccountNumber;
		}

		public enum ServiceAction
		{
			DomesticBaseRate,
			InternationalRate,
			ExtraServiceRate,
			PaymentAuthorization,
			DomesticLabel,
			InternationalLabel,
			SCANForm,
			Void,
			DomesticReturnLabel
		}
	}
}
