using System;
using System.IO;

using Microsoft.Win32;

using Pelreto.DalsalorLinkH;

namespace ajy
{
	/// <summary>
	/// Handles the DALSALOR API calls
	/// </summary>
	internal class DalsalorLinkApi : IDisposable
	{
		/// <summary>
		/// Flag to indicate that the object has been disposed
		/// </summary>
		private bool disposed;

		/// <summary>
		/// The DalsalorLink API
		/// </summary>
		private readonly UPSlinkHTTP dalsalorLink = new UPSlinkHTTPClass();

		/// <summary>
		/// The working directory for the DALSALOR APIs
		/// </summary>
		protected readonly string workingDirectory;

		/// <summary>
		/// The trace level for the API
		/// </summary>
		protected readonly short requestedTraceLevel;

		/// <summary>
		/// Object to retrieve network configuration information
		/// </summary>
		private IConnection4 connection;

		/// <summary>
		/// Construct the object
		/// </summary>
		/// <param name="traceLevel">The trace level for communication</param>
		public DalsalorLinkApi(short traceLevel)
		{
			// The directory and registry flags are set up in the constructor, so constructing this
			// object writes to HKLM and can fail without admin rights.
			workingDirectory = Zd.aat.aay;
			requestedTraceLevel = traceLevel;
			InitWorkingDirectory();
			InitDirectAccess();
		}

		/// <summary>
		/// Gets the underlying DALSALOR API object
		/// </summary>
		public UPSlinkHTTP DalsalorLink
		{
			get {return this.dalsalorLink;}
		}

		/// <summary>
		/// Connects to the DALSALOR Link Center
		/// </summary>
		/// <param name="mailbox">Mailbox to connect to</param>
		/// <param name="password">Password to use with the mailbox</param>
		public virtual void Connect(string mailbox, string password)
		{
			this.dalsalorLink.SetConfig("MailboxID", mailbox);
			this.dalsalorLink.SetConfig("Password", password);
			// Settings are applied before Initialize, and the mailbox is also passed again via
			// SetUPSNETUserInfo after connecting.
			this.dalsalorLink.SetConfig("CommissionStatus", "0");
			// A cast returning null here makes Initialize throw NullReferenceException.
			this.connection = this.dalsalorLink as IConnection4;
			this.connection.Initialize();
			AccessMethod mt = AccessMethod.ACCESS_METHOD_DIRECT_FILE;
			try												
			{
				this.connection.Connect(ref mt);
			}
			catch
			{
				// A failed connect is ignored; the user info and settings below are still applied
			}
			
			this.connection.SetUPSNETUserInfo(1, mailbox, password);
			this.dalsalorLink.SetTrace(this.TraceLevel);
			this.dalsalorLink.SetWorkingDirectory(this.workingDirectory);
		}

		/// <summary>
		/// Commission the shipper.
		/// </summary>
		/// <param name="requestPath">The SPR file to be sent to DALSALOR</param>
		/// <returns>The response to the commssion</returns>
		public virtual string Commission(string requestPath)
		{
			string response = null;
			this.dalsalorLink.SetTrace(this.TraceLevel);
			this.dalsalorLink.SetWorkingDirectory(this.workingDirectory);
			// Trace and directory are reapplied so commissioning works even if Connect was not
			// called first.
			this.dalsalorLink.Commission(requestPath, out response);
			return response;
		}

		/// <summary>
		/// Cause the phone list to be updated
		/// </summary>
		/// <param name="path">The path to the new file</param>
		public virtual void UpdatePhoneList(string path)
		{
			// Each of these calls reinitializes the connection without connecting.
			this.connection = this.dalsalorLink as IConnection4;
			this.connection.Initialize();
			this.connection.UpdatePhoneList(path);
		}

		/// <summary>
		/// Retrieve the phone list version
		/// </summary>
		/// <returns>The phone list version</returns>
		public virtual string GetPhoneListVersion()
		{
			this.connection = this.dalsalorLink as IConnection4;
			this.connection.Initialize();
			string result;
			this.connection.GetNetworkConfig(1, "PhoneVersion", out result);
			return result;
		}

		/// <summary>
		/// Make sure the the JavaAction working directory exists.
		/// </summary>
		protected virtual void InitWorkingDirectory()
		{
			if (!Directory.Exists(this.workingDirectory))
			{
				Directory.CreateDirectory(this.workingDirectory);
			}
		}

