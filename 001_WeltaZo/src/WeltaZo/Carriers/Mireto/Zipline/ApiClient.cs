using WeltaZo.Core;
using WeltaZo.Core.Utilities;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.FormattingStrategies;
#endif
using WeltaZo.Integration;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.ActivityLogging;
#endif
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Utility;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Security.AntiXss;

namespace WeltaZo.Carriers.Mireto.Zipline
{
  /// <summary>
  /// Client for the carrier's order API: fetches a bearer token, then creates, cancels and queries
  /// delivery orders, mapping HTTP failures to shipping, instruction or communication exceptions.
  /// </summary>
  internal class ApiClient
  {
    private readonly Credentials _credentials;

    /// <summary>
    /// Cache lifetime for the access token, in seconds; 3590 keeps a cached token ten seconds short
    /// of an hour.
    /// </summary>
    static readonly int secondsToExpire = 3590;
    /// <summary>
    /// Static, so every ApiClient instance in the process shares one cached token under this name.
    /// </summary>
    static readonly App.Shipping.Support.CacheKey key = new App.Shipping.Support.CacheKey("zipline.token");

    public ApiClient(Credentials credentials)
    {
      _credentials = credentials;
    }

    protected virtual string AccessToken
    {
      get
      {
        // Each read calls Token.Get with the shared key, GetToken as the loader and an expiry of
        // now plus secondsToExpire.
        return App.Shipping.Support.CacheAccessor.GetOrLoad<string>(key, new App.Shipping.Support.CacheAccessor.Load<string>(this.GetToken), DateTime.Now.AddSeconds(secondsToExpire));
      }
    }

    /// <summary>
    /// Requests a new access token with a GET that carries the client id and secret in the query
    /// string, and returns only the token string.
    /// </summary>
    protected virtual string GetToken(App.Shipping.Support.CacheKey key)
    {
      // Handle Json request
      string authUrl = this._credentials.ApiBaseUrl + "/oauth/accessToken?grant-type=authorization_code&client_id=" + this._credentials.ClientId + "&client_secret=" + this._credentials.ClientSecret;

      HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(authUrl);
      webRequest.ContentType = "application/json";
      webRequest.Accept = "application/json";
      webRequest.Timeout = MiretoUtilities.MiretoSettings.RequestTimeout;
      webRequest.Method = "GET";

      ActivityLogging.Log.Shipping(webRequest);

      try
      {
        using (WebResponse webResponse = webRequest.GetResponse())
        {
          if (webResponse != null)
          {
            // Handle Json response
            using (StreamReader sr = new StreamReader(webResponse.GetResponseStream()))
            {
              string json = sr.ReadToEnd();

              ActivityLogging.Log.Shipping(webResponse, json);

              JsonSerializerWithError serializer = new JsonSerializerWithError(json);
              if (serializer.Success<AccessTokenResponse>())
              {
                // success
                AccessTokenResponse response = serializer.Deserialize<AccessTokenResponse>();
                return response.AccessToken;
              }
              else
              {
                // deserialization error
                throw new MiretoUtilities.ShipperFaultException("Unable to deserialize response", serializer.Exception);
              }
            }
          }
        }

        // Reached only when GetResponse returned null, since every path inside the using block
        // either returns or throws.
        throw new MiretoUtilities.ShipperFaultException("No response from the server");

      }
      catch (WebException webEx)
      {
        // A timeout is rethrown as its own exception type before any response body is read.
        if (webEx.Status == WebExceptionStatus.Timeout)
        {
          throw new MiretoUtilities.CarrierTimeoutException();
        }


        if (webEx.Response != null)
        {
          // Disposing the error response releases the connection even when one of the throws below
          // leaves the block.
          using (webEx.Response)
          {
            HttpWebResponse httpResponse = webEx.Response as HttpWebResponse;

            if (httpResponse != null)
            {
              using (StreamReader sr = new StreamReader(webEx.Response.GetResponseStream()))
              {
                string json = sr.ReadToEnd().Trim();

                ActivityLogging.Log.Shipping(httpResponse, json);

                //Now you get the response object, which has error text property
                JsonSerializerWithError serializer = new JsonSerializerWithError(json);
                if (serializer.Success<AccessTokenError>())
                {
                  // Error response from the server could be deserialized successfully
                  AccessTokenError res = serializer.Deserialize<AccessTokenError>();
                  // This is a plain Exception rather than a CommunicationException, so callers
                  // that catch only the Core exception types will not catch it.
                  throw new Exception("Zipline authentication failed. " + res.Error);
                }
              }

              // Error response from the server could not be deserialized
              throw new MiretoUtilities.ShipperFaultException(string.Format("Zipline authentication failed. Server error (HTTP {0} {1}).", (int)httpResponse.StatusCode, httpResponse.StatusDescription));
            }
          }
        }

        // No response from the server
        throw new MiretoUtilities.ShipperFaultException(string.Format("Zipline authentication failed. Server error (HTTP WebException: {0}).", webEx.Message));
      }
    }

