/*
 * Keeps one process-wide cache of plugin instances and fills it by reflecting over the DLLs in a
 * plugin folder. PluginFinder calls GetPlugins per interface; the first call for an interface
 * scans the folder and instantiates each public concrete class implementing it, and later calls
 * reuse those instances until Reset empties the cache. Uploads are probed with ContainsPlugin, and
 * old files are dropped with RemoveAll or RemoveByName; a file that cannot be deleted is renamed
 * with a .remove suffix, and CleanUp deletes such files when the singleton is created and on every
 * Reset. Cache access and file removal share instanceLock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics;
using WeltaZo.Plugins;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Core;
using System.Reflection;

namespace WeltaZo.Web.Components
{
    internal sealed class PluginLoader
    {
        /// <summary>
        /// The single instance; instanceLock below guards the plugins list and the folder changes.
        /// </summary>
        private static readonly PluginLoader instance;
        private static readonly object instanceLock;

        /// <summary>
        /// The instance is created before instanceLock is assigned; this order works because the
        /// constructor only runs CleanUp, which takes no lock.
        /// </summary>
        static PluginLoader()
        {
            instance = new PluginLoader();
            instanceLock = new Object();
        }

        /// <summary>
        /// Holds instances of every interface together; Exists and All filter it by runtime type,
        /// so one list serves all plugin folders.
        /// </summary>
        private readonly List<object> plugins = new List<object>();

        /// <summary>
        /// Needs the Plugins root to exist: Directory.GetFiles in CleanUp throws for a missing
        /// folder, and here that exception would come out of the type initializer.
        /// </summary>
        private PluginLoader()
        {
            CleanUp();
        }

        public static PluginLoader Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// The cache test is per interface: once any instance of T is cached the folder is not read
        /// again, so a DLL copied in afterwards is only seen after Reset. When nothing was found,
        /// the next call scans again. For IReportPlugin the WeltaZo.Reports assembly is read first
        /// and its instances are added ahead of folder ones.
        /// </summary>
        public IEnumerable<T> GetPlugins<T>(string path)
        {
            lock (instanceLock)
            {
                if (Exists<T>()) return All<T>();
                if (typeof(T) == typeof(IReportPlugin))
                {
                    plugins.AddRange(LoadFromReportsProject());
                }
                if (Directory.Exists(path))
                {
                    // Only names ending in .dll are scanned, so renamed "*.dll.remove" files are
                    // skipped.
                    var files = Directory.GetFiles(path, "*.dll");
                    foreach (var file in files)
                    {
                        var assembly = LoadAssembly(file);
                        try
                        {
                            var types = assembly.GetTypes();
                            foreach (var type in types)
                            {
                                // GetInterfaces includes interfaces inherited through base classes
                                // and other interfaces, so indirect implementers count; internal,
                                // abstract and struct types are skipped.
                                var filterType = type.IsAbstract == false && type.IsClass && !type.IsNotPublic && type.GetInterfaces().Contains(typeof(T));
                                if (filterType)
                                {
                                    try
                                    {
                                        // Needs a public parameterless constructor; a failure is
                                        // rethrown naming the interface and assembly and stops the
                                        // whole scan, while instances already added stay in the
                                        // cache.
                                        var plugin = (T)assembly.CreateInstance(type.FullName, true, BindingFlags.CreateInstance, null, null, null, null);
                                        plugins.Add(plugin);
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new Exception(string.Format("Unable to load type: {0} in assembly: {1}", typeof(T).ToString(), assembly.FullName), ex);
                                    }
                                }
                            }
                        }
                        catch (ReflectionTypeLoadException ex)
                        {
                            // Only when inner loader exceptions are present is the first message
                            // logged with the full exception and the scan aborted; with none, this
                            // assembly contributes nothing and the loop moves on.
                            if (ex.LoaderExceptions != null && ex.LoaderExceptions.Length > 0)
                            {
                                LogHelper.Log(string.Format("Unable to load plugin in assembly: {0} message: {1}", assembly.FullName, ex.LoaderExceptions[0].Message), EventLogEntryType.Error);
                                LogHelper.Log(ex);
                                throw new Exception("Unable to load plugin in assembly: " + assembly.FullName);
                            }
                        }
                    }
                }
                // All returns a deferred query over the shared list, so it is evaluated later by
                // the caller, outside the lock, against the list as it is then.
                return All<T>();
            }
        }

        /// <summary>
        /// Same filter and constructor rules as the folder scan, applied to the WeltaZo.Reports
        /// assembly loaded by name; Assembly.Load sits outside the try, so its exceptions reach
        /// GetPlugins' caller.
        /// </summary>
        private IEnumerable<IReportPlugin> LoadFromReportsProject()
        {
            var result = new List<IReportPlugin>();
            var assembly = Assembly.Load("WeltaZo.Reports");
            try
            {
                assembly.GetTypes();
                var types = assembly.GetTypes();
                foreach (var type in types)
                {
                    var filterType = type.IsAbstract == false && type.IsClass && !type.IsNotPublic && type.GetInterfaces().Contains(typeof(IReportPlugin));
                    if (filterType)
                    {
                        try
                        {
                            var plugin = (IReportPlugin)assembly.CreateInstance(type.FullName, true, BindingFlags.CreateInstance, null, null, null, null);
                            result.Add(plugin);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception(string.Format("Unable to load type: {0} in assembly: {1}", "IReportPlugin", assembly.FullName), ex);
                        }
                    }
                }
                return result;
            }
            catch (ReflectionTypeLoadException ex)
            {
                if (ex.LoaderExceptions != null && ex.LoaderExceptions.Length > 0)
                {
                    LogHelper.Log(string.Format("Unable to load plugin in assembly: {0} message: {1}", assembly.FullName, ex.LoaderExceptions[0].Message), EventLogEntryType.Error);
                    LogHelper.Log(ex);
                    throw new Exception("Unable to load plugin in assembly: " + assembly.FullName);
                }
                // Reached when GetTypes fails without inner loader exceptions: the list built so
                // far, empty at this point, is returned.
                return result;
            }
        }

        /// <summary>
        /// When a sibling named path + ".remove" exists, loading goes through LoadFile on the short
        /// path from FileHelper.GetShortPath, a different path string from the one LoadFrom would
        /// use; an empty short path falls back to LoadFrom.
        /// </summary>
        private Assembly LoadAssembly(string path)
        {
            if (File.Exists(path + ".remove"))
            {
                var shortPath = FileHelper.GetShortPath(path);
                if (!string.IsNullOrEmpty(shortPath)) return Assembly.LoadFile(shortPath);
            }
            return Assembly.LoadFrom(path);
        }

        /// <summary>
        /// Loads the bytes as an assembly into the current application domain and reports whether
        /// any public concrete class implements T. Null, empty or unloadable bytes and any
        /// reflection error give false instead of throwing.
        /// </summary>
        public bool ContainsPlugin<T>(byte[] target)
        {
            if (target == null) return false;
            if (target.Length == 0) return false;
            try
            {
                var assembly = Assembly.Load(target);
                var types = assembly.GetTypes();
                foreach (var type in types)
                {
                    var filterType = type.IsAbstract == false && type.IsClass && !type.IsNotPublic && type.GetInterfaces().Contains(typeof(T));
                    if (filterType) return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The two shipments interfaces are treated as one, so asking for either accepts a class
        /// implementing either. A missing file or any exception gives false; the lock on the
        /// interned path string makes checks of the same path run one at a time.
        /// </summary>
        public bool ContainsPlugin<T>(string filePath)
        {
            if (File.Exists(filePath))
            {
                lock (string.Intern(filePath))
                {
                    try
                    {
                        var assembly = Assembly.Load(filePath);
                        var types = assembly.GetTypes();
                        foreach (var type in types)
                        {
                            var filterType = (type.IsAbstract == false && type.IsClass && !type.IsNotPublic);
                            if (filterType)
                            {
                                var interfaces = type.GetInterfaces();
                                if (typeof(T) == typeof(IShipmentsPlugin) || typeof(T) == typeof(IShipmentsPlugin2))
                                    return interfaces.Contains(typeof(IShipmentsPlugin)) || interfaces.Contains(typeof(IShipmentsPlugin2));
                                else if (interfaces.Contains(typeof(T))) return true;
                            }
                        }
                        return false;
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Both shipments versions map to one removal because they share a folder; interfaces not
        /// listed, such as IReportPlugin, remove nothing.
        /// </summary>
        public void RemoveAll(Type plugin, string path)
        {
            if (plugin == typeof(IShipmentsPlugin) || plugin == typeof(IShipmentsPlugin2)) Remove<IShipmentsPlugin>(path);
            if (plugin == typeof(IClosePlugin)) Remove<IClosePlugin>(path);
            if (plugin == typeof(ILabelPlugin)) Remove<ILabelPlugin>(path);
            if (plugin == typeof(ILoginPlugin)) Remove<ILoginPlugin>(path);
            if (plugin == typeof(ISpecialServicePlugin)) Remove<ISpecialServicePlugin>(path);
            if (plugin == typeof(IShipmentHistoryPlugin)) Remove<IShipmentHistoryPlugin>(path);
            if (plugin == typeof(IDailyPickupPlugin)) Remove<IDailyPickupPlugin>(path);
            if (plugin == typeof(IExternalRatePlugin)) Remove<IExternalRatePlugin>(path);
        }

        /// <summary>
        /// T only picks the case in RemoveAll; the loop does not filter by it, so every .dll in
        /// path is deleted. A file that cannot be deleted, such as a locked one, is moved to the
        /// next free name based on file + ".remove", and errors from that move are ignored.
        /// </summary>
        private void Remove<T>(string path)
        {
            lock (instanceLock)
            {
                if (Directory.Exists(path))
                {
                    var files = Directory.GetFiles(path, "*.dll");
                    foreach (var file in files)
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch
                        {
                            try
                            {
                                var newFile = FileHelper.NextAvailableFilename(file + ".remove");
                                File.Move(file, newFile);
                            }
                            catch { }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes at most one file, the first whose name equals fileName ignoring case, with the
        /// same delete-then-rename fallback as Remove; Directory.GetFiles throws if path does not
        /// exist.
        /// </summary>
        public void RemoveByName(string path, string fileName)
        {
            lock (instanceLock)
            {
                var actualFile = Directory.GetFiles(path).FirstOrDefault(x => Path.GetFileName(x).Equals(fileName, StringComparison.OrdinalIgnoreCase));
                if (actualFile != null)
                {
                    try
                    {
                        File.Delete(actualFile);
                    }
                    catch
                    {
                        try
                        {
                            var newFile = FileHelper.NextAvailableFilename(actualFile + ".remove");
                            File.Move(actualFile, newFile);
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Drops every cached instance under the lock, deletes leftover .remove files and runs a
        /// full collection with pending finalizers so dropped plugin objects can be finalized;
        /// assemblies already loaded stay in the application domain. The forceReload step runs
        /// outside the lock and swallows its errors.
        /// </summary>
        public void Reset(bool forceReload)
        {
            lock (instanceLock)
            {
                if (plugins != null)
                {
                    for (var i = 0; i < plugins.Count; i++)
                    {
                        plugins[i] = null;
                    }
                    plugins.Clear();
                }
                CleanUp();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            if (forceReload)
            {
                try
                {
                    var content = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
                    // Overwriting bin\reset.dep changes the bin folder, which ASP.NET watches and
                    // answers by restarting the application; the same timestamp is appended to
                    // Log\reset.dep.log, creating the Log folder if needed.
                    var file = new FileInfo(Path.Combine(new string[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin\\reset.dep") }));
                    File.WriteAllText(file.FullName, content);
                    var file2 = new FileInfo(Path.Combine(new string[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log\\reset.dep.log") }));
                    if (!file2.Directory.Exists)
                    {
                        Directory.CreateDirectory(file2.Directory.FullName);
                    }
                    File.AppendAllText(file2.FullName, content);
                }
                catch { }
            }
        }
        /// <summary>
        /// Searches all subfolders of the Plugins root; a .remove file that still cannot be deleted
        /// stays until the next run.
        /// </summary>
        private void CleanUp()
        {
            var files = Directory.GetFiles(PluginFinder.RootPath, "*.remove", SearchOption.AllDirectories);
            foreach (var file in files)
            {
                try
                {
                    File.Delete(file);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Filtering by runtime type means an instance implementing several interfaces answers for
        /// each of them.
        /// </summary>
        private bool Exists<T>()
        {
            return plugins.OfType<T>().Count() > 0;
        }

        private IEnumerable<T> All<T>()
        {
            return plugins.Where(x => x is T).Cast<T>();
        }
    }
}
