/*
 * Builds the folders for the XML message logs: there is one root below the application base
 * directory and one subfolder per transaction kind. Each property builds a new DirectoryInfo on
 * every read, so no instance is cached or shared between callers.
 */
using System.IO;

namespace App.Fws.Logging
{
    internal sealed class LogPaths
    {
        public static string LogRootDirectory => Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, @"Log\Cert\FDX");

        public static DirectoryInfo RegistrationLogDirectory => new DirectoryInfo(Path.Combine(LogRootDirectory, "Registration"));

        public static DirectoryInfo RateLogDirectory => new DirectoryInfo(Path.Combine(LogRootDirectory, "Rate"));

        public static DirectoryInfo ShipLogDirectory => new DirectoryInfo(Path.Combine(LogRootDirectory, "Ship"));

		public static DirectoryInfo CloseLogDirectory => new DirectoryInfo(Path.Combine(LogRootDirectory, "Close"));

		public static DirectoryInfo LocationsLogDirectory => new DirectoryInfo(Path.Combine(LogRootDirectory, "Locations"));
	}
}