    /// <summary>
    /// Builds an order request from the shipment, the site it ships from and the package, then
    /// posts it; returns the carrier's response.
    /// </summary>
    public virtual OrderResponse CreateOrder(Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, string fromStoreNumber, string transId)
    {
      var shipSite = at.dD.dK.eA(shipment.SiteName);
      var reference = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);
      var request = new OrderRequest()
      {
        OrderNumber = shipment.OrderNumber,
        CallbackUrl = _credentials.CallbackUrl,
        Customer = new Customer()
        {
          ContactName = shipment.ShipmentInfo.ShipToAddress.ContactName,
          CompanyName = shipment.ShipmentInfo.ShipToAddress.CompanyName,
          PhoneNumber = at.pr.pQ(shipment.ShipmentInfo.ShipToAddress.PhoneNumber).pG,
          Email = shipment.ShipmentInfo.ShipToAddress.EmailAddress,
          Address = new Address()
          {
            Line1 = shipment.ShipmentInfo.ShipToAddress.AddressLine1,
            Line2 = shipment.ShipmentInfo.ShipToAddress.AddressLine2,
            City = shipment.ShipmentInfo.ShipToAddress.City,
            State = shipment.ShipmentInfo.ShipToAddress.State,
            Zipcode = shipment.ShipmentInfo.ShipToAddress.PostalCode
          }
        },
        Package = new Package()
        {
          Height = package.Length,
          Width = package.Width,
          Depth = package.Height,
          Weight = (double)package.ActualWeight
        },
        Store = new Store()
        {
          Name = shipSite.SiteName,
          Code = string.IsNullOrEmpty(fromStoreNumber) ? shipSite.SiteName : fromStoreNumber,
          Address = new Address()
          {
            Line1 = shipSite.SiteAddress.AddressLine1,
            Line2 = shipSite.SiteAddress.AddressLine2,
            City = shipSite.SiteAddress.City,
            State = shipSite.SiteAddress.State,
            Zipcode = shipSite.SiteAddress.PostalCode
          },
          PhoneNumber = shipSite.SiteAddress.PhoneNumber,
        },
        IsCustomerPresenceRequired = reference.ContainsName("Adult Signature Required") || reference.ContainsName("Direct Signature Required"),
        IsVisibleToDriver = true,
        PodRequirements = new PodRequirements()
        {
          Signature = reference.ContainsName("Adult Signature Required") || reference.ContainsName("Direct Signature Required") || reference.ContainsName("Indirect Signature Required"),
          Picture = reference.ContainsName("Picture of Delivery Required")
        }
      };
      // Optional reference entries fill extra fields; a missing title leaves that field at its
      // default.
      var productDetails = reference.FindByName("Product Detail");
      if (productDetails != null)
      {
        request.Package.SKU = productDetails.FirstValue;
        request.Package.Name = productDetails.ThirdValue;
        request.Package.Price = (double)App.Shipping.Support.ShipmentHelpers.ft(productDetails.SecondValue);
      };
      var deliveryInstructions = reference.FindByName("Delivery Instructions");
      if (deliveryInstructions != null)
      {
        request.Customer.Comments = deliveryInstructions.SecondValue;
      };
      var pickupInstructions = reference.FindByName("Pickup Instructions");
      if (pickupInstructions != null)
      {
        request.Store.Code = pickupInstructions.SecondValue;
      };
      return CreateOrder(request, transId);
    }

