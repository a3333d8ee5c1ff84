using System;
using System.Configuration;
using System.Net;

namespace Fz
{
    /// <summary>
    /// Only static members are used; the private constructor keeps the class from being
    /// instantiated.
    /// </summary>
    internal sealed class CarrierRatingServiceFactory
    {
        private CarrierRatingServiceFactory()
        {
        }

        /// <summary>
        /// Runs once before the first use of this class, so these connection settings take effect
        /// process-wide before any carrier module is created.
        /// </summary>
        static CarrierRatingServiceFactory()
        {
            // Uses |= so protocols enabled elsewhere stay on and TLS 1.1, 1.2 and 1.3 are added.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 |
                                                    SecurityProtocolType.Tls13;
            // Turns off Nagle and the Expect: 100-continue handshake for every later connection in
            // the process, so small requests go out without waiting on either.
            ServicePointManager.UseNagleAlgorithm = false;
            ServicePointManager.Expect100Continue = false;
            // Applies only to service points created after this runs.
            ServicePointManager.DefaultConnectionLimit = DefaultConnectionLimit;
        }

        /// <summary>
        /// Reads the limit from app settings: "MAX" in any case gives int.MaxValue, a parsable
        /// integer is used as is, and a missing, empty or unparsable value gives 4.
        /// </summary>
        private static int DefaultConnectionLimit
        {
            get
            {
                string value = ConfigurationManager.AppSettings["SvcPntMgrDefaultConnectionLimit"];

                if (!string.IsNullOrEmpty(value))
                {
                    if (string.Compare(value, "MAX", true) == 0)
                    {
                        return int.MaxValue;
                    }
                    else
                    {
                        int ret;

                        if (int.TryParse(value, out ret))
                        {
                            // Zero or negative numbers pass the parse unchecked and are handed
                            // straight to the ServicePointManager setter.
                            return ret;
                        }
                    }
                }

                return 4;
            }
        }

        /// <summary>
        /// A generic carrier always gets the "GEN" module, whatever carrierAbbreviation holds.
        /// </summary>
        public static RatingServiceWrapper Create(string siteName, string carrierAbbreviation, bool isGenericCarrier)
        {
            if (isGenericCarrier)
            {
                return Create(siteName, "GEN");
            }
            else
            {
                return Create(siteName, carrierAbbreviation);
            }
        }

