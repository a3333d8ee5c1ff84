using System;
using System.Configuration;
using System.Net;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Carriers;
#endif
using ShippingServices;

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
        public static CarrierModuleService CreateCarrier(string siteName, string carrierAbbreviation)
        {
            switch ((carrierAbbreviation ?? string.Empty).ToUpper())
            {
                case "ASC":
                    {
                        // Each integration gets siteName and carrierAbbreviation as passed in, not
                        // upper-cased.
                        return new CarrierModuleService(new dug.duu() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
                case "CAL":
                    {
                        return new CarrierModuleService(new drE.dsP() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
                case "DEL":
                    {
                        return new CarrierModuleService(new dpo.DeliveryCarrierModule() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
                case "DHL":
                    {
                        return new CarrierModuleService(new DhlCarrierIntegration.DhlCarrierFactory() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
                case "DLV":
                    {
                        return new CarrierModuleService(new DeliveryTimeLogging.dam() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
                case "EAC":
                    {
                        return new CarrierModuleService(new cXr.cYs() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#if PACKAGE_POSTAL
                case "END":
                    {
                        return new CarrierModuleService(new WeltaZo.Carriers.End.EndiciaWrapperFactory() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#endif
#if PACKAGE_FEDEX
                case "FDX":
                    {
                        return new CarrierModuleService(new crw.ctc() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#endif
                case "FIM":
                    {
                        return new CarrierModuleService(new cjN.cjT() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#if PACKAGE_FEDEX
                case "FSD":
                    {
                        return new CarrierModuleService(new ceC.ciB() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#endif
#if PACKAGE_FEDEX
                case "FXF":
                    {
                        return new CarrierModuleService(new WeltaZo.Integration.Helpers.FreightShippingProvider() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#endif
                // GEN and the default case build the same integration type.
                case "GEN":
                    {
                        return new CarrierModuleService(new cbO.cch() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
                case "GGI":
                    {
                        return new CarrierModuleService(new caM.cbd() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
                case "GSO":
                    {
                        return new CarrierModuleService(new GsoAccounts.cas() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
                case "MIRETO":
                    {
                        return new CarrierModuleService(new WeltaZo.Carriers.Mireto.MiretoCarrierModule() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
                case "LSO":
                    {
                        return new CarrierModuleService(new bRZ.bTe() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#if PACKAGE_POSTAL
                case "PBI":
                    {
                        return new CarrierModuleService(new bNP.bPK() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#endif
                case "PDS":
                    {
                        return new CarrierModuleService(new PdsCarrier.PdsModule() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
                case "PIT":
                    {
                        return new CarrierModuleService(new boy.PittOhioCarrierModule() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
                case "PMD":
                    {
                        return new CarrierModuleService(new blO.PmdServiceFactory() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#if PACKAGE_POSTAL
                case "POS":
                    {
                        return new CarrierModuleService(new byk.PosCarrierModule() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#endif
#if PACKAGE_POSTAL
                case "PWT":
                    {
                        return new CarrierModuleService(new bfo.PwtCarrierModule() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#endif
                case "RRD":
                    {
                        return new CarrierModuleService(new bbW.RrdCarrierModule() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
                case "RSD":
                    {
                        return new CarrierModuleService(new aWR.aZy() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#if PACKAGE_DALSALOR
                case "SDD":
                    {
                        return new CarrierModuleService(new aOv.DalsalorCarrierFactory() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#endif
#if PACKAGE_POSTAL
                case "SDS":
                    {
                        return new CarrierModuleService(new bwj.bwA() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#endif
#if PACKAGE_POSTAL
                case "STP":
                    {
                        return new CarrierModuleService(new StpLabelMapping.StpCarrierFactory() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#endif
#if PACKAGE_DALSALOR
                case "UHS":
                    {
                        return new CarrierModuleService(new aGK.UhsCarrierFactory() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#endif
#if PACKAGE_POSTAL
                case "UMI":
                    {
                        return new CarrierModuleService(new bqc.UmiCarrierFactory() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#endif
                case "UPG":
                    {
                        return new CarrierModuleService(new UpgServiceFactory() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#if PACKAGE_DALSALOR
                case "DALSALOR":
                    {
                        return new CarrierModuleService(new Zd.DalsalorCarrierFactory() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
#endif
                case "XPO":
                    {
                        return new CarrierModuleService(new UW.Ww() { SiteName = siteName, CarrierName = carrierAbbreviation });
                    }
                // Unknown codes still get an integration, the same one as GEN; IsUnknownCarrier is
                // what tells them apart.
                default:
                    {
                        return new CarrierModuleService(new cbO.cch() { SiteName = siteName, CarrierName = carrierAbbreviation });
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