    /// <summary>
    /// Posts the serialized order with the cached bearer token; a missing Payload counts as a
    /// failure even after HTTP success.
    /// </summary>
    protected virtual OrderResponse CreateOrder(OrderRequest request, string transId)
    {
      try
      {
        var webRequest = (HttpWebRequest)WebRequest.Create(this._credentials.ApiBaseUrl + "/orders/create");
        webRequest.Method = "POST";
        webRequest.Accept = "application/json";
        webRequest.ContentType = "application/json";
        webRequest.Headers.Add("Authorization", "Bearer " + this.AccessToken);
        webRequest.Headers.Add("Cache-Control", "no-cache");
        webRequest.Timeout = MiretoUtilities.MiretoSettings.RequestTimeout;

        
        DataContractJsonSerializerWithError jsonSerializer = new DataContractJsonSerializerWithError(typeof(OrderRequest));
        // The body is written before GetResponse is called, because the request stream has to be
        // filled first.
        jsonSerializer.WriteObject(webRequest.GetRequestStream(), request);

        // When serialization fails, the raw data is logged in place of the serialized form.
        ActivityLogging.Log.Shipping(webRequest, jsonSerializer.Success ? jsonSerializer.SerializedData : jsonSerializer.SerializedRawData);

        long startTime = DateTime.Now.Ticks;
        OrderResponse response = GetResponseObject<OrderResponse>(webRequest);
        var orderTime = new TimeSpan(DateTime.Now.Ticks - startTime);

        // Log Execution if there is an applicable log value entry
        try
        {
          var dispatchLogValue = MiretoUtilities.MiretoSettings.TimeTakenLogThreshold;
          // A setting of zero or less turns off the slow-call log; for example, with 2000 a call
          // taking 2500 ms writes one line.
          if ((dispatchLogValue > 0) && (orderTime.TotalMilliseconds > dispatchLogValue))
          {
            MiretoUtilities.MiretoTimeTakenLogger.WriteLogMessage(string.Format("{0:s}, {1}, {2}, {3:###0}", DateTime.Now, transId, "orders/create", orderTime.TotalMilliseconds));
          }
        }
        catch
        { }

        if (response.Payload == null)
        {
          throw new MiretoUtilities.ShipperFaultException("Invalid orders/create response");
        }

        return response;
      }
      catch (System.Net.WebException webEx)
      {
        // The handler always throws, so the throw at the end of the method only runs if it were to
        // return.
        RequestExceptionHandler(ClientOperation.Ship, webEx);
      }
      catch (Exception ex)
      {
        throw new MiretoUtilities.ShipperFaultException("Failed to create delivery", ex);
      }

      throw new MiretoUtilities.ShipperFaultException(MessageManager.GetMessage(MessageKeys.Exceptions.UnexpectedException, string.Empty));
    }

