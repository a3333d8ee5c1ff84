/*
 * Runs as a custom action of a Windows Installer setup for a web management console, reading
 * settings such as target, virdir, server and apppool from Context.Parameters. Install registers
 * an event log source and writes an Internet shortcut file, which it then copies to the desktop
 * and start menu as requested. Commit, which follows a successful install, writes a session state
 * config if none exists, fills in the dsConnection0101 connection string and moves the virtual
 * directory to WeltaZoAppPool when that pool exists. It also prunes old log files. Uninstall
 * removes the three shortcut files, and PathHelper supplies their locations, preferring the
 * all-users shell folders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.ComponentModel;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Microsoft.Win32;

namespace WeltaZo.ManCon.Installer
{
    [RunInstaller(true)]
    public class WeltaZoManConInstaller : System.Configuration.Install.Installer
    {
        public override void Install(IDictionary stateSaver)
        {
            // The EventLogInstaller must be added to Installers before base.Install runs, because
            // the base call is what executes the child installers; adding it afterwards would
            // leave the source unregistered.
            if (!EventLog.SourceExists("WeltaZo"))
            {
                var log = new EventLogInstaller();
                log.Source = "WeltaZo";
                log.Log = "Application";
                Installers.Add(log);
            }

            base.Install(stateSaver);

            try
            {
                // create shortcuts
                CreateFileDirectory(new FileInfo(PathHelper.Programs));
                // The shortcut under Program Files is written first because the desktop and start
                // menu shortcuts are copies of this file. If writing it fails, neither copy is
                // attempted.
                using (var writer = File.CreateText(PathHelper.Programs))
                {
                    writer.WriteLine("[InternetShortcut]");
                    writer.WriteLine(string.Format(GetUrlFormatForShortcut(), this.GetHostForShortCut(), Context.Parameters["virdir"]));
                    writer.Flush();
                    writer.Close();
                }

                // on desktop
                if (Context.Parameters["ondesktop"] == "1")
                    File.Copy(PathHelper.Programs, PathHelper.Desktop, true);

                // on start menu
                if (Context.Parameters["onstartmenu"] == "1")
                {
                    CreateFileDirectory(new FileInfo(PathHelper.StartMenuPrograms));
                    File.Copy(PathHelper.Programs, PathHelper.StartMenuPrograms, true);
                }
            }
            catch (UnauthorizedAccessException ex)
            {                
                // Shortcut failures are only logged, so a missing or partial shortcut never aborts
                // the installation.
                Context.LogMessage("Create shortcuts failed. " + ex.Message);
            }
            catch (IOException ex)
            {                
                Context.LogMessage("Create shortcuts failed. " + ex.Message);
            }
            catch (Exception ex)
            {                
                Context.LogMessage("Create shortcuts failed. " + ex.Message);
            }
        }

        public override void Commit(IDictionary savedState)
        {
            // Every step after base.Commit needs the "target" parameter, because GetFullPath
            // combines it with the file names.
            base.Commit(savedState);
            
            InitSessionStateConfig(GetFullPath("sessionState.config"));

            SetConnectionString(
                GetFullPath("ConnectionStrings.config"),
                Context.Parameters["server"],
                Context.Parameters["db"],
                Context.Parameters["user"],
                Context.Parameters["password"]
            );

			// Any failure while switching the app pool is swallowed inside SetWeltaZoAppPool, so
			// Commit continues to the log cleanup.
			SetWeltaZoAppPool(Context.Parameters["apppool"], Context.Parameters["virdir"]);

            // GetFullPath("Log") resolves to the Log folder of the installed site, and
            // DeleteAllButNewestLogFile then adds one more "Log" segment of its own.
            DeleteAllButNewestLogFile(GetFullPath("Log"));
        }

        public override void Uninstall(IDictionary savedState)
        {
            // Each shortcut is removed through DeleteFile, which ignores missing files and
            // swallows errors. Uninstall therefore never fails because of a shortcut.
            base.Uninstall(savedState);

            // start menu shortcut
            DeleteFile(PathHelper.StartMenuPrograms);

            // desktop shortcut
            DeleteFile(PathHelper.Desktop);

            // program shortcut
            DeleteFile(PathHelper.Programs);
        }

		/// <summary>
		/// Both formats take {0} as the server and {1} as the database. This trusted format is
		/// chosen when either the user or the password is empty.
		/// </summary>
		private readonly string trustedConnectionStringFormat = "Provider=SQLOLEDB;server={0};database={1};Integrated Security=SSPI;";
		private readonly string uidConnectionStringFormat= "Provider=SQLOLEDB;server={0};database={1};User ID={2};Password={3};";

        #region Helpers
        private void DeleteAllButNewestLogFile(string path)
        {
            // Only files matching *.dsapp.log in this folder are considered. Other files and
            // subfolders are left alone.
            path = Path.Combine(path, "Log");
            if (!Directory.Exists(path))
                return;

            var files = Directory.GetFiles(path, "*.dsapp.log")
                .Select(file => new FileInfo(file))
                .OrderByDescending(file => file.LastWriteTime).ToList();

            if (files.Count == 0)
                return;

            // skip first one which is the newest
            foreach (var file in files.Skip(1))
            {
                try
                {
                    // A failed delete is logged and the loop moves on, so one locked log file does
                    // not stop the others from being removed.
                    file.Delete();
                }
                catch (Exception ex)
                {
                    Context.LogMessage("Error deleting file '" + file.FullName + "': " + ex.Message);
                }
            }
        }

        private bool IsEnterprise
        {
            get
            {
                // Only the exact value "1" enables enterprise mode; empty, missing or any other
                // value means the Management layout. This choice drives both the shortcut URL and
                // every path from GetFullPath.
                if (string.IsNullOrEmpty(Context.Parameters["isEnterprise"]))
                    return false;

                return Context.Parameters["isEnterprise"] == "1";
            }
        }

        private string GetHostForShortCut()
        {
            // if the host name has been specified use that.
            if (!string.IsNullOrEmpty(Context.Parameters["hostname"]))
                return Context.Parameters["hostname"];

            var hostEntry = Dns.GetHostEntry(Dns.GetHostName());
            if (hostEntry.AddressList == null || hostEntry.AddressList.Length == 0)
                return IPAddress.Loopback.ToString();

            foreach (var address in hostEntry.AddressList)
            {
                if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    return address.ToString();
            }

            return IPAddress.Loopback.ToString();
        }

        private string GetUrlFormatForShortcut()
        {
            return IsEnterprise ? "URL=http://{0}/{1}/default.aspx" : "URL=http://{0}/{1}/Management/default.aspx";
        }

        private string GetFullPath(string path2)
        {
            // Enterprise installs keep their files directly under target; otherwise they go under
            // target\Management. For example, sessionState.config becomes
            // target\Management\sessionState.config.
            return IsEnterprise ? Path.Combine(Context.Parameters["target"], path2) : Path.Combine(Context.Parameters["target"], Path.Combine("Management", path2));
        }

        private void CreateFileDirectory(FileInfo item)
        {
            // Creating the parent folder is needed because File.CreateText and File.Copy do not
            // create missing directories.
            if (!item.Directory.Exists)
                Directory.CreateDirectory(item.DirectoryName);
        }

        private void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                try
                {
                    File.Delete(path);
                }
                catch { }
            }
        }

        /// <summary>
        /// Update the app pool for the current virtual directory to the WeltaZoAppPool if it's not WeltaZoAppPool.
        /// This method also assumes the host is the same machine the installer is running on, localhost.
        /// </summary>
        /// <param name="appPool"></param>
        /// <param name="virDir"></param>
        public void SetWeltaZoAppPool(string appPool, string virDir)
        {
            try
            {
                // The comparison ignores case; when the site already uses WeltaZoAppPool nothing
                // is changed.
                if (string.Compare(appPool, "WeltaZoAppPool", true) == 0)
                    return;

                // If the WeltaZoAppPool actually already exists, then update it to the virtual directory.
                if (WeltaZoAppPoolExists())
                {
                    // To change an application's application pool name in IIS 6.0, you set the AppPoolId metabase
                    // property to a new application pool name. Then, update the application to use the new application pool.
                    var dir = new DirectoryEntry(string.Format("IIS://localhost/W3SVC/1/Root/{0}", virDir));
                    if (dir != null)
                    {
                        // Only the metabase path of site 1 on localhost is updated, and only when
                        // the WeltaZoAppPool pool already exists; otherwise the site keeps its
                        // pool.
                        dir.Properties["AppPoolId"][0] = "WeltaZoAppPool";
                        // CommitChanges writes the new AppPoolId to the IIS metabase. Any
                        // exception from here or from the lookup is swallowed by the surrounding
                        // catch.
                        dir.CommitChanges();
                    }
                }
            }
            catch { }
        }

        public bool WeltaZoAppPoolExists()
        {
            // Hardcoding in localhost means that the installer is not intended to setup a remote server.
            var root = new DirectoryEntry("IIS://localhost/W3SVC/AppPools");
            // The pool is found only when a child named WeltaZoAppPool has the schema class
            // IIsApplicationPool.
            return root != null && root.Children.Find("WeltaZoAppPool", "IIsApplicationPool") != null;
        }

        private bool UpdateConnectionString(string server, string database, string user, string pwd, string existing)
        {
            // An empty existing string is always overwritten, even with empty server and database
            // values. A non-empty one is replaced only when both server and database are supplied,
            // and user and pwd play no part in this decision.
            if (string.IsNullOrEmpty(existing))
                return true;

            else if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(database))
                return false;

            return true;
        }

        private void SetConnectionString(string path, string server, string database, string user, string pwd)
        {
            if (string.IsNullOrEmpty(path))
                return;

            var doc = GetConnectionStringsConfig(path);
            // The entry is matched by its exact name attribute, dsConnection0101. When no such
            // entry exists, an empty one is appended so the steps below always have a
            // connectionString attribute to read.
            var dsConnection0101 = doc.Element("connectionStrings").Elements("add").FirstOrDefault(x => x.Attribute("name").Value.Equals("dsConnection0101"));

            if (dsConnection0101 == null)
            {
                dsConnection0101 = MakeNodeDsConnection0101();
                doc.Element("connectionStrings").Add(dsConnection0101);
            }

            var conn = dsConnection0101.Attribute("connectionString").Value;
            if (UpdateConnectionString(server, database, user, pwd, conn))
            {
                // Integrated Security is used unless both the user and the password are non-empty,
                // so a user name without a password still yields a trusted connection.
                if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pwd))
                    dsConnection0101.Attribute("connectionString").Value = string.Format(trustedConnectionStringFormat, server, database);
                else
                    dsConnection0101.Attribute("connectionString").Value = string.Format(uidConnectionStringFormat, server, database, user, pwd);
            }

            // The document is saved even when the connection string was left unchanged, which
            // creates the file when it came from a fallback or the default.
            doc.Save(path);
        }

        private XDocument GetConnectionStringsConfig(string path)
        {
            var file = new FileInfo(path);
            if (file.Exists)
                return XDocument.Load(file.FullName);

            try
            {
                // New DS 6.1.3 installs don't have the ConnectionStrings.config yet, because of lack of UAC rights.
                // We get it from one of the following, if they exist.
                // Enterprise: ..\WeltaZoEnterprise\ConnectionStrings.config
                // Management: ..\WeltaZo\ConnectionStrings.config
                const string ConnectionStringString = "ConnectionStrings.config";
                // The candidates are sibling folders of the config file's folder. For example,
                // target\Management\ConnectionStrings.config leads to
                // target\WeltaZoEnterprise\ConnectionStrings.config and then
                // target\WeltaZo\ConnectionStrings.config.
                var potentialPath = Path.Combine(file.Directory.Parent.FullName, @"WeltaZoEnterprise\" + ConnectionStringString);
                if (File.Exists(potentialPath))
                {
                    // Only the dsConnection0101 element is carried over, wrapped in a new
                    // connectionStrings root. Any other entries in the source file are dropped.
                    var foundConnectionString = XDocument.Load(potentialPath).Root.Elements().FirstOrDefault(x => x.Name == "add" && x.Attribute("name").Value == "dsConnection0101");
                    if (foundConnectionString != null)
                        return new XDocument(new XElement("connectionStrings", foundConnectionString));
                }
                potentialPath = Path.Combine(file.Directory.Parent.FullName, @"WeltaZo\" + ConnectionStringString);
                if (File.Exists(potentialPath))
                {
                    var foundConnectionString = XDocument.Load(potentialPath).Root.Elements().FirstOrDefault(x => x.Name == "add" && x.Attribute("name").Value == "dsConnection0101");
                    if (foundConnectionString != null)
                        return new XDocument(new XElement("connectionStrings", foundConnectionString));
                }
            }
            catch { } // This isn't terribly important, if it fails we'll go the new default route after this method returns.

            // The default is a document holding a single dsConnection0101 entry with an empty
            // connection string. SetConnectionString will always overwrite that empty value.
            return new XDocument(new XElement("connectionStrings", MakeNodeDsConnection0101()));
        }

        private XElement MakeNodeDsConnection0101()
        {
            return new XElement("add",
                            new XAttribute("name", "dsConnection0101"),
                            new XAttribute("connectionString", "")
                            );
        }


        private void InitSessionStateConfig(string path)
        {
            // An existing file is never touched, so settings a site has already changed survive
            // reinstalls.
            if (!File.Exists(path))
            {
                string config = "<!-- mode InProc | StateServer -->\r\n" +
                "<sessionState mode='StateServer'\r\n" +
                "    stateConnectionString='tcpip=127.0.0.1:42424'\r\n" +
                "    cookieless='false'\r\n" +
                "    timeout='25'/>\r\n";

                // Replacing the single quotes makes the written XML use double-quoted attributes.
                File.WriteAllText(path, config.Replace("'", "\""));
            }
        }
        #endregion
    }

    public sealed class PathHelper
    {
        #region SpecialFolder
        // some special folders not in Environment.SpecialFolders enumeration
        // so this is why we are using the windows api to get those.
        private const int CSIDL_COMMON_STARTMENU = 0x0016;
        private const int CSIDL_COMMON_PROGRAMS = 0x0017;
        private const int CSIDL_COMMON_STARTUP = 0x0018;
        private const int CSIDL_COMMON_DESKTOPDIRECTORY = 0x0019;

        /// <summary>
        /// Passing false as fCreate means the shell only reports the folder path and does not
        /// create a missing folder.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("shell32.dll")]
        private static extern bool SHGetSpecialFolderPath([System.Runtime.InteropServices.In()] IntPtr hwndOwner, [System.Runtime.InteropServices.Out()] System.Text.StringBuilder lpszPath, int nFolder, bool fCreate);
        #endregion

        private PathHelper()
        {
        }

        /// <summary>
        /// The shortcut goes on the all-users desktop when the shell returns it. Otherwise it falls
        /// back to the current user's desktop folder.
        /// </summary>
        public static string Desktop
        {
            get
            {
                var path = AllUsersDesktop();
                if (string.IsNullOrEmpty(path))
                    path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

                return Path.Combine(path, @"WeltaZo Management Console.url");
            }
        }

        public static string Programs
        {
            get
            {
                // This file lives under Program Files\WeltaZo and is the source for both copies
                // made during Install.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"WeltaZo\WeltaZo ManagementConsole.url");
            }
        }

        public static string StartMenuPrograms
        {
            get
            {
                // This prefers the all-users Programs folder and falls back to the current user's
                // Start Menu\Programs. In both cases the shortcut sits in a WeltaZo subfolder,
                // which Install creates first.
                var path = AllUsersStartMenuPrograms();
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "Programs");

                return Path.Combine(path, @"WeltaZo\WeltaZo ManagementConsole.url");
            }
        }

        private static string AllUsersDesktop()
        {
            return GetFolderOrNull(CSIDL_COMMON_DESKTOPDIRECTORY);
        }

        private static string AllUsersStartMenuPrograms()
        {
            return GetFolderOrNull(CSIDL_COMMON_PROGRAMS);
        }

        private static string GetFolderOrNull(int csidl)
        {
            // The 260-character buffer matches the Windows MAX_PATH limit that
            // SHGetSpecialFolderPath writes into.
            var path = new StringBuilder(260);

            // A false return means the folder could not be resolved, so callers receive null and
            // use their per-user fallbacks.
            if (!SHGetSpecialFolderPath(IntPtr.Zero, path, csidl, false))
                return null;

            if (path == null)
                return null;
            
            return path.ToString();
        }
    }
}
