/*
 * Checks an LSO billing account with the carrier's SOAP account service through a WCF client. The
 * constructor builds the client with HTTPS transport security and a logging behavior, then opens
 * it. VerifyAccount puts the stored credentials and the cleaned-up billing fields into a request.
 * It turns a SOAP fault's detail code into the application's exception types. The instance owns
 * the client until Dispose closes it, so callers create it, call VerifyAccount, then dispose it.
 */
using System;
using System.ServiceModel;
using System.Xml;
using WeltaZo.Carriers.Lso.PartnerShippingServices.Account;
using WeltaZo.Integration.Exceptions;

using WeltaZo.Integration.Services;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Carriers.Lso.Managers
{
  class AccountManager : IDisposable
  {
    #region Properties

    readonly LsoServiceSupport.ServiceCredentials _anLsoCredentials;
    /// <summary>
    /// Opened once in the constructor and reused for every call until DoDispose releases it.
    /// </summary>
    private AccountServiceSoapClient _lsoAccountServiceProxy;
    #endregion

    #region Public Methods

    public AccountManager(LsoServiceSupport.ServiceCredentials credentials)
    {
      _anLsoCredentials = credentials;

      // Transport mode needs an https address. No HTTP-level client credential is sent, because
      // the username and password travel inside each request's AuthenticationInfo.
      BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
      binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
      EndpointAddress address = new EndpointAddress(LsoServiceSupport.LsoServiceUrls.AccountServiceUrl);
      _lsoAccountServiceProxy = new AccountServiceSoapClient(binding, address);
      // The logging behavior is attached before Open, since WCF applies endpoint behaviors when
      // the client opens.
      _lsoAccountServiceProxy.Endpoint.Behaviors.Add(new LsoServiceSupport.LogEndpointBehavior(new LsoServiceSupport.LogMessageInspector.LogMessageDelegate(LsoServiceSupport.ServiceLogger.WriteLog)));

      _lsoAccountServiceProxy.Open();
    }

    /// <summary>
    /// Returns normally only when the service accepts the account. Every failure surfaces as a
    /// WeltaZoRuleException or WeltaZoFaultException, always with number 903.
    /// </summary>
    public void VerifyAccount(string billingAccountNumber, string billingCity, string billingState, string billingStreetNumber, string billingZipCode)
    {
      VerifyAccountRequest request = new VerifyAccountRequest()
      {
        AuthenticationInfo = new AuthenticationContext()
        {
          Username = _anLsoCredentials.Username,
          Password = _anLsoCredentials.Password
        },
        Customer = new CustomerContext()
        {
          AccountNumber = GetAccountNumber(billingAccountNumber)
        },
        BillingCity = billingCity,
        BillingState = billingState,
        BillingStreetNumber = billingStreetNumber,
        BillingZipCode = GetZipCode(billingZipCode)
      };

      try
      {
        _lsoAccountServiceProxy.VerifyAccount(request);
      }
      catch (FaultException ex)
      {
        // Reads the fault detail as raw XML. The code element picks the exception below, and the
        // action element supplies its message.
        XmlElement detail = ex.CreateMessageFault().GetDetail<XmlElement>();

        string code = GetValueForElement(detail, "code");
        string message = GetValueForElement(detail, "action");

        // An empty code falls through to the generic fault exception below. This happens when the
        // detail has no code tag.
        if (!String.IsNullOrEmpty(code))
        {
          switch (code)
          {
            // The two known codes put the numeric code in an inner WeltaZoInstructionException
            // instead of the original fault. Unknown codes keep the fault as the inner exception.
            case "751100":
              throw new WeltaZoRuleException(
                  String.Format("{0}: {1}(LSO)", code, message),
                  903,
                  new WeltaZoInstructionException(
                      message, 751100));
            case "751110":
              throw new WeltaZoRuleException(
                  String.Format("{0}: {1}(LSO)", code, message),
                  903,
                  new WeltaZoInstructionException(
                      message, 751110));
            default:
              throw new WeltaZoRuleException(
                  String.Format("{0}: {1}(LSO)", code, message),
                  903,
                  ex);
          }
        }

        throw new WeltaZoFaultException("LSO Account Verification failed with an unknown response",
            903, ex);
      }
      catch (Exception ex)
      {
        // Exceptions thrown from the FaultException handler above are not caught here. This branch
        // only wraps failures that are not faults, such as communication errors or timeouts.
        throw new WeltaZoFaultException("LSO Account Verification failed with an unknown response",
            903, ex);
      }
    }

    int GetAccountNumber(string accountNumber)
    {
      int output;
      // Non-numeric, empty, null or out-of-range input becomes 0, for example "A123" or
      // "99999999999".
      return int.TryParse(accountNumber, out output) ? output : 0;
    }

    protected static string GetZipCode(string zip)
    {
      if (!string.IsNullOrEmpty(zip))
      {
        // Keeps the first five characters, so "12345-6789" becomes "12345". Null or empty input
        // gives an empty string.
        return zip.Length > 5 ? zip.Substring(0, 5) : zip;
      }
      return String.Empty;
    }
    #endregion

    #region Private Methods

    static string GetValueForElement(XmlElement element, string tag)
    {
      if (element != null)
      {
        // Searches all descendants at any depth and uses the InnerText of the first match.
        XmlNodeList nodes = element.GetElementsByTagName(tag);

        if (nodes != null && nodes.Count > 0)
        {
          return nodes[0].InnerText;
        }
      }

      return String.Empty;
    }
    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      DoDispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion IDisposable Members

    #region IDisposable helpers

    bool _disposed = false;

    public void DoDispose(bool disposing)
    {
      if (!_disposed)
      {
        if (disposing)
        {
          // The empty using block only disposes the proxy. Later calls to DoDispose skip this step
          // because _disposed is set.
          using (_lsoAccountServiceProxy) { }
        }
      }

      _disposed = true;
    }

    #endregion IDisposable helpers
  }
}
