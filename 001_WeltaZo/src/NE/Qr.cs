using System;
using System.Configuration;
using System.Data.OleDb;

using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;

namespace NE {
	/// <summary> A rate request logger. </summary>
  	internal sealed class Qr {
		/// <summary> The format of the package description </summary>
		private static string packageDescriptionFormat;    	

    	static Qr() {
			packageDescriptionFormat = "Weight={0},Length={1},Width={2},Height={3},DeclaredValue={4},Residential={5},SaturdayDelivery={6}";
    	}

		/// <summary> Prevents a default instance of the Qr class from being created. </summary>
		private Qr() {
		}

    	/// <summary> Logs the given rating exception when logging is enabled. </summary>
    	/// <param name="ex"> The ex. </param>
    	/// <param name="siteName"> Name of the site. </param>
    	/// <param name="shipTo"> to. </param>
    	/// <param name="service"> The service. </param>
    	/// <param name="package"> The package. </param>
    	public static void QB(Exception ex, string siteName, AddressInfo shipTo, ServiceInfo service, PackageInfo package) {
      		if (ex == null) {
				return;
      		}
      		if (LogRateMessages) {
        	// Nothing is logged unless LogRateMessages is enabled. Faults need LogRateFaults as
        	// well, and rule failures need LogRateRules. Any other exception type is never logged.
        	if ((ex as WeltaZoFaultException) != null && LogRateFaults) {
			// A null declared value is logged as 0, and null residential or Saturday flags are
			// logged as false. The time logged is local time.
			LogMessage(siteName, service.CarrierAbbreviation, service.RequestedService, shipTo.Zip, shipTo.Country, package.ActualWeight, package.DimLength, package.DimWidth, package.DimHeight, package.DeclaredValue ?? 0, shipTo.IsResidential ?? false, service.IsSaturdayDelivery ?? false, DateTime.Now, ex.Message);
        	} else if ((ex as WeltaZoRuleException) != null && LogRateRules) {
			LogMessage(siteName, service.CarrierAbbreviation, service.RequestedService, shipTo.Zip, shipTo.Country, package.ActualWeight, package.DimLength, package.DimWidth, package.DimHeight, package.DeclaredValue ?? 0, shipTo.IsResidential ?? false, service.IsSaturdayDelivery ?? false, DateTime.Now, ex.Message);
          		}
				return;
			}
    	}
		/// <summary> Logs the given site name </summary>
		/// <param name="siteName"> Name of the site </param>
		/// <param name="carrierAbbreviation"> The carrier abbreviation </param>
		/// <param name="siteServiceCode"> Name of the site service </param>
		/// <param name="destinationZip"> The destination zip </param>
		/// <param name="destinationCountry"> The destination country </param>
		/// <param name="actualWeight"> The actual weight </param>
		/// <param name="length"> The length </param>
		/// <param name="width"> The width </param>
		/// <param name="height"> The height </param>
		/// <param name="declaredValue"> The declared value </param>
		/// <param name="residential"> true if residential </param>
		/// <param name="saturdayDelivery"> true if saturday delivery </param>
		/// <param name="ratingDate"> The rating date </param>
		/// <param name="message"> The message </param>
    	private static void LogMessage(string siteName, string carrierAbbreviation, string siteServiceCode, string destinationZip, string destinationCountry, decimal actualWeight, int length, int width, int height, decimal declaredValue, bool residential, bool saturdayDelivery, DateTime ratingDate, string message) {
      		string commandText = "pelreto_LogRateMessages";
      		using (OleDbConnection connection = new OleDbConnection(DataSources.WeltaZo)) {
        		connection.Open();
        		using (OleDbCommand command = new OleDbCommand(commandText, connection)) {
          			command.CommandType = System.Data.CommandType.StoredProcedure;
          			command.Parameters.AddWithValue("@siteName", siteName);
          			command.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);
          			command.Parameters.AddWithValue("@serviceCode", siteServiceCode);
          			command.Parameters.AddWithValue("@destinationZip", destinationZip);
          			command.Parameters.AddWithValue("@destinationCountry", destinationCountry);
          			command.Parameters.AddWithValue("@packageDescription", string.Format(packageDescriptionFormat, new object[] { actualWeight, length, width, height, declaredValue, residential.ToString(), saturdayDelivery.ToString() }));
          			command.Parameters.AddWithValue("@dateTime", ratingDate);
          			command.Parameters.AddWithValue("@message", message);
          			// LogRateDays is passed to the stored procedure with every entry.
          			command.Parameters.AddWithValue("@daysToKeep", LogRateDays);
          			command.ExecuteNonQuery();
          			return;
        		}
      		}
    	}

		/// <summary> Gets a value indicating whether the log rate messages </summary>
		/// <value> true if log rate messages, false if not </value>
    	private static bool LogRateMessages {
      		get {
        	string logRateMessages = ConfigurationManager.AppSettings["LogRateMessages"];
        	// A missing or empty setting means false. Text other than true or false makes
        	// Convert.ToBoolean throw a FormatException.
        	return !string.IsNullOrEmpty(logRateMessages) ? Convert.ToBoolean(logRateMessages) : false;
      		}
    	}

		/// <summary> Gets the log rate days </summary>
		/// <value> The logged rate days </value>
    	private static int LogRateDays {
      		get {
			string logRateDays = ConfigurationManager.AppSettings["LogRateDays"];
			int value = 7;
			if (!string.IsNullOrEmpty(logRateDays)) {
			  // An empty setting keeps the 7-day default. Unparseable text gives 0, because
			  // TryParse overwrites value on failure.
			  int.TryParse(logRateDays, out value);
			}
			return value;
		  }
    	}

		/// <summary> Gets a value indicating whether the log rate faults </summary>
		/// <value> true if log rate faults, false if not </value>
		private static bool LogRateFaults {
			get {
				string logRateFaults = ConfigurationManager.AppSettings["LogRateFaults"];
				return !string.IsNullOrEmpty(logRateFaults) ? Convert.ToBoolean(logRateFaults) : false;
			}
		}

		/// <summary> Gets a value indicating whether the log rate rules </summary>
		/// <value> true if log rate rules, false if not </value>
		private static bool LogRateRules {
			get {
				string logRateRules = ConfigurationManager.AppSettings["LogRateRules"];
				return !string.IsNullOrEmpty(logRateRules) ? Convert.ToBoolean(logRateRules) : false;
			}
		}
  	}
}