        /// <summary>
        ///     Returns the appropriate rating service encapsulated by wrapper
        ///     class that encapsulates the rating service from the dll folder,
        ///     as well as the rating service assembly
        /// </summary>
        /// <remarks>
        ///     This method will not set up any changes relative to passing in
        ///     site service code and ensure additional services such tracking
        ///     and pickup have been set up/filled
        /// </remarks>
        public static RatingServiceWrapper Create(string siteName, string carrierAbbreviation)
        {
            // Null becomes an empty string and the code is upper-cased, so "dalsalor", "DALSALOR" and "Dalsalor"
            // all pick the same module; null and unknown codes fall to the default.
            switch ((carrierAbbreviation ?? string.Empty).ToUpper())
            {
                case "ASC":

                    return new RatingServiceWrapper(new dug.dut());

                case "CAL":

                    return new RatingServiceWrapper(new drE.dsQ());

                case "DEL":

                    return new RatingServiceWrapper(new dpo.DeliveryRateRequestFactory());
                case "DHL":

                    return new RatingServiceWrapper(new DhlCarrierIntegration.DhlRatingFactory());

                case "DLV":

                    return new RatingServiceWrapper(new Fz.DefaultRatingModule());

                case "EAC":

                    return new RatingServiceWrapper(new Eac.SiteServicesFactory());

#if PACKAGE_POSTAL
                case "END":

                    return new RatingServiceWrapper(new WeltaZo.Carriers.End.EndiciaRatingFactory());
#endif

#if PACKAGE_FEDEX
                case "FDX":

                    return new RatingServiceWrapper(new crw.ctd());
#endif

                case "FIM":

                    return new RatingServiceWrapper(new cjN.cjU());

#if PACKAGE_FEDEX
                case "FSD":

                    return new RatingServiceWrapper(new WeltaZo.Carriers.Fsd.FsdActivator());
#endif

#if PACKAGE_FEDEX
                case "FXF":

                    return new RatingServiceWrapper(new WeltaZo.Integration.Helpers.FreightRatingProvider());
#endif

                case "GEN":

                    return new RatingServiceWrapper(new cbO.cci());

                case "GGI":

                    return new RatingServiceWrapper(new caM.cbe());

                case "GSO":

                    return new RatingServiceWrapper(new bYE.cat());

                case "MIRETO":

                    return new RatingServiceWrapper(new Fz.DefaultRatingModule());

                case "LSO":

                    return new RatingServiceWrapper(new bRZ.LsoNetRateCalculatorBasicInfoFactory());

#if PACKAGE_POSTAL
                case "PBI":

                    return new RatingServiceWrapper(new bNP.bPN());
#endif

                case "PDS":

                    return new RatingServiceWrapper(new cbO.cci());

                case "PIT":

                    return new RatingServiceWrapper(new boy.PittOhioRatingFactory());

                case "PMD":

                    return new RatingServiceWrapper(new blO.PmdRatingFactory());

#if PACKAGE_POSTAL
                case "POS":

                    return new RatingServiceWrapper(new byk.PosRatingFactory());
#endif

#if PACKAGE_POSTAL
                case "PWT":

                    return new RatingServiceWrapper(new bfo.PwtRateFactory());
#endif

                case "RRD":

                    return new RatingServiceWrapper(new bbW.RrdRatingProvider());

                case "RSD":

                    return new RatingServiceWrapper(new Fz.DefaultRatingModule());

#if PACKAGE_DALSALOR
                case "SDD":

                    return new RatingServiceWrapper(new aOv.DalsalorRateFactory());
#endif

#if PACKAGE_POSTAL
                case "SDS":

                    return new RatingServiceWrapper(new bwj.bwB());
#endif

#if PACKAGE_POSTAL
                case "STP":

                    return new RatingServiceWrapper(new StpLabelMapping.StpRateFactory());
#endif

#if PACKAGE_DALSALOR
                case "UHS":

                    return new RatingServiceWrapper(new aGK.UhsRatingFactory());
#endif

#if PACKAGE_POSTAL
                case "UMI":

                    return new RatingServiceWrapper(new bqc.UmiRatingFactory());
#endif

                case "UPG":

                    return new RatingServiceWrapper(new UpgRateFactory());

#if PACKAGE_DALSALOR
                case "DALSALOR":

                    return new RatingServiceWrapper(new Zd.DalsalorRateFactory());
#endif

                case "XPO":

                    return new RatingServiceWrapper(new Fz.DefaultRatingModule());

                default:

                    // Any unmatched code gets the same module as "GEN", so a mistyped carrier code
                    // rates with that module rather than failing.
                    return new RatingServiceWrapper(new cbO.cci());
            }
        }

        /// <summary>
        ///     Some carrier modules expect an account number and pass it to dimensions even if you don't have the
        ///     account number set up in the service.  When you are rating with truck load dimension class 50 for
        ///     example, it is a pallet and does not require having an account number.
        /// </summary>
        public static bool RequiresAccountNumber(string carrierAbbreviation)
        {
            // Matched the same way as Create: null is treated as empty and case is ignored.
            switch ((carrierAbbreviation ?? string.Empty).ToUpper())
            {
                case "ASC":
                    return false;

                case "CAL":
                    return false;

                case "DEL":

                    return false;

                case "DHL":

                    return false;

                case "DLV":

                    return false;

                case "END":

                    return false;

                case "FDX":

                    return false;

                case "FIM":

                    return false;

                case "FSD":

                    return false;

                case "FXF":

                    return false;

                case "GGI":

                    return false;

                case "GSO":

                    return false;

                case "MIRETO":

                    return false;

                case "LSO":

                    return false;

                case "PDS":

                    return false;

                case "PIT":

                    return false;

                case "PMD":

                    return false;

                case "POS":

                    return false;

                case "PWT":

                    return false;

                case "RRD":

                    return false;

                case "RSD":

                    return false;

                case "SDD":

                    return false;

                case "SDS":

                    return false;

                case "STP":

                    return false;

                case "UHS":

                    return false;

                case "UMI":

                    return false;

                case "UPG":

                    return false;

                case "DALSALOR":

                    return false;

                case "XPO":

                    return false;

                // Every listed code returns false; only codes not listed, including null and
                // empty, require an account number.
                default:

                    //With parcel based carriers, this can be a hard stop
                    return true;
            }
        }
    }
}
