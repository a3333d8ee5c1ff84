/*
 * Loads a peak season surcharge package from an extracted directory into two database tables,
 * optionally parking the extract in a per-version staging folder first. Import picks a path from
 * configuration. StageExtract reads version.txt through ReadPssVersion, then either moves the
 * extract into staging or discards it when staging already holds a complete copy. LoadTables
 * clears and bulk-copies both tables inside one transaction and times the work with the shared
 * stopwatch. Batch size, timeouts and truncate-versus-delete are read from app settings on every
 * access, so a changed setting applies to the next import.
 */
using Bx;
using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;

namespace Zd
{
    /// <summary>
    /// Imports one extracted PSS package into rstRouteDalsalorPSSDate and rstRouteDalsalorPSSRate. The
    /// stopwatch lives on the instance, so two imports running on one instance share and overwrite
    /// its timing.
    /// </summary>
    sealed class DalsalorPssImporter
    {
        // Use an instance-level variable to allow shared class use with multiple DALSALOR PSS Files.
        Stopwatch _stopWatch;

        public DalsalorPssImporter()
        { }

        /// <summary>
        /// The DalsalorPssLoadMode setting picks the path: abA only stages, abB loads only a version
        /// staged by an earlier run, solmeRen stages and then loads, and anything else (including an
        /// unparsable value) loads straight from the extract.
        /// </summary>
        public aed Import(FileInfo incoming)
        {
            // Every later step works on the directory returned here or on the staging folder it is
            // moved to.
            DirectoryInfo extractDirectory = Ex.EG.EI(incoming);

            switch (this.LoadMode)
            {
                case abz.abA:
                    bool alreadyExists;
                    string pssVersion;
                    // Staging only: the extract is moved into staging, or dropped in favour of an
                    // existing complete copy, and no table is touched, so a later run in another
                    // mode can load it.
                    this.StageExtract(extractDirectory, out alreadyExists, out pssVersion);

                    // ReadPssVersion throws rather than returning null, so this guard only skips
                    // an empty version.txt.
                    if(!string.IsNullOrEmpty(pssVersion))
                    {
                        aAN.YS.aBd("pssVer", pssVersion);
                    }

                    return new aed() { UL = pssVersion };
                case abz.abB:
                case abz.solmeRen:
                    bool alreadyExists1;
                    DirectoryInfo staging = this.StageExtract(extractDirectory, out alreadyExists1, out _);

                    // In mode abB a version that was not already staged is not loaded.
                    // StageExtract has just moved it into staging, so a later abB run with the
                    // same version finds it complete and loads it. Until then the result carries
                    // "NA" instead of a version.
                    if (this.LoadMode == abz.abB && !alreadyExists1)
                    {
                        return new aed() { UL = "NA" };
                    }

                    // removeDirectory is true, so once LoadTables gets past reading version.txt
                    // the staging folder is deleted afterwards. The version must then be staged
                    // again before another abB load can use it.
                    return this.LoadTables(staging, true);

                default:
                case abz.abD:
                    // Direct load: the extract is read where it is and deleted after loading.
                    return this.LoadTables(extractDirectory, true);
            }
        }

        /// <summary>
        /// Returns the whole text of version.txt untrimmed, so a trailing newline becomes part of
        /// the version that is logged and passed into the staging path.
        /// </summary>
        private string ReadPssVersion(DirectoryInfo extractDirectory)
        {
            if (!Directory.Exists(extractDirectory.FullName))
                throw new DirectoryNotFoundException("DALSALOR PSS Extract Directory.");

            // The name match ignores case here, while IsStagingComplete matches the three names
            // exactly.
            var versionFile = extractDirectory
                .GetFiles()
                .FirstOrDefault(x => x.Name.Equals("version.txt", StringComparison.InvariantCultureIgnoreCase));

            if (versionFile == null)
                throw new FileNotFoundException("DALSALOR PSS version.txt");

            var pssVersion = File.ReadAllText(versionFile.FullName);

            return pssVersion;
        }

        private DirectoryInfo StageExtract(DirectoryInfo extractDirectory, out bool alreadyExists, out string pssVersion)
        {
            pssVersion = this.ReadPssVersion(extractDirectory);

            // Staging lives under <base>/Carrier/Messages/<App.Shipping.Support.ShipmentHelpers.fd(version)>, so each distinct
            // version gets its own folder.
            string pssStagingDir = Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory,
                "Carrier",
                "Messages",
                App.Shipping.Support.ShipmentHelpers.fd(pssVersion));

