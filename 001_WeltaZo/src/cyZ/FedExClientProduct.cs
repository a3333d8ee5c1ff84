/*
 * Reads the FedEx client product name and version from the certification entry whose abbreviation
 * is "FDX" (any case), whose Data string is parsed as a URL query string. Each property does its
 * own lookup and parse on every read, with no caching. If the entry is missing, disabled, has
 * empty Data, or lacks the key, a fixed default is returned.
 */
#region Using Statements
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using c2QH;
using nI2R3.cKl;
using onQni.nI2R3.cSG;
using WeltaZo.Integration.Resources;
using cPhx;
using cPAL.cPFN;
using cHcI = cHcJ.cHfG;
using cHcH;
using cNcQ = cNcy.cOSN;
#endregion

namespace cyZ {
    /// <summary>
    /// FedEx client product settings.
    /// </summary>
    internal sealed class FedExClientProduct {
        #region Constructors
        /// <summary>
        /// Private so no instances can be made; both members are static.
        /// </summary>
        private FedExClientProduct() {
        }
        #endregion

        #region Properties

        #region ClientProductName
        /// <summary>
        /// Gets the client product name from the FedEx certification data.
        /// </summary>
        public static string ClientProductName {
            get {
                // FirstOrDefault gives null when nothing matches and takes only the first of any
                // duplicate entries.
                CertificationInfo bo =
                    WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c =>
                    c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
                if (bo != null && bo.Enabled && !String.IsNullOrEmpty(bo.Data)) {
                    // For example "ClientProductName=ABC&ClientProductVersion=12" becomes two
                    // keys, with values URL-decoded.
                    NameValueCollection settings =
                        HttpUtility.ParseQueryString(bo.Data);
                    // A missing key yields null and an empty value yields "", so both fall through
                    // to the default; a repeated key gives its values joined by commas, such as
                    // "A,B".
                    if (!String.IsNullOrEmpty(settings["ClientProductName"])) {
                        return settings["ClientProductName"];
                    }
                }

                // Default used whenever any check above fails.
                return "DGRS";
            }
        }
        #endregion

        #region ClientProductVersion
        /// <summary>
        /// Gets the client product version from the FedEx certification data.
        /// </summary>
        public static string ClientProductVersion {
            get {
                CertificationInfo bo =
                    WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c =>
                        c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
                // Same lookup and checks as ClientProductName, but reading the version key.
                if (bo != null && bo.Enabled && !String.IsNullOrEmpty(bo.Data)) {
                    NameValueCollection settings =
                        HttpUtility.ParseQueryString(bo.Data);
                    if (!String.IsNullOrEmpty(settings["ClientProductVersion"])) {
                        return settings["ClientProductVersion"];
                    }
                }
            
                // Default version used when configuration supplies none.
                return "9839";
            }
        }
        #endregion
        #endregion
    }
}
