using System.Configuration;
using System.Data.OleDb;
using WeltaZo.Integration.DataObjects.Management;

namespace aDE {
/// <summary>
/// Reads the license number, username and password for one account type from a named connection
/// string; the OleDb builder is used only to split the key=value pairs.
/// </summary>
internal class UpgCredentials {
    private string accessLicenseNumber;
    private string username;
    private string password;

    private string prodConnectionName = "UPG.CREDENTIALS.PROD";
    private string testConnectionName = "UPG.CREDENTIALS.TEST";

    public UpgCredentials(AccountType accountType){
        // Only AccountType.Test selects the test entry; every other account type falls through to
        // production.
        if (accountType == AccountType.Test){
            var connectionString = ConfigurationManager.ConnectionStrings[testConnectionName];
            // With no matching connection string all three values stay null, not empty, so the
            // service call goes out with null credentials.
            if (connectionString != null){
                var connStrBuilder = new OleDbConnectionStringBuilder(connectionString.ConnectionString);

                AccessLicenseNumber = GetValue(connStrBuilder, "AccessLicenseNumber");
                Username = GetValue(connStrBuilder, "Username");
                Password = GetValue(connStrBuilder, "Password");
            }
        }
        else{
            var connectionString = ConfigurationManager.ConnectionStrings[prodConnectionName];
            if (connectionString != null){
                var connStrBuilder = new OleDbConnectionStringBuilder(connectionString.ConnectionString);

                AccessLicenseNumber = GetValue(connStrBuilder, "AccessLicenseNumber");
                Username = GetValue(connStrBuilder, "Username");
                Password = GetValue(connStrBuilder, "Password");
            }
        }
    }

    /// <summary>
    /// Safely retrieves a connection string value from the OleDbConnectionStringBuilder.
    /// </summary>
    private static string GetValue(OleDbConnectionStringBuilder b, string property){
        // A key absent from the connection string yields an empty string rather than null.
        if (b.TryGetValue(property, out var value)){
            return value.ToString();
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns the parsed value in the service connection string section - Parsed from
    /// UPG.CREDENTIALS.PROD or UPG.CREDENTIALS.TEST
    /// </summary>
    public string AccessLicenseNumber{
        get { return accessLicenseNumber; }
        private set { accessLicenseNumber = value; }
    }

    /// <summary>
    /// Returns the parsed value in the service connection string section - Parsed from
    /// UPG.CREDENTIALS.PROD or UPG.CREDENTIALS.TEST
    /// </summary>
    public string Username{
        get { return username; }
        private set { username = value; }
    }

    /// <summary>
    /// Returns the parsed value in the service connection string section - Parsed from
    /// UPG.CREDENTIALS.PROD or UPG.CREDENTIALS.TEST
    /// </summary>
    public string Password{
        get { return password; }
        private set { password = value; }
    }
}
}