            DirectoryInfo stagingDirectory = new DirectoryInfo(pssStagingDir);

            // A staging folder that exists but lacks any of the three non-empty files counts as
            // incomplete and is replaced below.
            alreadyExists = this.IsStagingComplete(stagingDirectory);

            if (!alreadyExists)
            {
                if (stagingDirectory.Exists)
                {
                    // The partial folder is removed first because DirectoryInfo.MoveTo fails when
                    // the target directory already exists.
                    stagingDirectory.Delete(true);
                }

                extractDirectory.MoveTo(stagingDirectory.FullName);
            }
            else
            {
                // Staging already holds this version, so the new extract is dropped and the staged
                // copy is used instead.
                extractDirectory.Delete(true);
            }

            return stagingDirectory;
        }

        private bool IsStagingComplete(DirectoryInfo staging)
        {
            if (staging.Exists)
            {
                var files = staging.GetFiles();

                if (!files.Any(x => x.Name == "version.txt" && x.Length > 0))
                    return false;

                if (!files.Any(x => x.Name == "PeakSeasonSurchargeDateRanges.txt" && x.Length > 0))
                    return false;

                if (!files.Any(x => x.Name == "PeakSeasonSurchargeRate.txt" && x.Length > 0))
                    return false;

                return true;
            }

            return false;
        }

        private aed LoadTables(DirectoryInfo target, bool removeDirectory)
        {
            // This read happens before the try blocks, so a missing version.txt throws without the
            // finally below deleting the target directory.
            string pssVersion = this.ReadPssVersion(target);

            var files = target.GetFiles();

            try
            {
                if (files.Length == 0)
                    return null;

                string pssDatesVersion = null;
                string pssRatesVersion = null;

                var datesFile = files
                    .FirstOrDefault(x => x.Name.Equals("PeakSeasonSurchargeDateRanges.txt", StringComparison.InvariantCultureIgnoreCase));

                if (datesFile == null)
                    throw new FileNotFoundException("DALSALOR PSS PeakSeasonSurchargeDateRanges.txt");

                var ratesFile = files
                    .FirstOrDefault(x => x.Name.Equals("PeakSeasonSurchargeRate.txt", StringComparison.InvariantCultureIgnoreCase));

                if (ratesFile == null)
                    throw new FileNotFoundException("DALSALOR PSS PeakSeasonSurchargeRate.txt");

                // Each setting arrives as null when its app setting is missing or not an integer.
                var loader = new BulkDataLoader(
                    DataSources.WeltaZo,
                    this.CommandTimeout,
                    this.BulkCopyTimeout,
                    this.BatchSize);

                // Clearing and refilling both tables happen in this one transaction, so a failure
                // in either file also rolls back the clearing.
                loader.BeginTransaction(IsolationLevel.ReadUncommitted);
                this.StartTiming();

                try
                {
                    // TRUNCATE or DELETE is chosen by DalsalorPssLoadUseTruncate, and both run
                    // inside the open transaction.
                    if (this.UseTruncate)
                    {
                        loader.ExecuteNonQuery("truncate table rstRouteDalsalorPSSDate;");
                    }
                    else
                    {
                        loader.ExecuteNonQuery("delete rstRouteDalsalorPSSDate;");
                    }

                    using (DalsalorPssFileReader reader = new DalsalorPssFileReader(datesFile))
                    {
                        // Each file reports its own version from its header line. These may differ
                        // from version.txt and are recorded separately below.
                        pssDatesVersion = reader.Version;
                        loader.WriteToServer("rstRouteDalsalorPSSDate", reader);
                        reader.Close();
                    }

                    if (this.UseTruncate)
                    {
                        loader.ExecuteNonQuery("truncate table rstRouteDalsalorPSSRate;");
                    }
                    else
                    {
                        loader.ExecuteNonQuery("delete rstRouteDalsalorPSSRate;");
                    }

                    using (DalsalorPssFileReader reader = new DalsalorPssFileReader(ratesFile))
                    {
                        pssRatesVersion = reader.Version;
                        loader.WriteToServer("rstRouteDalsalorPSSRate", reader);
                        reader.Close();
                    }

                    loader.Commit();
                }
                catch (Exception ex)
                {
                    // The exception is logged and not rethrown, so after a rollback the method
                    // still records the versions and returns a result carrying pssVersion.
                    loader.Rollback();
                    SimpleLogging logger = new SimpleLogging();
                    logger.Log(ex);
                }
                finally
                {
                    // Disposes the loader. StopTiming runs after it, so the elapsed time covers
                    // the whole transaction, including a rollback.
                    using (loader) { }
                    this.StopTiming(pssVersion);
                }

                // A version that was never read, for example because the transaction failed before
                // that file, is recorded as "NA".
                aAN.YS.aBd("pssVer", pssVersion ?? "NA");
                aAN.YS.aBd("psdVer", pssDatesVersion ?? "NA");
                aAN.YS.aBd("psrVer", pssRatesVersion ?? "NA");
                aAN.YS.aBe(pssVersion ?? "NA");

                return new aed() { UL = pssVersion };
            }
            finally
            {
                // Errors while deleting are ignored so that they cannot replace the method's
                // result or its exception.
                if (removeDirectory && target.Exists)
                {
                    try
                    {
                        target.Delete(true);
                    }
                    catch { }
                }
            }
        }

