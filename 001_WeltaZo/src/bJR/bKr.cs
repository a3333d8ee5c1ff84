/*
 * Holds the postal API connection settings for one account mode. Credentials are read once in the
 * constructor from an encoded app setting, while the logging, timeout and payment account values
 * are read from app settings on every property access. Mode chooses the testing or production base
 * address, the credential keys and the fallback payment account number.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Text;
using System.Web;
using WeltaZo.Integration.DataObjects.Management;

namespace bJR
{
  internal class UspsApiInfo
  {
    private AccountType _accountType;
    private string _accessKey = string.Empty;
    private string _secret = string.Empty;

    public UspsApiInfo(AccountType mode)
    {
      // Mode has to be set before LoadCredentials runs, because the credential keys it reads
      // depend on it.
      Mode = mode;
      LoadCredentials();
    }

    private void LoadCredentials()
    {
      string encodedConfig = System.Configuration.ConfigurationManager.AppSettings["UspsToken"];
      // A missing setting leaves both credentials as empty strings, never null.
      if (encodedConfig == null) return;

      // The setting is Base64 text that decodes to name=value pairs joined by ampersands, and
      // malformed Base64 throws a FormatException out of the constructor.
      NameValueCollection creds = System.Web.HttpUtility.ParseQueryString(
          Encoding.UTF8.GetString(Convert.FromBase64String(encodedConfig))
      );

      // Every mode other than Testing reads the production keys.
      if (Mode == AccountType.Testing)
      {
        // An empty or absent key keeps the earlier empty-string value instead of storing null.
        if (!string.IsNullOrEmpty(creds["TestAccessKey"])) ClientId = creds["TestAccessKey"];
        if (!string.IsNullOrEmpty(creds["TestSecret"])) ClientSecret = creds["TestSecret"];
      }
      else
      {
        if (!string.IsNullOrEmpty(creds["ProdAccessKey"])) ClientId = creds["ProdAccessKey"];
        if (!string.IsNullOrEmpty(creds["ProdSecret"])) ClientSecret = creds["ProdSecret"];
      }
    }

    private static readonly Uri TestingBaseUri = new Uri("https://api-cat.usps.com");
    private static readonly Uri ProductionBaseUri = new Uri("https://api.usps.com");
    private static readonly string TestingPaymentAccountNumber = "YOUR_TEST_PAYMENT_ACCOUNT_NUMBER";
    private static readonly string ProductionPaymentAccountNumber = "YOUR_PRODUCTION_PAYMENT_ACCOUNT_NUMBER";

    public AccountType Mode { get => _accountType; private set => _accountType = value; }
    public string ClientId { get => _accessKey; private set => _accessKey = value; }
    public string ClientSecret { get => _secret; private set => _secret = value; }

    public static bool LogMessages
    {
      get
      {
        try
        {
          string logApiRequestResponseToFile = ConfigurationManager.AppSettings["LogUspsMessages"];
          // A missing or unparsable value, or a failed config read caught below, gives false.
          if (logApiRequestResponseToFile != null && Boolean.TryParse(logApiRequestResponseToFile, out var logApiRequest))
            return logApiRequest;
        }
        catch { }

        return false;
      }
    }

    public int TimeoutMilliseconds
    {
      get
      {
        int requestTimeout = 90000;
        string timeout = ConfigurationManager.AppSettings["UspsRequestTimeout"];
        // A zero, negative or non-numeric value falls back to 90000 ms, which is 90 seconds.
        if (!string.IsNullOrEmpty(timeout) && int.TryParse(timeout, out var timeoutMilliSeconds) && timeoutMilliSeconds > 0)
          return timeoutMilliSeconds;

        return requestTimeout;
      }
    }

    public int TimeTakenLogThreshold
    {
      get
      {
        string appSetting = ConfigurationManager.AppSettings["UspsTimeTakenLogThreshold"];
        // An unparsable value gives 0, while negative numbers are returned unchanged.
        if (!string.IsNullOrEmpty(appSetting) && int.TryParse(appSetting, out var value))
          return value;

        return 0;
      }
    }

    public static string TimeTakenLogFileInterval
    {
      get
      {
        return ConfigurationManager.AppSettings["UspsTimeTakenLogFileInterval"];
      }
    }

    public Uri BaseUri
    {
      get
      {
        var baseUri = Mode == AccountType.Testing ? TestingBaseUri : ProductionBaseUri;
        return baseUri;
      }
    }

    public string PaymentAccountNumber
    {
      get
      {
        string appSetting = ConfigurationManager.AppSettings["DSEPAAccountNumber"];
        // A configured value is Base64-decoded as UTF-8 and overrides the per-mode fallback.
        if (!string.IsNullOrEmpty(appSetting))
          return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(appSetting));

        return Mode == AccountType.Testing ? TestingPaymentAccountNumber : ProductionPaymentAccountNumber;
      }
    }
  }
}
