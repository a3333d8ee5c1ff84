/*
 * Works out the carrier's API base URL and client credentials from a transaction mode, taking the
 * credentials from a named connection string in the application configuration. The constructor
 * does all the work. The properties have private setters, so an instance stays fixed once built,
 * and ApiClient reads them to build its token and order requests.
 */
using System.Configuration;
using System.Data.OleDb;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carriers.Mireto.Zipline
{
  internal class Credentials
  {
    private string _apiBaseUrl;
    private string _clientId;
    private string _clientSecret;
    private string _callbackUrl;

    private readonly string PRODUCTION_CONNECTION_STRING_NAME = "Mireto.Zipline.Prod";
    private readonly string TEST_CONNECTION_STRING_NAME = "Mireto.Zipline.Test";
    private readonly string PRODUCTION_API_BASE_URL = "https://api.zipline.geodis.us/v1";
    private readonly string TEST_API_BASE_URL = "https://api.zipline-staging.geodis.us/v1";

    /// <summary>
    /// The base URL depends only on whether mode is Real, while the credential set depends only on
    /// whether mode is Demo, so the two choices come from separate tests.
    /// </summary>
    public Credentials(MiretoTransactionMode mode)
    {
      this.ApiBaseUrl = mode == MiretoTransactionMode.Real ? this.PRODUCTION_API_BASE_URL : this.TEST_API_BASE_URL;

      if (mode == MiretoTransactionMode.Demo)
      {
        ConnectionStringSettings connectionString = ConfigurationManager.ConnectionStrings[this.TEST_CONNECTION_STRING_NAME];
        // When the named connection string is absent, ClientId, ClientSecret and CallbackUrl stay
        // null rather than empty.
        if (connectionString != null)
        {
          // The builder only parses the connection string as a key=value list; no database
          // connection is opened.
          var builder = new System.Data.OleDb.OleDbConnectionStringBuilder(connectionString.ConnectionString);

          ClientId = GetValue(builder, "clientId");
          ClientSecret = GetValue(builder, "clientSecret");
          CallbackUrl = GetValue(builder, "callbackUrl");
        }
      }
      else
      {
        ConnectionStringSettings connectionString = ConfigurationManager.ConnectionStrings[this.PRODUCTION_CONNECTION_STRING_NAME];
        if (connectionString != null)
        {
          var builder = new System.Data.OleDb.OleDbConnectionStringBuilder(connectionString.ConnectionString);

          ClientId = GetValue(builder, "clientId");
          ClientSecret = GetValue(builder, "clientSecret");
          CallbackUrl = GetValue(builder, "callbackUrl");
        }
      }
    }

    private static string GetValue(OleDbConnectionStringBuilder b, string property)
    {
      object v;
      // A key missing from the connection string yields an empty string rather than null.
      return (b.TryGetValue(property, out v) ? v.ToString() : string.Empty);
    }

    public string ApiBaseUrl
    {
      get { return this._apiBaseUrl; }
      private set { this._apiBaseUrl = value; }
    }

    public string ClientId
    {
      get { return _clientId; }
      private set { _clientId = value; }
    }

    public string ClientSecret
    {
      get { return _clientSecret; }
      private set { _clientSecret = value; }
    }

    public string CallbackUrl
    {
      get { return _callbackUrl; }
      private set { _callbackUrl  = value; }
    }
  }
}
