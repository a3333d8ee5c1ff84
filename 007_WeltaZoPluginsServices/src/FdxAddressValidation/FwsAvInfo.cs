/*
 * Holds the account and option settings for an address validation client, read from a named
 * configuration connection string. An OLE DB connection string builder parses that string's
 * key/value pairs. Missing or empty entries fall back to defaults. A blank name or a missing
 * connection yields an instance whose HasValues is false.
 */
using System;
using System.Configuration;
using System.Data.OleDb;

namespace WeltaZo.Plugins.Services.FdxAddressValidation
{
	public class FwsAvInfo
	{
		private static readonly string FWS_V21 = "<FWS_KEY_PLACEHOLDER>";
		private static readonly string DEFAULT_CON_NAME = "Fdx.Fws.Av";

		/// <summary>
		/// These values differ from the fallbacks FromConnectionString fills in: mode 0 versus 3,
		/// standardize 0 versus 2, an empty note level versus 0, and a threshold of 1500 versus 0.
		/// </summary>
		public FwsAvInfo() : this(string.Empty, string.Empty, false, "0", "0", "1", "", 1500)
		{
		}
		public FwsAvInfo(string accountNumber, string env, bool log, string mode, string standardize, string fwskey, string noteLevel = "1", int tt = 1500)
		{
			this.AccountNumber = accountNumber;
			this.Environment = env;
			this.Log = log;
			this.Mode = mode;
			this.Standardize = standardize;
			this.FwsKey = fwskey;
			this.NoteLevelFlags = noteLevel;
			this.TimeTakenThreshold = tt;
		}

		public bool HasValues
		{
			get { return !string.IsNullOrEmpty(AccountNumber); }
		}


		public static FwsAvInfo FromConnectionString()
		{
			return FwsAvInfo.FromConnectionString(DEFAULT_CON_NAME);
		}

		public static FwsAvInfo FromConnectionString(string connectionName)
		{
			if (string.IsNullOrWhiteSpace(connectionName))
				return new FwsAvInfo();

			var conset = ConfigurationManager.ConnectionStrings[connectionName];
			if (conset is null || string.IsNullOrEmpty(conset.ConnectionString))
				return new FwsAvInfo();

			// The configured string arrives as semicolon-separated key=value pairs.
			var dic = new OleDbConnectionStringBuilder(conset.ConnectionString);
			var acc = GetValue(dic, "accountNumber");
			var env = GetValue(dic, "env");
			// Only a value that parses as true enables logging; an absent or unparsable value
			// means false.
			var log = bool.TryParse(GetValue(dic, "log"), out var l) && l;
			var mode = GetValue(dic, "mode");
			if (string.IsNullOrEmpty(mode))
				mode = "3";
			var std = GetValue(dic, "std");
			if (string.IsNullOrEmpty(std))
				std = "2";
			var lvl = GetValue(dic, "notelevel");
			if (string.IsNullOrEmpty(lvl))
				lvl = "0";
			// A missing or non-numeric tt becomes 0.
			var tt = GetValueInt(dic, "tt");

			var key = GetValue(dic, "fwskey");
			if (string.IsNullOrEmpty(key))
				key = FWS_V21;

			return new FwsAvInfo(acc, env, log, mode, std, key, lvl, tt);
		}

		private static string GetValue(OleDbConnectionStringBuilder b, string property)
		{
			// Lookups go through the builder, whose keys match case-insensitively; an absent key
			// yields an empty string.
			return b.TryGetValue(property, out object v) ? Convert.ToString(v) : string.Empty;
		}

		private static int GetValueInt(OleDbConnectionStringBuilder b, string property)
		{
			return b.TryGetValue(property, out object v) && int.TryParse(Convert.ToString(v), out var r) ? r : 0;
		}

		public string AccountNumber { get; private set; }

		public string Environment { get; private set; }

		public bool Log { get; private set; }
		public string Mode { get; private set; }
		public string Standardize { get; private set; }
		public string NoteLevelFlags { get; private set; }

		public int TimeTakenThreshold { get; private set; }

		public string FwsKey { get; private set; }
	}
}
