/*
 * Maps each plugin interface to its own subfolder under the application's Plugins directory and
 * hands out plugin instances for those interfaces; the single-plugin getters fall back to built-in
 * empty or basic implementations when the folder yields none. Lookups go through FindAll, which
 * asks the shared PluginLoader singleton to scan the mapped folder or reuse its cache. Uploads
 * enter through AddNew: the request name becomes an interface, old files are removed, the bytes
 * are written under a random name inside the validated folder, and the loader cache is cleared so
 * the next lookup rescans. IsValidIncomingPluginType checks raw bytes for a matching class; AddNew
 * itself does not call it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using WeltaZo.Plugins;
using WeltaZo.Web.Core.Engine;

namespace WeltaZo.Web.Components
{
    public sealed class PluginFinder : IPluginFinder
    {
        /// <summary>
        /// Fixed once at type initialization from the AppDomain base directory;
        /// PluginLoader.CleanUp reads it through RootPath, so both classes work on the same folder
        /// tree.
        /// </summary>
        private static string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins");

        /// <summary>
        /// Filled in the constructor and only read afterwards. IShipmentsPlugin and
        /// IShipmentsPlugin2 map to the same Shipments folder, so both interfaces are discovered
        /// from the same DLLs.
        /// </summary>
        private Dictionary<Type, string> paths = new Dictionary<Type, string>();

        public static string RootPath
        {
            get
            {
                return root;
            }
        }

        public PluginFinder()
        {
            paths.Add(typeof(IAddressValidationPlugin), Path.Combine(root, "AddressValidation"));
            paths.Add(typeof(IClosePlugin), Path.Combine(root, "Close"));
            paths.Add(typeof(ICloseEmailPlugin), Path.Combine(root, "CloseEmail"));
            paths.Add(typeof(IIdocPlugin), Path.Combine(root, "Idocs"));
            paths.Add(typeof(ILabelPlugin), Path.Combine(root, "Label"));
            paths.Add(typeof(ILoginPlugin), Path.Combine(root, "Login"));
            paths.Add(typeof(IPackageContentsPlugin), Path.Combine(root, "PackageContents"));
            paths.Add(typeof(IReportPlugin), Path.Combine(root, "Report"));
            paths.Add(typeof(IShipmentsPlugin), Path.Combine(root, "Shipments"));
            paths.Add(typeof(IShipmentsPlugin2), Path.Combine(root, "Shipments"));
            paths.Add(typeof(IShipmentHistoryPlugin), Path.Combine(root, "ShipmentHistory"));
            paths.Add(typeof(IShipmentRecorderPlugin), Path.Combine(root, "ShipmentRecorder"));
            paths.Add(typeof(ISpecialServicePlugin), Path.Combine(root, "SpecialService"));
            paths.Add(typeof(IDailyPickupPlugin), Path.Combine(root, "DailyPickup"));
            paths.Add(typeof(IExternalRatePlugin), Path.Combine(root, "ExternalRate"));
        }

        /// <summary>
        /// Pattern used by most singular getters: the first instance the loader returned wins, and
        /// a new empty implementation is returned when the folder has none, so callers get an
        /// object rather than null when nothing is installed.
        /// </summary>
        public IAddressValidationPlugin GetAddressValidationPlugin()
        {
            var plugins = FindAll<IAddressValidationPlugin>();
            if (plugins != null && plugins.Count() > 0) return plugins.ElementAt(0);
            return new EmptyAddressValidationPlugin();
        }

        public IClosePlugin GetClosePlugin()
        {
            var plugins = FindAll<IClosePlugin>();
            if (plugins != null && plugins.Count() > 0) return plugins.ElementAt(0);
            return new EmptyClosePlugin();
        }

        /// <summary>
        /// Returns a new EmptyCloseEmailPlugin on every call; the CloseEmail folder mapped in the
        /// constructor is not scanned here.
        /// </summary>
        public ICloseEmailPlugin GetCloseEmailPlugin()
        {
            return new EmptyCloseEmailPlugin();
        }

        /// <summary>
        /// Returns a new EmptyIdocPlugin on every call; the Idocs folder is not scanned here.
        /// </summary>
        public IIdocPlugin GetIdocPlugin()
        {
            return new EmptyIdocPlugin();
        }

        public ILabelPlugin GetLabelPlugin()
        {
            var plugins = FindAll<ILabelPlugin>();
            if (plugins != null && plugins.Count() > 0) return plugins.ElementAt(0);
            return new EmptyLabelPlugin();
        }

        /// <summary>
        /// The fallback here is BasicLoginPlugin from the login plugin namespace rather than an
        /// Empty stub.
        /// </summary>
        public ILoginPlugin GetLoginPlugin()
        {
            var plugins = FindAll<ILoginPlugin>();
            if (plugins != null && plugins.Count() > 0) return plugins.ElementAt(0);
            return new WeltaZo.Plugins.Login.BasicLoginPlugin();
        }

        public IPackageContentsPlugin GetPackageContentsPlugin()
        {
            var plugins = FindAll<IPackageContentsPlugin>();
            if (plugins != null && plugins.Count() > 0) return plugins.ElementAt(0);
            return new SimplePackageContentsPlugin();
        }

        /// <summary>
        /// Returns the whole deferred sequence, possibly empty; for reports the loader also adds
        /// plugins found in the WeltaZo.Reports assembly ahead of those from the Report folder.
        /// </summary>
        public IEnumerable<IReportPlugin> GetReportPlugins()
        {
            return FindAll<IReportPlugin>();
        }

        public IEnumerable<IShipmentRecorderPlugin> GetShipmentRecorderPlugins()
        {
            return FindAll<IShipmentRecorderPlugin>();
        }

        /// <summary>
        /// Resolution order: a version-2 plugin is returned as is; otherwise the first version-1
        /// plugin is wrapped in ShipmentsPluginAdapter so callers only deal with IShipmentsPlugin2;
        /// only when neither exists is the empty plugin used.
        /// </summary>
        public IShipmentsPlugin2 GetShipmentsPlugin()
        {
            var plugins = FindAll<IShipmentsPlugin2>();
            if (plugins != null && plugins.Count() > 0) return plugins.ElementAt(0);
            var plugin1 = GetShipmentsPlugin1();
            if (plugin1 != null) return new ShipmentsPluginAdapter(plugin1);
            return new EmptyShipmentsPlugin();
        }

        /// <summary>
        /// Returns null rather than an empty stub so GetShipmentsPlugin can tell that no version-1
        /// plugin exists.
        /// </summary>
        private IShipmentsPlugin GetShipmentsPlugin1()
        {
            var plugins = FindAll<IShipmentsPlugin>();
            if (plugins != null && plugins.Count() > 0) return plugins.ElementAt(0);
            return null;
        }

        public IShipmentHistoryPlugin GetShipmentHistoryPlugin()
        {
            var plugins = FindAll<IShipmentHistoryPlugin>();
            if (plugins != null && plugins.Count() > 0) return plugins.ElementAt(0);
            return new EmptyShipmentHistoryPlugin();
        }

        /// <summary>
        /// Unlike the other singular getters, every recorder plugin is kept: two DLLs in
        /// ShipmentRecorder give one AggregateOfShipmentRecorderPlugin built from both instances.
        /// </summary>
        public IShipmentRecorderPlugin GetShipmentRecorderPlugin()
        {
            var plugins = FindAll<IShipmentRecorderPlugin>();
            if (plugins != null && plugins.Count() > 0)
            {
                return new AggregateOfShipmentRecorderPlugin(plugins);
            }
            return new EmptyShipmentRecorderPlugin();
        }

        public ISpecialServicePlugin GetSpecialServicePlugin()
        {
            var plugins = FindAll<ISpecialServicePlugin>();
            if (plugins != null && plugins.Count() > 0) return plugins.ElementAt(0);
            return new EmptySpecialServicePlugin();
        }

        public IDailyPickupPlugin GetDailyPickupPlugin()
        {
            var plugins = FindAll<IDailyPickupPlugin>();
            if (plugins != null && plugins.Count() > 0) return plugins.ElementAt(0);
            return new EmptyDailyPickupPlugin();
        }

        public IExternalRatePlugin GetExternalRatePlugin()
        {
            var plugins = FindAll<IExternalRatePlugin>();
            if (plugins != null && plugins.Count() > 0) return plugins.ElementAt(0);
            return new EmptyExternalRatePlugin();
        }

        /// <summary>
        /// A null or empty loader result becomes an empty array, so callers can test Count()
        /// without a null check; a non-empty result is the loader's deferred query, passed through
        /// unchanged.
        /// </summary>
        private IEnumerable<T> FindAll<T>()
        {
            var plugins = PluginLoader.Instance.GetPlugins<T>(GetPathByType(typeof(T)));
            if (plugins == null || plugins.Count() == 0) return new T[] { };
            return plugins;
        }

        /// <summary>
        /// Lists the folders of eleven interfaces; the Shipments folder appears once through
        /// IShipmentsPlugin, and the AddressValidation, CloseEmail and Idocs folders are not
        /// included.
        /// </summary>
        public string[] GetAllPaths()
        {
            return new string[] 
            {
                GetPathByType(typeof(IShipmentsPlugin)),
                GetPathByType(typeof(IReportPlugin)),
                GetPathByType(typeof(IShipmentRecorderPlugin)),
                GetPathByType(typeof(IShipmentHistoryPlugin)),
                GetPathByType(typeof(ILabelPlugin)),
                GetPathByType(typeof(IClosePlugin)),
                GetPathByType(typeof(ILoginPlugin)),
                GetPathByType(typeof(ISpecialServicePlugin)),
                GetPathByType(typeof(IDailyPickupPlugin)),
                GetPathByType(typeof(IPackageContentsPlugin)),
                GetPathByType(typeof(IExternalRatePlugin))
            };
        }

        /// <summary>
        /// Matching ignores case, so "special service" and "Special Service" both give
        /// ISpecialServicePlugin. "Shipments" yields the version-1 interface, which GetPathByType
        /// and AllowsOnlyOne treat like version 2. Null or empty input throws
        /// ArgumentNullException; any other name, such as "Close Email", throws ArgumentException.
        /// </summary>
        public Type GetTypeFromRequest(string request)
        {
            if (string.IsNullOrEmpty(request)) throw new ArgumentNullException("Requested plugin type");
            if (string.Compare(request, "Shipments", true) == 0) return typeof(IShipmentsPlugin);
            if (string.Compare(request, "Close", true) == 0) return typeof(IClosePlugin);
            if (string.Compare(request, "Label", true) == 0) return typeof(ILabelPlugin);
            if (string.Compare(request, "Login", true) == 0) return typeof(ILoginPlugin);
            if (string.Compare(request, "Special Service", true) == 0) return typeof(ISpecialServicePlugin);
            if (string.Compare(request, "Shipment Recorder", true) == 0) return typeof(IShipmentRecorderPlugin);
            if (string.Compare(request, "Shipment History", true) == 0) return typeof(IShipmentHistoryPlugin);
            if (string.Compare(request, "Daily Pickup", true) == 0) return typeof(IDailyPickupPlugin);
            if (string.Compare(request, "Package Contents", true) == 0) return typeof(IPackageContentsPlugin);
            if (string.Compare(request, "Report", true) == 0) return typeof(IReportPlugin);
            if (string.Compare(request, "External Rate", true) == 0) return typeof(IExternalRatePlugin);
            throw new ArgumentException("Unknown plugin type");
        }

        /// <summary>
        /// Interfaces answered true keep one DLL per folder because AddNew clears the whole folder
        /// first; Report, ShipmentRecorder, DailyPickup, PackageContents and any unlisted type give
        /// false and may hold several files.
        /// </summary>
        public bool AllowsOnlyOne(Type plugin)
        {
            if (plugin == typeof(IShipmentsPlugin) || plugin == typeof(IShipmentsPlugin2)) return true;
            if (plugin == typeof(IClosePlugin)) return true;
            if (plugin == typeof(IExternalRatePlugin)) return true;
            if (plugin == typeof(ILabelPlugin)) return true;
            if (plugin == typeof(ILoginPlugin)) return true;
            if (plugin == typeof(ISpecialServicePlugin)) return true;
            if (plugin == typeof(IShipmentHistoryPlugin)) return true;
            return false;
        }

        /// <summary>
        /// A request name that GetTypeFromRequest rejects throws before anything on disk changes.
        /// </summary>
        public PluginMetaData AddNew(string request, byte[] raw, string fileName)
        {
            return AddNew(GetTypeFromRequest(request), raw, fileName);
        }

        /// <summary>
        /// The bytes are not checked against the plugin interface here; that is the separate
        /// IsValidIncomingPluginType call.
        /// </summary>
        public PluginMetaData AddNew(Type plugin, byte[] raw, string fileName)
        {
            var path = GetPathByType(plugin);
            // Single-instance types lose every DLL in the folder. Others lose only a file whose
            // name equals fileName ignoring case, and RemoveByName needs the folder to exist.
            if (AllowsOnlyOne(plugin))
            {
                PluginLoader.Instance.RemoveAll(plugin, path);
            }
            else
            {
                PluginLoader.Instance.RemoveByName(path, fileName);
            }
            // The file on disk never takes the uploaded fileName; fileName only decides which old
            // file RemoveByName drops.
            var destination = SecureRandom.GetNextAlphaDigitSeries(7) + ".dll";
            // Validation runs before writing, so a folder or name that fails the checks throws and
            // nothing is written.
            var filePath = GetValidatedFilePath(path, destination);
            File.WriteAllBytes(filePath, raw);
            // Clears the loader cache without forcing an application restart, so the next FindAll
            // rescans the folder and creates the new plugin.
            PluginLoader.Instance.Reset(false);
            var result = new PluginMetaData();
            var info = new FileInfo(filePath);
            // Modified comes from the creation time of the file just written, and Name is the
            // random stored name, not the upload name.
            result.Modified = info.CreationTime;
            result.Name = info.Name;
            var version = FileVersionInfo.GetVersionInfo(filePath);
            if (version != null)
            {
                result.Version = version.FileVersion;
                result.OriginalFileName = version.OriginalFilename;
                result.ProductName = version.ProductName;
            }
            else
            {
                result.Version = "1.0.0.0";
            }
            return result;
        }

        /// <summary>
        /// Any interface without a mapping falls back to the Plugins root; typeof(string) gives the
        /// root itself rather than throwing.
        /// </summary>
        public string GetPathByType(Type request)
        {
            if (!paths.ContainsKey(request)) return root;
            return paths[request];
        }

        /// <summary>
        /// The name is matched ignoring case and the loader inspects the bytes for a public
        /// concrete class implementing the matching interface; for "Shipments" either interface
        /// version passes. An unknown name, null or empty bytes, or bytes that fail to load all
        /// give false.
        /// </summary>
        public bool IsValidIncomingPluginType(byte[] incoming, string pluginType)
        {
            if (string.Compare(pluginType, "Shipments", true) == 0)
            {
                if (PluginLoader.Instance.ContainsPlugin<IShipmentsPlugin2>(incoming)) return true;
                if (PluginLoader.Instance.ContainsPlugin<IShipmentsPlugin>(incoming)) return true;
            }
            if (string.Compare(pluginType, "Close", true) == 0 && PluginLoader.Instance.ContainsPlugin<IClosePlugin>(incoming)) return true;
            if (string.Compare(pluginType, "Label", true) == 0 && PluginLoader.Instance.ContainsPlugin<ILabelPlugin>(incoming)) return true;
            if (string.Compare(pluginType, "Login", true) == 0 && PluginLoader.Instance.ContainsPlugin<ILoginPlugin>(incoming)) return true;
            if (string.Compare(pluginType, "Special Service", true) == 0 && PluginLoader.Instance.ContainsPlugin<ISpecialServicePlugin>(incoming)) return true;
            if (string.Compare(pluginType, "Shipment Recorder", true) == 0 && PluginLoader.Instance.ContainsPlugin<IShipmentRecorderPlugin>(incoming)) return true;
            if (string.Compare(pluginType, "Shipment History", true) == 0 && PluginLoader.Instance.ContainsPlugin<IShipmentHistoryPlugin>(incoming)) return true;
            if (string.Compare(pluginType, "Daily Pickup", true) == 0 && PluginLoader.Instance.ContainsPlugin<IDailyPickupPlugin>(incoming)) return true;
            if (string.Compare(pluginType, "Package Contents", true) == 0 && PluginLoader.Instance.ContainsPlugin<IPackageContentsPlugin>(incoming)) return true;
            if (string.Compare(pluginType, "External Rate", true) == 0 && PluginLoader.Instance.ContainsPlugin<IExternalRatePlugin>(incoming)) return true;
            if (string.Compare(pluginType, "Report", true) == 0 && PluginLoader.Instance.ContainsPlugin<IReportPlugin>(incoming)) return true;
            return false;
        }
        /// <summary>
        /// Both inputs are URL-decoded before checking. A name such as "..%5Cx.dll" decodes to
        /// "..\x.dll" and fails the file-name character check, since separators are invalid there;
        /// the combined full path must also start with the folder path, compared ignoring case.
        /// Folder "C:\app\Plugins\Label" with name "ab.dll" gives "C:\app\Plugins\Label\ab.dll".
        /// Every failure throws a plain Exception with the same message.
        /// </summary>
        private string GetValidatedFilePath(string path, string fileName)
        {
            if (string.IsNullOrEmpty(path)) throw new Exception("Invalid File Path");
            if (string.IsNullOrEmpty(fileName)) throw new Exception("Invalid File Path");
            var pluginPath = Path.GetFullPath(HttpUtility.UrlDecode(path));
            if (pluginPath.IndexOfAny(Path.GetInvalidPathChars()) > -1) throw new Exception("Invalid File Path");
            var fixedFilenName = HttpUtility.UrlDecode(fileName);
            if (fixedFilenName.IndexOfAny(Path.GetInvalidFileNameChars()) > -1) throw new Exception("Invalid File Path");
            var destination = Path.GetFullPath(Path.Combine(pluginPath, fixedFilenName));
            if (!destination.StartsWith(pluginPath, StringComparison.OrdinalIgnoreCase)) throw new Exception("Invalid File Path");
            return destination;
        }
    }
}
