/*
 * Finds report plugins among AppHelper.ReportPlugins, matching on name, carrier, type or full
 * identifier. It also builds JavaScript snippets that open the report viewer or an extension page
 * in a new window, with the current shipment passed in the query string. SetParameterValue fills a
 * report input parameter from the dsBaseClass property of the same name. The comparer and
 * CarrierAbbreviationOrAny treat a missing carrier as "*", meaning any carrier.
 */
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web;

namespace WeltaZo.Web.Components
{
    public sealed class ReportHelper
    {
        /// <summary>
        /// Marks a report that works for every carrier. FindByName prefers it as the second choice,
        /// and CarrierAbbreviationOrAny returns it for identifiers that have no carrier.
        /// </summary>
        public static string AnyCarrier = "*";

        private ReportHelper() { }

        public static IReportPlugin FindByName(string reportName)
        {
            return FindByName(reportName, string.Empty);
        }

        /// <summary>
        /// Picks one plugin from the reports whose name ends with reportName, in this order: an
        /// exact name match for the given carrier, then an exact name match marked for any carrier,
        /// then any report of that carrier. Without a carrier, or when that carrier has no reports,
        /// it takes an exact name match, else the first suffix match.
        /// </summary>
        public static IReportPlugin FindByName(string reportName, string carrierAbbreviation)
        {
            var reports = AppHelper.ReportPlugins.Where(delegate(IReportPlugin x)
            {
                // This is a case-insensitive suffix match, so "Label" matches both "Label" and
                // "PackageLabel". The exact-name checks below then narrow the choice.
                return x.GetIdentifier() != null && x.GetIdentifier().Name.EndsWith(reportName, StringComparison.InvariantCultureIgnoreCase);
            });

            // The Where result is lazy, so Count and each FirstOrDefault below enumerate the
            // plugin list again.
            if (reports == null || reports.Count() == 0)
            {
                return null;
            }

            IReportPlugin plugin;

            if (!String.IsNullOrEmpty(carrierAbbreviation))
            {
                var carrierReports = reports.Where(delegate(IReportPlugin x)
                {
                    return x.GetIdentifier() != null && x.GetIdentifier().CarrierAbbreviation == carrierAbbreviation;
                });

                if (carrierReports != null && carrierReports.Count() > 0)
                {
                    IReportPlugin matchReport = carrierReports.FirstOrDefault(delegate(IReportPlugin x)
                    {
                        return x.GetIdentifier() != null && x.GetIdentifier().Name.Equals(reportName, StringComparison.InvariantCultureIgnoreCase);
                    });

                    if (matchReport != null) { return matchReport; }

                    IReportPlugin carrierIndependentMatchReport = reports.Where(delegate(IReportPlugin x)
                    {
                        return x.GetIdentifier() != null &&
                               x.GetIdentifier().CarrierAbbreviation == AnyCarrier &&
                               x.GetIdentifier().Name.Equals(reportName, StringComparison.InvariantCultureIgnoreCase);
                    }).FirstOrDefault();

                    if (carrierIndependentMatchReport != null) { return carrierIndependentMatchReport; }

                    // No exact name matched, so the first suffix match for the carrier is used,
                    // e.g. "PackageLabel" when "Label" was asked for.
                    return carrierReports.FirstOrDefault();
                }
            }

            plugin = reports.FirstOrDefault(delegate(IReportPlugin x)
            {
                return x.GetIdentifier() != null && x.GetIdentifier().Name.Equals(reportName, StringComparison.InvariantCultureIgnoreCase);
            });

            if (plugin != null) { return plugin; }

            // Only suffix matches remain, and their order in AppHelper.ReportPlugins decides which
            // one is returned.
            return reports.FirstOrDefault();
        }

        public static IEnumerable<IReportPlugin> FindByReportType(ReportType reportType)
        {
            return AppHelper.ReportPlugins.Where(delegate(IReportPlugin x)
            {
                return x.GetIdentifier() != null && x.GetIdentifier().ReportType == reportType;
            });
        }

        /// <summary>
        /// A linear scan that returns the first plugin whose identifier equals id under
        /// ReportIdentifierComparer, or null if none does. Because of the comparer, a plugin with
        /// an empty carrier matches an id carrying "*".
        /// </summary>
        public static IReportPlugin Find(ReportIdentifier id)
        {
            IEnumerable<IReportPlugin> reports = AppHelper.ReportPlugins;
            ReportIdentifierComparer comparer = new ReportIdentifierComparer();
            foreach (IReportPlugin report in reports)
            {
                if (comparer.Equals(report.GetIdentifier(), id)) { return report; }
            }
            return null;
        }

