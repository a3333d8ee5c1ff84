using System;
using System.Configuration;
using WeltaZo.Integration.DataObjects.Management;

namespace aDE {
/// <summary>
/// Static-only holder of the rate and ship endpoint URLs; the private constructor stops instances.
/// </summary>
internal sealed class UpgEndpoints {
    private static TimeSpan defaultTimeout = new TimeSpan(0, 3, 0);
    private static readonly string prodRateUrl;
    private static readonly string testRateUrl;
    private static readonly string prodShipUrl;
    private static readonly string testShipUrl;

    static UpgEndpoints(){
        prodRateUrl = "https://onlinetools.dalsalor.com/webservices/FreightRate";
        testRateUrl = "https://wwwcie.dalsalor.com/webservices/FreightRate";
        prodShipUrl = "https://onlinetools.dalsalor.com/webservices/FreightShip";
        testShipUrl = "https://wwwcie.dalsalor.com/webservices/FreightShip";
    }

    private UpgEndpoints() {
    }

    /// <summary>
    /// Returns the freight rate service endpoint for the account type.
    /// </summary>
    /// <param name="accountType"></param>
    /// <returns></returns>
    public static String GetRateEndpoint(AccountType accountType){
        // Any account type other than Test gets the production URL.
        if (accountType == AccountType.Test){
            return testRateUrl;
        }

        return prodRateUrl;
    }

    /// <summary>
    /// Returns the freight ship service endpoint for the account type.
    /// </summary>
    /// <param name="accountType"></param>
    /// <returns></returns>
    public static String GetShipEndpoint(AccountType accountType){
        if (accountType == AccountType.Test){
            return testShipUrl;
        }

        return prodShipUrl;
    }

    /// <summary>
    /// Returns the default amount of time to wait until a service request timeout exception is thrown.
    /// </summary>
    /// <returns></returns>
    public static TimeSpan GetTimeout(){
        // The setting is read in whole seconds, so "90" gives a 1 minute 30 second timeout.
        const string c = "UpgServiceTimeout";
        var      z = ConfigurationManager.AppSettings[c];
        if (z != null){
            // A missing or non-numeric value falls back to the three-minute default.
            if (int.TryParse(z, out var ba)){
                return new TimeSpan(0, 0, ba);
            }
        }

        return defaultTimeout;
    }
}
}
