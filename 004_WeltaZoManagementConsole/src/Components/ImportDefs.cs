/*
 * Shared names for preview-file imports. The package-rate and license-import directories both
 * resolve to the same SessionFiles folder under the application base directory, each paired with
 * its own key string.
 */
using System.IO;

namespace WeltaZo.ManagementConsole.Components
{
    internal static class ImportDefs
    {
        public static string PackageRateTransactionDirectory = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "SessionFiles");
        public static string PackageRateTransactionDef = "PackageRatePreview.FileName";

        public static string LicenseImportTransactionDirectory = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "SessionFiles");
        public static string LicenseImportTransactionDef = "LicenseImportPreview.FileName";
    }
}