        private void StartTiming()
        {
            _stopWatch = Stopwatch.StartNew();
        }

        private void StopTiming(string msgVersion)
        {
            _stopWatch.Stop();
            // ElapsedMilliseconds is a long and is widened to double for LogElapsed.
            LogElapsed(_stopWatch.ElapsedMilliseconds, msgVersion);
        }

        private void LogElapsed(double milliseconds, string msg)
        {
            try
            {
                string logDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Carrier\\Messages\\Msg.log");
                // Each line holds the timestamp, then the version right-aligned in 12 characters,
                // then the milliseconds right-aligned in 16 characters followed by "(ms)". A
                // version longer than 12 characters is written in full and pushes the later
                // columns right.
                string logMsg = string.Format("{0} {1,12} {2,16}(ms){3}",
                    DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"),
                    msg,
                    milliseconds,
                    Environment.NewLine);

                // Any failure to write the log is swallowed, so timing cannot abort the import.
                File.AppendAllText(logDir, logMsg);
            }
            catch { }
        }

        /// <summary>
        /// Null when DalsalorPssBatchSize is missing or not an integer. The value is not
        /// range-checked, so zero or a negative number passes through.
        /// </summary>
        private int? BatchSize
        {
            get
            {
                string batchSizeStr = ConfigurationManager.AppSettings["DalsalorPssBatchSize"];

                if (string.IsNullOrEmpty(batchSizeStr))
                    return null;

                if(!int.TryParse(batchSizeStr, out int batchSize))
                    return null;

                return batchSize;
            }
        }

        /// <summary>
        /// Same parsing rule as BatchSize, applied to DalsalorPssCommandTimeout.
        /// </summary>
        private int? CommandTimeout
        {
            get
            {
                string timeoutStr = ConfigurationManager.AppSettings["DalsalorPssCommandTimeout"];

                if (string.IsNullOrEmpty(timeoutStr))
                    return null;

                if (!int.TryParse(timeoutStr, out int timeout))
                    return null;

                return timeout;
            }
        }

        /// <summary>
        /// Same parsing rule as BatchSize, applied to DalsalorPssBulkCopyTimeout.
        /// </summary>
        private int? BulkCopyTimeout
        {
            get
            {
                string timeoutStr = ConfigurationManager.AppSettings["DalsalorPssBulkCopyTimeout"];

                if (string.IsNullOrEmpty(timeoutStr))
                    return null;

                if (!int.TryParse(timeoutStr, out int timeout))
                    return null;

                return timeout;
            }
        }

        private abz LoadMode
        {
            get
            {
                string loadModeStr = ConfigurationManager.AppSettings["DalsalorPssLoadMode"];

                // A missing or empty setting skips fv and goes straight to abD.
                if (!string.IsNullOrEmpty(loadModeStr))
                {
                    return App.Shipping.Support.ShipmentHelpers.fv<abz>(loadModeStr, abz.abD);
                }

                return abz.abD;
            }
        }

        /// <summary>
        /// Missing, empty or non-boolean values fall back to false, which makes DELETE the default.
        /// bool.TryParse accepts "true" and "false" in any letter case.
        /// </summary>
        private bool UseTruncate
        {
            get
            {
                string useTruncateStr = ConfigurationManager.AppSettings["DalsalorPssLoadUseTruncate"];

                if (string.IsNullOrEmpty(useTruncateStr))
                    return false;

                if (!bool.TryParse(useTruncateStr, out bool useTruncate))
                    return false;

                return useTruncate;
            }
        }
    }
}
