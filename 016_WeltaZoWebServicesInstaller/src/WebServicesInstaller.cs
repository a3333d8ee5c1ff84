/*
 * Runs as a setup custom action that registers a "WeltaZo" event log source when it is missing and
 * does all its real work in Commit. Commit reads the installer parameters, edits the
 * connection-strings XML file named by configFile, creates certification.config under TARGETDIR,
 * and then, after the base commit, points the IIS virtual directory at WeltaZoAppPool and removes
 * an index file and older logs. Each config step loads the file afresh and saves its own changes,
 * so later steps see what earlier ones wrote. SetConnectionString runs first and saves even a file
 * that did not exist, which the steps after it then load.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Linq;
using System.Diagnostics;
using System.DirectoryServices;
using System.Collections.Generic;

namespace WeltaZo.WebServices.Installer {
	[RunInstaller(true)]
	public class WebServicesInstaller : System.Configuration.Install.Installer
	{
		/// <summary>
		/// {0} is the server and {1} the database; for example, server "S" and database "D" give
		/// "Provider=SQLOLEDB;server=S;database=D;Integrated Security=SSPI;".
		/// </summary>
		const string trustedConnectionStringFormat = "Provider=SQLOLEDB;server={0};database={1};Integrated Security=SSPI;";
		/// <summary>
		/// Adds {2} as User ID and {3} as Password to the same server and database pair.
		/// </summary>
		const string uidConnectionStringFormat = "Provider=SQLOLEDB;server={0};database={1};User ID={2};Password={3};";
		/// <summary>
		/// The event log installer is added only when the source is absent, so a reinstall does not
		/// try to create the source again.
		/// </summary>
		public WebServicesInstaller() {
			if (!EventLog.SourceExists("WeltaZo")) {
				EventLogInstaller newSource = new EventLogInstaller();
				newSource.Source = "WeltaZo";
				newSource.Log = "Application";
				Installers.Add(newSource);
			}
		}
		public override void Install(IDictionary stateSaver) {
			base.Install(stateSaver);
		}
		public override void Commit (IDictionary savedState) {
			// Without configFile, Commit returns before any edits and before base.Commit, so the
			// app pool and cleanup steps are skipped too.
			if (String.IsNullOrEmpty(Context.Parameters["configFile"])) {
				string msg = "Missing parameter 'configFile'. Connection strings not set.";
				Context.LogMessage(msg);
				MessageBox.Show(msg);
				return;
			}
			SetConnectionString(
				Context.Parameters["configFile"],
				Context.Parameters["server"],
				Context.Parameters["db"],
				Context.Parameters["user"],
				Context.Parameters["password"]
			);
			ConvertUspsConnections(Context.Parameters["configFile"]);
			AddFsmsConnection(Context.Parameters["configFile"]);
			InitCertificationConfig(Path.Combine(Context.Parameters["TARGETDIR"], "certification.config"));
			base.Commit (savedState);
			SetWeltaZoAppPool(Context.Parameters["apppool"], Context.Parameters["virdir"]);
			RemoveDalsalorDasIndex(Context.Parameters["TARGETDIR"]);
            DeleteAllButNewestLogFile(Context.Parameters["TARGETDIR"]);

		}
		public override void Uninstall(IDictionary savedState) {
			base.Uninstall(savedState);
		}


		void RemoveDalsalorDasIndex(string path) {
			string filePath = Path.Combine(path, "Carrier\\dalsalor.das.ind.dat");
			if (File.Exists(filePath)) {
				try {
					File.Delete(filePath);
				} catch { }
			}
		}

        /// <summary>
        /// Sorts the *.dsapp.log files newest first and keeps only the first one. For example,
        /// files last written at times 1, 2 and 3 leave only the time-3 file. Each failed delete is
        /// logged, and the loop goes on to the next file.
        /// </summary>
        void DeleteAllButNewestLogFile(string path)
        {
            string logPath = Path.Combine(path, "Log");
            if (!Directory.Exists(logPath)) return;

            var allFiles = Directory.GetFiles(logPath, "*.dsapp.log").Select(file => new FileInfo(file)).OrderByDescending(file => file.LastWriteTime).ToList();
            if (allFiles.Count == 0) return;

            foreach (var file in allFiles.Skip(1))
            {
                try
                {
                    file.Delete();
                }
                catch (Exception ex)
                {
                    Context.LogMessage("Error deleting file '" + file.FullName + "': " + ex.Message);
                }
            }
        }

		/// <summary>
		/// Returns at once when the requested pool name equals "WeltaZoAppPool", compared
		/// case-insensitively. Otherwise, if that pool exists, the virtual directory under site 1
		/// is switched to it. Any exception, such as a missing virtual directory, is swallowed.
		/// </summary>
		public void SetWeltaZoAppPool(string appPool, string virDir) {
			try {
				if (String.Compare(appPool, "WeltaZoAppPool", true) == 0) {
					return;
				}
				if (WeltaZoAppPoolExists()) {
					DirectoryEntry dEntry = new DirectoryEntry(string.Format("IIS://localhost/W3SVC/1/Root/{0}", virDir));
					if (dEntry != null ) {
						dEntry.Properties["AppPoolId"][0] = @"WeltaZoAppPool";
						dEntry.CommitChanges();
					}
				}
			}
			catch {
				// do nothing
			}
		}

		/// <summary>
		/// Looks for a child of type IIsApplicationPool named WeltaZoAppPool under the metabase
		/// AppPools node; exceptions reach the try block of the caller.
		/// </summary>
		public bool WeltaZoAppPoolExists() {
			DirectoryEntry dEntry = new DirectoryEntry("IIS://localhost/W3SVC/AppPools");
			return dEntry != null && dEntry.Children.Find("WeltaZoAppPool", "IIsApplicationPool") != null;
		}

		/// <summary>
		/// Returns true when there is no existing value, even if server or database is empty. With
		/// an existing value, it returns false when server or database is missing, and true
		/// otherwise.
		/// </summary>
		bool UpdateConnectionString(string server, string database, string user, string pwd, string existing) {
			if (string.IsNullOrEmpty(existing)) return true;
			if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(database)) return false;

			return true;
		}
		/// <summary>
		/// Writes the skeleton only when the file is absent, so an existing carrier list is left as
		/// it is. The XML comment shows the attribute layout of a carrier entry.
		/// </summary>
		void InitCertificationConfig(string path) {
			if (File.Exists(path)) return;
			XDocument cDoc = new XDocument(
				new XElement("certification.config",
					new XElement("carriers",
						new XComment("<add enabled=\"True\" abbreviation=\"\" data=\"\" uid=\"\" pwd=\"\" />")
					)
				)
			);
			cDoc.Save(path);
		}
		void ConvertUspsConnections(string path) {
			XDocument doc = GetConnectionStringsConfig(path);
 			bool wasUpdated = false;
			// Lookups read the name attribute of every add element, so each entry needs one.
			var pwtApiRateCS = doc.Element("connectionStrings").Elements("add").FirstOrDefault(x => x.Attribute("name").Value.Equals("Pwt.Api.Rate"));
			if (pwtApiRateCS != null && Uri.TryCreate(pwtApiRateCS.Attribute("connectionString").Value, UriKind.Absolute, out Uri pwtUri)) {
				string pwtUri_uc = pwtUri.UserInfo;
				if (!string.IsNullOrEmpty(pwtUri_uc)) {
					pwtApiRateCS.Attribute("connectionString").Value = Uri.UnescapeDataString(pwtUri_uc);
					wasUpdated = true;
				}
			}
			var pwtApiShipCS = doc.Element("connectionStrings").Elements("add").FirstOrDefault(x => x.Attribute("name").Value.Equals("Pwt.Api.Ship"));
			if (pwtApiShipCS != null && Uri.TryCreate(pwtApiShipCS.Attribute("connectionString").Value, UriKind.Absolute, out Uri pwtShipUri)) {
				string pwtShipUri_uc = pwtShipUri.UserInfo;
				if (!string.IsNullOrEmpty(pwtShipUri_uc)) {
					pwtApiShipCS.Attribute("connectionString").Value = Uri.UnescapeDataString(pwtShipUri_uc);
					wasUpdated = true;
				}
			}
			// Pos.Pdx is created empty when it is missing, so the fill step below can run on it.
			var pwtPosPdxCS = doc.Element("connectionStrings").Elements("add").FirstOrDefault(x => x.Attribute("name").Value.Equals("Pos.Pdx"));
			if (pwtPosPdxCS == null) {
				pwtPosPdxCS = new XElement("add", new XAttribute("name", "Pos.Pdx"), new XAttribute("connectionString", ""));
				doc.Element("connectionStrings").Add(pwtPosPdxCS);
				wasUpdated = true;
			}
			if (string.IsNullOrEmpty(pwtPosPdxCS.Attribute("connectionString").Value)) {
				var temPos = doc.Element("connectionStrings").Elements("add").FirstOrDefault(x => x.Attribute("name").Value.Equals("Pos.Pdx.TEM"));
				var prodPos = doc.Element("connectionStrings").Elements("add").FirstOrDefault(x => x.Attribute("name").Value.Equals("Pos.Pdx.PROD"));
				// PROD takes priority. TEM is used only when no PROD entry exists, even if the
				// PROD value is not a URI.
				if (prodPos != null) {
					if (Uri.TryCreate(prodPos.Attribute("connectionString").Value, UriKind.Absolute, out Uri prodUri)) {
						string prodUri_uc = prodUri.UserInfo;
						if (!string.IsNullOrEmpty(prodUri_uc)) {
							pwtPosPdxCS.Attribute("connectionString").Value = Uri.UnescapeDataString(prodUri_uc);
							wasUpdated = true;
						}
					}
				} else {
					if (temPos != null && Uri.TryCreate(temPos.Attribute("connectionString").Value, UriKind.Absolute, out Uri temUri)) {
						string temUri_uc = temUri.UserInfo;
						if (!string.IsNullOrEmpty(temUri_uc)) {
							pwtPosPdxCS.Attribute("connectionString").Value = Uri.UnescapeDataString(temUri_uc);
							wasUpdated = true;
						}
					}
				}
			}
			// The file is written only when one of the rules changed something.
			if (wasUpdated) {
				doc.Save(path, SaveOptions.None);
			}
		}
		/// <summary>
		/// Adds the default Fdx.Fsms.01 value only when no such entry exists; an existing value is
		/// never overwritten.
		/// </summary>
		void AddFsmsConnection(string path) {
			XDocument doc = GetConnectionStringsConfig(path);
			bool wasUpdated = false;
			var fsmsCS = doc.Element("connectionStrings").Elements("add").FirstOrDefault(x => x.Attribute("name").Value.Equals("Fdx.Fsms.01"));
			if (fsmsCS == null) {
				fsmsCS = new XElement("add", new XAttribute("name", "Fdx.Fsms.01"), new XAttribute("connectionString", "127.0.0.1,2000"));
				doc.Element("connectionStrings").Add(fsmsCS);
				wasUpdated = true;
			}
			if (wasUpdated) {
				doc.Save(path, SaveOptions.None);
			}
		}
		void SetConnectionString(string path, string server, string database, string user, string pwd) {
			if (string.IsNullOrEmpty(path)) return;
			
			XDocument doc = GetConnectionStringsConfig(path);
			// A missing dsConnection0101 is added with an empty value, which makes
			// UpdateConnectionString return true, so the entry is filled in.
			var dsConnection0101CS = doc.Element("connectionStrings").Elements("add").FirstOrDefault(x => x.Attribute("name").Value.Equals("dsConnection0101"));
			if (dsConnection0101CS == null) {
				dsConnection0101CS = MakeNodeDsConnection0101();
				doc.Element("connectionStrings").Add(dsConnection0101CS);
			}
			string existing = dsConnection0101CS.Attribute("connectionString").Value;
			if (UpdateConnectionString(server, database, user, pwd, existing)) {
				// The integrated-security form is chosen when either the user or the password is
				// empty; both are needed for the User ID form.
				if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pwd)) {
					dsConnection0101CS.Attribute("connectionString").Value = string.Format(trustedConnectionStringFormat, server, database);
				} else {
					dsConnection0101CS.Attribute("connectionString").Value = string.Format(uidConnectionStringFormat, server, database, user, pwd);
				}
				doc.Save(path, SaveOptions.None);
			}
		}
		/// <summary>
		/// A missing file yields an in-memory document whose root is connectionStrings with an
		/// empty dsConnection0101 entry; nothing is written here, so callers save it themselves.
		/// </summary>
		XDocument GetConnectionStringsConfig(string path) {
			if (File.Exists(path)) {
				return XDocument.Load(path);
			}
			return new XDocument(
				new XElement("connectionStrings",
					MakeNodeDsConnection0101()
				)
			);
		}
		XElement MakeNodeDsConnection0101() {
			return new XElement("add",
				new XAttribute("name", "dsConnection0101"),
				new XAttribute("connectionString", "")
			);
		}
	}
}