        public static string ScriptToOpenMultiplePackageReport(string reportName, dsBaseClass dsBase, string totalPackages)
        {
            // PackageNumber is sent as "@" followed by the count, e.g. "@3". The total package
            // count and the carrier abbreviation are inserted as given, without escaping.
            string url = String.Format("{0}/Reports/ReportViewer.aspx?ReportName={1}&SiteName={2}&OrderNumber={3}&ShipmentNumber={4}&PackageNumber={5}&CarrierAbbreviation={6}",
                                VirtualPathUtility.ToAbsolute("~"),
                                Uri.EscapeDataString(reportName),
                                Uri.EscapeDataString(dsBase.SiteName),
                                Uri.EscapeDataString(dsBase.OrderNumber),
                                Uri.EscapeDataString(dsBase.ShipmentNumber),
                                "@" + totalPackages,
                                dsBase.CarrierAbbrev);

            return string.Format("<script language='JavaScript'>window.open('{0}','','');</script>", url);
        }

        public static string ScriptToOpenReport(string reportName, dsBaseClass dsBase)
        {
            return ScriptToOpenReport(reportName, dsBase, true);
        }

        public static string ScriptToOpenReport(string reportName, dsBaseClass dsBase, bool includeScriptTags)
        {
            string url = String.Format("{0}/Reports/ReportViewer.aspx?ReportName={1}&SiteName={2}&OrderNumber={3}&ShipmentNumber={4}&PackageNumber={5}&CarrierAbbreviation={6}",
                                VirtualPathUtility.ToAbsolute("~"),
                                Uri.EscapeDataString(reportName),
                                Uri.EscapeDataString(dsBase.SiteName),
                                Uri.EscapeDataString(dsBase.OrderNumber),
                                Uri.EscapeDataString(dsBase.ShipmentNumber),
                                dsBase.CurrentPackage,
                                dsBase.CarrierAbbrev);

            // Without script tags the bare window.open call is returned, so the caller can place
            // it inside its own script or event handler.
            if (!includeScriptTags)
                return string.Format("window.open('{0}','','');", url);
            return string.Format("<script language='JavaScript'>window.open('{0}','','');</script>", url);
        }

        public static string ScriptToOpenExtension(string extensionName, dsBaseClass dsBase)
        {
            // The page opened is Extensions/<extensionName>.aspx under the application root.
            // Unlike the report URLs, no carrier is passed.
            string url = String.Format("{0}/Extensions/{1}.aspx?SiteName={2}&OrderNumber={3}&ShipmentNumber={4}&PackageNumber={5}",
                                VirtualPathUtility.ToAbsolute("~"),
                                Uri.EscapeDataString(extensionName),
                                Uri.EscapeDataString(dsBase.SiteName),
                                Uri.EscapeDataString(dsBase.OrderNumber),
                                Uri.EscapeDataString(dsBase.ShipmentNumber),
                                dsBase.CurrentPackage);

            return string.Format("<script language='JavaScript'>window.open('{0}','','');</script>", url);
        }

        public static string CarrierAbbreviationOrAny(ReportIdentifier id)
        {
            // An empty or null carrier on a valid id maps to AnyCarrier, so "" and "*" compare
            // equal in ReportIdentifierComparer.
            if (id == null) { throw new ArgumentNullException(); }

            if (!String.IsNullOrEmpty(id.CarrierAbbreviation)) { return id.CarrierAbbreviation; }
            return AnyCarrier;
        }

        /// <summary>
        /// Sets p.Value to the text of the first public dsBaseClass property whose name equals
        /// p.Key, ignoring case. If no property matches, p is left unchanged. If the matching
        /// property holds null, the ToString call throws.
        /// </summary>
        public static void SetParameterValue(InputParameter p, dsBaseClass dsBase)
        {
            if (p == null) { return; }
            if (dsBase == null) { return; }

            foreach (PropertyInfo info in typeof(dsBaseClass).GetProperties())
            {
                // Enum-typed, DataSet-typed and non-public-typed properties are skipped, so a key
                // naming one of them leaves the parameter unset.
                if (info.PropertyType.IsPublic &&
                    !info.PropertyType.IsEnum &&
                    !info.PropertyType.Equals(typeof(DataSet)) &&
                    p.Key.Equals(info.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    p.Value = info.GetValue(dsBase, BindingFlags.GetProperty, null, null, System.Globalization.CultureInfo.InvariantCulture).ToString();
                    break;
                }
            }
            return;
        }
    }
}
