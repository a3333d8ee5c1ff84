using System;
using System.Configuration;
using System.Net;
using WeltaZo.Integration.Carriers;

namespace App.Shipping.Support
{
    /// <summary>
    /// Carrier service factory
    /// </summary>
    internal sealed class CarrierServiceFactory
    {
        /// <summary>
        /// Runs once, before the first use of this class, and changes process-wide
        /// ServicePointManager settings for all outgoing HTTP.
        /// </summary>
        static CarrierServiceFactory()
        {
            // The OR adds TLS 1.1, 1.2 and 1.3 to the protocols already enabled instead of
            // replacing them.
            System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            // With Nagle off, small request writes go out at once instead of waiting to be
            // combined.
            System.Net.ServicePointManager.UseNagleAlgorithm = false;
            // Without this, POSTs send their headers and wait for a 100-Continue reply before the
            // body, which costs a round trip.
            System.Net.ServicePointManager.Expect100Continue = false;
            // Applies to service points created after this line; ones that already exist keep
            // their limit.
            System.Net.ServicePointManager.DefaultConnectionLimit = CarrierServiceFactory.DefaultConnectionLimit;
        }
        
        private CarrierServiceFactory() { }

        private static int DefaultConnectionLimit
        {
            get
            {
                // A case-insensitive "MAX" gives int.MaxValue, an integer is used as is, and a
                // missing or unparseable value gives 32.
                string value = ConfigurationManager.AppSettings["SvcPntMgrDefaultConnectionLimit"];
                if (!string.IsNullOrEmpty(value))
                {
                    if (string.Compare(value, "MAX", true) == 0)
                    {
                        return int.MaxValue;
                    }
                    int num;
                    // A parsed value of 0 or less makes the setter in the static constructor
                    // throw, which fails the type initializer and every later use of this class.
                    if (int.TryParse(value, out num))
                    {
                        return num;
                    }
                }
                return 32;
            }
        }

        /// <summary>
        /// Codes match ignoring case; null is treated as empty and falls to the default case.
        /// </summary>
        public static cI CreateCarrier(string siteName, string carrierAbbreviation)
        {
            switch ((carrierAbbreviation ?? string.Empty).ToUpper())
            {
                case "ASC":
                    {
                        // Each integration gets siteName and carrierAbbreviation as passed in, not
                        // upper-cased.
                        return new cI(new AscShipping.duu() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "CAL":
                    {
                        return new cI(new drE.dsP() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "DEL":
                    {
                        return new cI(new dpo.dpz() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "DHL":
                    {
                        return new cI(new DhlCarrierIntegration.DhlCarrierFactory() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "DLV":
                    {
                        return new cI(new DeliveryTimeLogging.dam() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "EAC":
                    {
                        return new cI(new cXr.cYs() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "END":
                    {
                        return new cI(new cUD.cVC() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "FDX":
                    {
                        return new cI(new crw.ctc() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "FIM":
                    {
                        return new cI(new cjN.cjT() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "FSD":
                    {
                        return new cI(new ceC.ciB() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "FXF":
                    {
                        return new cI(new clh.clu() { bX = siteName, bK = carrierAbbreviation });
                    }
                // GEN and the default case build the same integration type.
                case "GEN":
                    {
                        return new cI(new cbO.cch() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "GGI":
                    {
                        return new cI(new caM.cbd() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "GSO":
                    {
                        return new cI(new GsoAccounts.cas() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "MIRETO":
                    {
                        return new cI(new global::Shipping.Labels.bVW() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "LSO":
                    {
                        return new cI(new bRZ.bTe() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "PBI":
                    {
                        return new cI(new bNP.bPK() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "PDS":
                    {
                        return new cI(new bpJ.bpT() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "PIT":
                    {
                        return new cI(new boy.bpy() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "PMD":
                    {
                        return new cI(new blO.bof() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "POS":
                    {
                        return new cI(new ServiceCodes.bGs() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "PWT":
                    {
                        return new cI(new bfo.bgY() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "RRD":
                    {
                        return new cI(new bbW.beQ() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "RSD":
                    {
                        return new cI(new aWR.aZy() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "SDD":
                    {
                        return new cI(new aOv.aVN() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "SDS":
                    {
                        return new cI(new bwj.bwA() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "STP":
                    {
                        return new cI(new StpLabelMapping.StpCarrierFactory() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "UHS":
                    {
                        return new cI(new aGK.aJr() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "UMI":
                    {
                        return new cI(new bqc.bqm() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "UPG":
                    {
                        return new cI(new aDE.UpgServiceFactory() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "DALSALOR":
                    {
                        return new cI(new Zd.adN() { bX = siteName, bK = carrierAbbreviation });
                    }
                case "XPO":
                    {
                        return new cI(new UW.Ww() { bX = siteName, bK = carrierAbbreviation });
                    }
                // Unknown codes still get an integration, the same one as GEN; IsUnknownCarrier is
                // what tells them apart.
                default:
                    {
                        return new cI(new cbO.cch() { bX = siteName, bK = carrierAbbreviation });
                    }
            }
        }

        /// <summary>
        /// Returns false only for the codes listed here, which must be kept in step with
        /// CreateCarrier. EAC, GEN and PBI have cases there but report true here.
        /// </summary>
        public static bool IsUnknownCarrier(string carrierAbbreviation)
        {
            switch ((carrierAbbreviation ?? string.Empty).ToUpper())
            {
                case "ASC":
                    {
                        return false;
                    }
                case "CAL":
                    {
                        return false;
                    }
                case "DEL":
                    {
                        return false;
                    }
                case "DHL":
                    {
                        return false;
                    }
                case "DLV":
                    {
                        return false;
                    }
                case "END":
                    {
                        return false;
                    }
                case "FDX":
                    {
                        return false;
                    }
                case "FIM":
                    {
                        return false;
                    }
                case "FSD":
                    {
                        return false;
                    }
                case "FXF":
                    {
                        return false;
                    }
                case "GGI":
                    {
                        return false;
                    }
                case "GSO":
                    {
                        return false;
                    }
                case "MIRETO":
                    {
                        return false;
                    }
                case "LSO":
                    {
                        return false;
                    }
                case "PDS":
                    {
                        return false;
                    }
                case "PIT":
                    {
                        return false;
                    }
                case "PMD":
                    {
                        return false;
                    }
                case "POS":
                    {
                        return false;
                    }
                case "PWT":
                    {
                        return false;
                    }
                case "RRD":
                    {
                        return false;
                    }
                case "RSD":
                    {
                        return false;
                    }
                case "SDD":
                    {
                        return false;
                    }
                case "SDS":
                    {
                        return false;
                    }
                case "STP":
                    {
                        return false;
                    }
                case "UHS":
                    {
                        return false;
                    }
                case "UMI":
                    {
                        return false;
                    }
                case "UPG":
                    {
                        return false;
                    }
                case "DALSALOR":
                    {
                        return false;
                    }
                case "XPO":
                    {
                        return false;
                    }
                // Null, empty and unlisted codes report true.
                default:
                    {
                        return true;
                    }
            }
        }
    }
}
