using System;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.CarrierModule;
using WeltaZo.Configuration;
#endif

namespace PbiCarrier
{
    internal class PbiService : at.ShippingService
    {
        public PbiService(string siteName, string siteServiceCode)
            : base(siteName, "PBI", siteServiceCode)
        {
        }

        /// <summary>
        /// Matching ignores case, so "pbsPM" also counts as a PBS service; a null
        /// CarrierServiceCode throws here.
        /// </summary>
        public bool IsPbsService
        {   // PBSERVICE IS ANY STARTS WITH 'PBS'
            get { return this.Abbreviation.StartsWith("PBS", StringComparison.OrdinalIgnoreCase); }
        }

        public bool IsPbeService
        {   // PBSERVICE IS ANY STARTS WITH 'PBE'
            get { return this.Abbreviation.StartsWith("PBE", StringComparison.OrdinalIgnoreCase); }
        }

        public bool IsReturnService
        {
            // Unlike the prefix checks, this comparison is exact and case-sensitive.
            get { return this.Abbreviation == "PBERS" || this.Abbreviation == "PBSRS"; }
        }
        public bool IsFirstClassMailFamily
        {   // FCM FAMILY
            get { return this.IsFirstClassMailLetter || this.IsFirstClassMailFlat || this.Abbreviation == "PBEFCM" || this.Abbreviation == "PBEFCMI"; }
        }
        public bool IsFirstClassMailLetter
        {
            get { return this.Abbreviation == "PBEFCML"; }
        }
        public bool IsFirstClassMailFlat
        {
            get { return this.Abbreviation == "PBEFCMF"; }
        }
        /// <summary>
        /// The First Class Mail check comes first because PBEFCML, PBEFCMF and PBEFCM all map to
        /// "FCM", which is not in the list below.
        /// </summary>
        public bool RequiresDimensions()
        {   // all services needs dimensions except FCMIs and other EP Services identified with data below
            if (this.IsFirstClassMailFamily)
            {
                return false;
            }

            switch (this.GenericServiceType)
            {
                case "BPM":
                case "EMI":
                case "PMI":
                case "EM":
                case "FCMI":
                case "PSLW":
                case "FCPIS":
                    return false;
                default:
                    return true;
            }
        }
        /// <summary>
        /// Several codes share one generic type, for example PBERS and PBEPM both give "PM", and
        /// PBSRS and PBSGA both give "UGA". Codes not listed here fall back to ServiceType.
        /// </summary>
        public string GenericServiceType
        {   // CURRENTLY WE USE GENERIC SERVICE TYPE FOR SERVICE COMPATIBILITY
            get
            {
                switch (this.Abbreviation)
                {
                    case "PBEFCML":
                    case "PBEFCMF":
                    case "PBEFCPS":
                    case "PBEFCM":
                        return "FCM";
                    case "PBEGA":
                        return "UGA";
                    case "PBELM":
                        return "LIB";
                    case "PBEMM":
                        return "MEDIA";
                    case "PBEPM":
                        return "PM";
                    case "PBEPME":
                        return "EM";
                    case "PBEPS":
                        return "PRCLSEL";
                    case "PBERG":
                        return "STDPOST";
                    case "PBERS":
                        return "PM";
                    case "PBEFCMI":
                        return "FCMI";
                    case "PBEFCPIS":
                        return "FCPIS";
                    case "PBEPMEI":
                        return "EMI";
                    case "PBEPMI":
                        return "PMI";
                    case "PBSBPM":
                        return "BPM";
                    case "PBSFCP":
                        return "FCM";
                    case "PBSGA":
                        return "UGA";
                    case "PBSPM":
                        return "PM";
                    case "PBSPS":
                        return "PRCLSEL";
                    case "PBSPSLW":
                        return "PSLW";
                    case "PBSRS":
                        return "UGA";
                    default:
                        return this.ServiceCode;
                }
            }
        }

        /// <summary>
        /// PBS services and Parcel Select always send zero dimensions. Other services omit them
        /// only when the carrier setting NoDimensionsWhenZero equals "True", ignoring case.
        /// </summary>
        public bool OmitZeroDimensions
        {
            get
            {
                if (IsPbsService)
                {
                    return false;
                }
                else if (this.GenericServiceType == "PRCLSEL")
                {
                    return false;
                }
                else
                {
                    // The configuration is read on every call, so a change to the setting takes
                    // effect without a restart.
                    if(string.Compare(new CarrierData.RegionalCarrierProperties("PBI").GetProperty("NoDimensionsWhenZero"), bool.TrueString, true) == 0)
                    {
                        return true;
                    }
                    return false;
                }
            }
        }
    }
}