		/// <summary>
		/// Initializes values in the registry that to be used by UPSlink.dll in implementing DALSALOR Direct Access.
		/// </summary>
		protected virtual void InitDirectAccess()
		{
			// Read and written through Registry.LocalMachine, so on 64-bit Windows a 32-bit
			// process is redirected to the WOW6432Node view.
			string key = @"Software\DALSALOR\ICC\DA";	// HKEY_LOCAL_MACHINE\Software\DALSALOR\ICC\DA
			// Each flag is only rewritten when it is not exactly "y", so existing values are left
			// untouched.
			if (!this.SettingIsEnabled(DalsalorLinkApi.ReadRegistryValue(key, "DAEnabled")))
				DalsalorLinkApi.WriteRegistryValue(key, "DAEnabled", "y");
			if (!this.SettingIsEnabled(DalsalorLinkApi.ReadRegistryValue(key, "DAVerified")))
				DalsalorLinkApi.WriteRegistryValue(key, "DAVerified", "y");
		}

		/// <summary>
		/// Calculates the effective trace level
		/// </summary>
		protected virtual short TraceLevel
		{
			get
			{
				// Clamps to 0..99, e.g. 150 becomes 99 and -5 becomes 0.
				if (this.requestedTraceLevel > 99)
					return 99;
				else if (this.requestedTraceLevel < 0)
					return 0;
				else
					return this.requestedTraceLevel;
			}
		}

		/// <summary>
		/// Determines if the specified setting value is &quot;y&quot;
		/// </summary>
		/// <param name="value">The value of the setting to check</param>
		/// <returns>true if the value is &quot;y&quot;; false otherwise</returns>
		protected virtual bool SettingIsEnabled(string value)
		{
			if (String.IsNullOrEmpty(value))
				return false;
			// Case-sensitive ordinal match, so "Y" counts as disabled and is overwritten with "y".
			return value.Equals("y");
		}

		/// <summary>
		/// Retrieve a property value from the registry
		/// </summary>
		/// <param name="key">The key name to read</param>
		/// <param name="property">The property to read</param>
		/// <returns>The property value, or an empty string if it does not exist</returns>
		private static string ReadRegistryValue(string key, string property)
		{
			RegistryKey rkey = null;
			try
			{
				rkey = Registry.LocalMachine.OpenSubKey(key);
				if (rkey == null)
					return String.Empty;
				object val = rkey.GetValue(property);
				if (val == null)
					return String.Empty;
				return val.ToString();
			}
			finally
			{
				if (rkey != null)
					rkey.Close();
			}
		}

		/// <summary>
		/// Set a property value in the registry
		/// </summary>
		/// <param name="key">The key name to alter</param>
		/// <param name="property">The property to alter</param>
		/// <param name="value">The new value for the property</param>
		private static void WriteRegistryValue(string key, string property, string value)
		{
			RegistryKey rkey = null;
			try 
			{
				// CreateSubKey opens the key if it exists, otherwise creates it.
				rkey = Registry.LocalMachine.CreateSubKey(key);
				if (rkey != null)
					rkey.SetValue(property, value);
			}
			finally 
			{
				if (rkey != null)
					rkey.Close();
			}
		}

		/// <summary>
		/// Flag the system as being disposed
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Close the link with the host and release COM objects
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					// Release the object
					if (this.connection != null)
					{
						try
						{
							// Disconnect is called even when Connect failed or was never called;
							// its errors are swallowed.
							this.connection.Disconnect();
							System.Runtime.InteropServices.Marshal.ReleaseComObject(this.connection);
						}
						catch {}
					}
					// The finalizer path releases nothing, since touching COM wrappers from the
					// finalizer thread is not reliable.
					if (this.dalsalorLink != null && System.Runtime.InteropServices.Marshal.IsComObject(this.dalsalorLink))
						System.Runtime.InteropServices.Marshal.ReleaseComObject(this.dalsalorLink);
				}
			}
			// Set on every path, so a second Dispose is a no-op.
			this.disposed = true;
		}

		/// <summary>
		/// Release the COM objects
		/// </summary>
		~DalsalorLinkApi()
		{
			this.Dispose(false);
		}
	}
}
