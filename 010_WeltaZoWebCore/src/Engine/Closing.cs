/*
 * Wraps carrier close and file transmit calls on a dsApp_Services instance so that any failure is
 * written to the event log and then rethrown to the caller as an ArgumentException that carries
 * only the original message.
 */
using System;
using WeltaZo.Integration.DataObjects.System;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Core.Engine
{
	internal class Closing
	{
		dsApp_Services app = new dsApp_Services();
		Logger logger = new Logger();

		public Closing()
		{
		}

		public string CloseCarrierByAccountNumber(string sSiteName, string sSiteCarrier, string sAccountNumber)
		{
			try
			{
				return app.CloseCarrierByAccountNumber(sSiteName, sSiteCarrier, sAccountNumber);
			}
			catch (Exception ex)
			{
				ExceptionHandler(ex);
			}
			// Not reached in practice, because ExceptionHandler always throws.
			return string.Empty;
		}

		public void CloseCarrierAll(string sSiteName)
		{
			try
			{
				// Every call ends here: this throw is caught below, logged and rethrown, so
				// callers always receive an ArgumentException.
				throw new ArgumentException("Close All Carriers Not Currently Available");
			}
			catch (Exception ex)
			{
				ExceptionHandler(ex);
			}
		}

		public int CloseCarrierBySiteCarrier(string sSiteName, string sSiteCarrier)
		{
			try
			{
				return app.CloseCarrierBySiteCarrier(sSiteName, sSiteCarrier);
			}
			catch (Exception ex)
			{
				ExceptionHandler(ex);
			}

			return 0;
		}

		public int TransmitFile(string sSiteName, string sSiteCarrier, string sAccountNumber, string sCloseNumber, bool CreatFile, bool UpLoadFile, bool OverWriteExistingFile)
		{
			try
			{
				return app.TransmitFile(sSiteName, sSiteCarrier, sAccountNumber, sCloseNumber, CreatFile, UpLoadFile, OverWriteExistingFile);
			}
			catch (Exception ex)
			{
				ExceptionHandler(ex);
			}
			return 0;
		}

		/// <summary>
		/// Logs the type, message and stack trace, separated by blank lines, as an Error entry
		/// under "WeltaZo", then always throws, so callers keep only the message and the type and
		/// stack trace survive only in the log.
		/// </summary>
		private void ExceptionHandler(System.Exception err)
		{
			string eMessage = string.Empty;
			eMessage = "Error Type: " + err.GetType().ToString() + "\r\n\r\n";
			eMessage = eMessage + "Error Message: " + err.Message + "\r\n\r\n";
			eMessage = eMessage + "StackTrace: " + err.StackTrace;
			logger.Log("WeltaZo", eMessage, System.Diagnostics.EventLogEntryType.Error);

			throw new System.ArgumentException(err.Message);
		}

	}
}