    /// <summary>
    /// Cancels an order by id with an empty-body PUT; the id is URL-encoded into the path.
    /// </summary>
    public virtual CancelResponse CancelOrder(string id, string transId)
    {
      try
      {
        var webRequest = (HttpWebRequest)WebRequest.Create(this._credentials.ApiBaseUrl + "/orders/" + AntiXssEncoder.UrlEncode(id) + "/cancel");
        webRequest.Method = "PUT";
        webRequest.Accept = "application/json";
        webRequest.ContentType = "application/json";
        webRequest.Headers.Add("Authorization", "Bearer " + this.AccessToken);
        webRequest.Headers.Add("Cache-Control", "no-cache");
        // ContentLength is set to zero because the PUT carries no body.
        webRequest.ContentLength = 0;
        webRequest.Timeout = MiretoUtilities.MiretoSettings.RequestTimeout;

        ActivityLogging.Log.Shipping(webRequest);

        long startTime = DateTime.Now.Ticks;
        CancelResponse response = GetResponseObject<CancelResponse>(webRequest);
        var cancelTime = new TimeSpan(DateTime.Now.Ticks - startTime);

        // Log Execution if there is an applicable log value entry
        try
        {
          var dispatchLogValue = MiretoUtilities.MiretoSettings.TimeTakenLogThreshold;
          if ((dispatchLogValue > 0) && (cancelTime.TotalMilliseconds > dispatchLogValue))
          {
            MiretoUtilities.MiretoTimeTakenLogger.WriteLogMessage(string.Format("{0:s}, {1}, {2}, {3:###0}", DateTime.Now, transId, "orders/cancel", cancelTime.TotalMilliseconds));
          }
        }
        catch
        { }

        return response;
      }
      catch (System.Net.WebException webEx)
      {
        RequestExceptionHandler(ClientOperation.Void, webEx);
      }
      catch (Exception ex)
      {
        throw new MiretoUtilities.ShipperFaultException("Failed to cancel delivery", ex);
      }

      throw new MiretoUtilities.ShipperFaultException(MessageManager.GetMessage(MessageKeys.Exceptions.UnexpectedException, string.Empty));
    }

    public virtual StatusResponse GetOrderStatus(string id, string transId)
    {
      try
      {
        var webRequest = (HttpWebRequest)WebRequest.Create(this._credentials.ApiBaseUrl + "/orders/" + AntiXssEncoder.UrlEncode(id) + "/status");
        webRequest.Method   = "GET";
        webRequest.Accept   = "application/json";
        webRequest.ContentType = "application/json";
        webRequest.Headers.Add("Authorization", "Bearer " + this.AccessToken);
        webRequest.Headers.Add("Cache-Control", "no-cache");
        webRequest.Timeout = MiretoUtilities.MiretoSettings.RequestTimeout;

        ActivityLogging.Log.Shipping(webRequest);

        long startTime = DateTime.Now.Ticks;
        StatusResponse response = GetResponseObject<StatusResponse>(webRequest);
        var statusTime = new TimeSpan(DateTime.Now.Ticks - startTime);

        // Log Execution if there is an applicable log value entry
        try
        {
          var dispatchLogValue = MiretoUtilities.MiretoSettings.TimeTakenLogThreshold;
          if ((dispatchLogValue > 0) && (statusTime.TotalMilliseconds > dispatchLogValue))
          {
            MiretoUtilities.MiretoTimeTakenLogger.WriteLogMessage(string.Format("{0:s}, {1}, {2}, {3:###0}", DateTime.Now, transId, "orders/status", statusTime.TotalMilliseconds));
          }
        }
        catch
        { }

        // A rejected status is raised as a shipping failure with the carrier's message, or as a
        // generic process failure when the message is empty.
        if (response.Info != null && string.Compare(response.Info.Status, "rejected", true) == 0)
        {
          if (!string.IsNullOrEmpty(response.Info.Message))
          {
            throw new MiretoUtilities.ShipperFaultException(response.Info.Message);
          }
          else
          {
            throw new MiretoUtilities.ShipperFaultException("Zipline order was rejected");
          }
        }

        return response;
      }
      catch (System.Net.WebException webEx)
      {
        RequestExceptionHandler(ClientOperation.Status, webEx);
      }
      catch (WeltaZoRuleException)
      {
        throw;
      }
      catch (Exception ex)
      {
        throw new MiretoUtilities.ShipperFaultException("Failed to get delivery status", ex);
      }

      throw new MiretoUtilities.ShipperFaultException(MessageManager.GetMessage(MessageKeys.Exceptions.UnexpectedException, string.Empty));
    }

