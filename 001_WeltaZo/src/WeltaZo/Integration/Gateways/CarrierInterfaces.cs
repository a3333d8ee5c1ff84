/*
 * Contracts for writing a close report to a file, rating one package, and processing a close for
 * an account and close number. IPackageRater is disposable, so callers should dispose it, for
 * example with a using block.
 */
using System;
using System.IO;

using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;

namespace WeltaZo.Integration.Gateways {
	internal interface ICloseReportWriter {
		FileInfo WriteCloseReport(Account account, string closeNumber, string path);
	}

	internal interface IPackageRater : IDisposable {
		/// <summary>
		/// Because the PackageRate parameter is ref, an implementation can replace the caller's
		/// variable itself and not only change the object it points to.
		/// </summary>
		void Rate(string siteName, SiteService siteService, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo packageInfo, ref PackageRate packageRate, DateTime shipDate);
	}

	internal interface ICloseProcessor {
		void ProcessClose(Account account, string closeNumber);
	}
}