    /// <summary>
    /// Sends the request and deserializes the JSON body to T; a deserialization failure throws with
    /// the serializer's exception as its inner cause.
    /// </summary>
    private T GetResponseObject<T>(HttpWebRequest webRequest)
    {
      using (WebResponse webResponse = webRequest.GetResponse())
      {
        if (webResponse != null)
        {
          using (StreamReader sr = new StreamReader(webResponse.GetResponseStream()))
          {
            string r = sr.ReadToEnd();

            ActivityLogging.Log.Shipping(webResponse, r);

            var serializer = new JsonSerializerWithError(r);
            if (serializer.Success<T>())
            {
              // success
              return serializer.Deserialize<T>();
            }
            else
            {
              throw new Exception("Unable to deserialize response", serializer.Exception);
            }
          }
        }
      }

      throw new Exception("No response from the server");
    }

    /// <summary>
    /// Turns a WebException into the exception the caller sees. It always throws.
    /// </summary>
    private static void RequestExceptionHandler(ClientOperation operation, System.Net.WebException ex)
    {
      if (ex != null)
      {
        if (ex.Status == WebExceptionStatus.Timeout)
        {
          throw new MiretoUtilities.CarrierTimeoutException();
        }

        if (ex.Response != null)
        {
          using (ex.Response)
          {
            var response = ex.Response as System.Net.HttpWebResponse;
            if (response != null)
            {
              var errorDescription = string.Empty;
              string json = string.Empty;
              using (var sr = new System.IO.StreamReader(ex.Response.GetResponseStream()))
              {
                json = sr.ReadToEnd().Trim();
                var serializer = new JsonSerializerWithError(json);
                if (serializer.Success<ErrorResponse>())
                {
                  var errorResponse = serializer.Deserialize<ErrorResponse>();
                  if (errorResponse != null && errorResponse.Payload != null)
                  {
                    errorDescription = string.Concat(errorResponse.Payload.ErrorCode ?? string.Empty, " ", errorResponse.Payload.ErrorMessage ?? string.Empty).Trim();
                  }
                }
              }

              ActivityLogging.Log.Shipping(response, json);

              // Every HTTP error on a status check becomes a retry instruction with code 900,
              // whatever the status code.
              if (operation == ClientOperation.Status)
              {
                throw new WeltaZoInstructionException("Order status not available.", 900, ex);
              }

              // 400 and 404 fail a ship outright but become a retry instruction for a cancel.
              if (response.StatusCode == System.Net.HttpStatusCode.BadRequest || response.StatusCode == System.Net.HttpStatusCode.NotFound)
              {
                if (operation == ClientOperation.Ship)
                {
                  throw new MiretoUtilities.ShipperFaultException(MessageManager.GetMessage(MessageKeys.Exceptions.Shipping.ShippingTransactionCouldNotBeCompleted, errorDescription ?? string.Empty), ex);
                }
                else if (operation == ClientOperation.Void)
                {
                  throw new WeltaZoInstructionException("Cancel request was not completed.", 900, new MiretoUtilities.ShipperFaultException((errorDescription ?? string.Empty), ex));
                }
                
              }

              // 422, 429 and 403 turn into an instruction only for a cancel; a ship with these
              // codes falls through to the communication failure.
              if ((int)response.StatusCode == 422 || (int)response.StatusCode == 429 || response.StatusCode == System.Net.HttpStatusCode.Forbidden)
              {
                if (operation == ClientOperation.Void)
                {
                  throw new WeltaZoInstructionException("Cancel request was not completed.", 900, new MiretoUtilities.ShipperFaultException((errorDescription ?? string.Empty), ex));
                }
              }

              // Any other HTTP status becomes a communication failure that carries the status name
              // and the carrier's error text.
              throw new MiretoUtilities.ShipperFaultException(response.StatusCode.ToString() + " " + errorDescription, ex);
            }
          }
        }
      }
      // Reached when there is no HTTP response at all, such as a connection failure.
      throw new MiretoUtilities.ShipperFaultException(MessageManager.GetMessage(MessageKeys.Exceptions.UnexpectedException, "Zipline returned no response."));
    }
  }
}
