/*
 * Turns a shipment's chosen special services into a flags value of ctZ and a matching Y/N string,
 * and reads such a string back into flags, using generic bitwise helpers that work on any enum.
 * cuC builds a "020" request string from one shipment, its first package and a service:
 * destination, payer, hold-at-location, extra codes and electronic trade document fields. cuU
 * reads a parsed cyZ.cMt reply through reflection over its properties tagged with cyZ.cOR. It uses
 * them to list surcharges, renamed to match the applied services and reduced by charges already
 * accumulated for the shipment, and to find charged services that were never applied.
 */
using Newtonsoft.Json;
namespace crw
{
    #region namespaces

    using System;
    using System.Collections.Concurrent;
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using WeltaZo.Integration.DataObjects;
    using WeltaZo.Integration.DataObjects.Shipping;
    using System.Diagnostics.Eventing.Reader;
    using System.IO.Compression;
    using System.Linq;
    using System.Net.Http;
    using System.Security.Claims;
    using System.Security.Cryptography;
    using System.Text;
    using System.Web;
    using System.Xml.Linq;
    using MgdWrapper;
    using Newtonsoft.Json.Linq;

    #endregion

    /// <summary>
    /// Holds static conversions between a shipment's special services, the ctZ flags value and its
    /// Y/N string; the private constructor means it is never instantiated.
    /// </summary>
    internal sealed class cut
    {
        private cut() { }
        public static string cuu(Shipment shipment)
        {
            // Composes the two steps, so a shipment with no special services yields a string of
            // all N (apart from any zero-valued ctZ member, which cuA always reports as set).
            return cuw(cuv(shipment));
        }
        public static ctZ cuv(Shipment shipment)
        {
            // Starts with no bits set; this empty value is also what comes back for a null
            // shipment, a null service list or an empty one.
            ctZ result = (ctZ)0;
            if (shipment == null || shipment.SpecialServices == null || shipment.SpecialServices.Count() == 0)
            {
                return result;
            }
            IEnumerable<string> specialServices = shipment.SpecialServices.Select(x => x.SpecialServiceName);
            // Each ctZ member that carries a ctY attribute is matched by that attribute's ay text
            // against the service names, ignoring case; members without the attribute are never
            // selected, and each match is ORed into the result.
            foreach (ctZ code in Enum.GetValues(typeof(ctZ)))
            {
                // Looks up the member by its name so its attributes can be read; the first member
                // found is used.
                System.Reflection.MemberInfo[] memberInfo = typeof(ctZ).GetMember(code.ToString());
                object[] customAttributes = memberInfo[0].GetCustomAttributes(typeof(ctY), false);
                if (customAttributes != null && customAttributes.Count() > 0)
                {
                    string dalsalorCode = ((ctY)customAttributes[0]).ay;
                    if (specialServices.Contains(dalsalorCode, StringComparer.InvariantCultureIgnoreCase))
                    {
                        result = result.cuz(code);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Writes one character per ctZ name, in the order Enum.GetNames returns them (by
        /// underlying value), so position i always stands for the same member; for a hypothetical
        /// enum A=1, B=2, C=4 with A|C selected the output is "YNY".
        /// </summary>
        public static string cuw(ctZ selected)
        {
            var sb = new StringBuilder();
            foreach (string flag in Enum.GetNames(typeof(ctZ)))
            {
                if (selected.cuA((ctZ)Enum.Parse(typeof(ctZ), flag)))
                {
                    sb.Append("Y");
                }
                else
                {
                    sb.Append("N");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Reverses cuw: null or empty input gives null rather than an empty set, so a caller can
        /// tell "no data" from "no services".
        /// </summary>
        public static ctZ? cux(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return null;
            }
            ctZ result = (ctZ)0;
            var enums = Enum.GetNames(typeof(ctZ));
            // Pads short input with N and cuts long input to exactly 19 characters, so "YNY"
            // becomes Y, N, Y followed by sixteen N and only the first and third names are set.
            var flags = input.PadRight(19, 'N').Substring(0, 19);
            for (var i = 0; i < flags.Length; i++)
            {
                // The test ignores case, so "y" selects a flag as well; any character other than Y
                // or y leaves it clear.
                if (String.Compare(flags.Substring(i, 1), "Y", true) == 0)
                {
                    // Position i is mapped to the i-th name from Enum.GetNames, the same order cuw
                    // writes, which is what lets a string from cuw round-trip.
                    var flag = ((ctZ)Enum.Parse(typeof(ctZ), enums[i]));
                    result = result.cuz(flag);
                }
            }
            return result;
        }

    }

    /// <summary>
    /// Provides bitwise flag operations as extensions on System.Enum; each one converts both
    /// operands to a 64-bit integer chosen by the enum's underlying type and parses the result back
    /// into that enum type.
    /// </summary>
    internal static class cuy
    {
        //add flag
        public static T cuz<T>(this System.Enum value, T append)
        {
            // The enum type is taken from the value being extended, not from the argument, so the
            // argument is converted numerically into that type's range.
            Type type = value.GetType();

            //determine the values
            object result = value;
            CheckEnumWithThrow values = new CheckEnumWithThrow((object)append, type);
            // Exactly one of the two nullable fields is filled by the constructor, and an "is
            // long" test on a long? is true only when it has a value, so exactly one branch runs.
            if (values.dFL is long)
            {
                result = Convert.ToInt64(value) | values.dFL.Value;
            }
            else if (values.dFM is ulong)
            {
                result = Convert.ToUInt64(value) | values.dFM.Value;
            }

            //return the final value
            return (T)Enum.Parse(type, result.ToString());
        }

        //remove flag
        public static T by<T>(this System.Enum value, T @remove)
        {
            Type type = value.GetType();

            //determine the values
            object result = value;
            CheckEnumWithThrow values = new CheckEnumWithThrow((object)remove, type);
            if (values.dFL is long)
            {
                // Clears every bit of the argument and leaves the others unchanged; removing a
                // flag that is not set is harmless.
                result = Convert.ToInt64(value) & ~values.dFL.Value;
            }
            else if (values.dFM is ulong)
            {
                result = Convert.ToUInt64(value) & ~values.dFM.Value;
            }

            //return the final value
            return (T)Enum.Parse(type, result.ToString());
        }

        //are all bits of the flag set?
        public static bool cuA<T>(this System.Enum value, T check)
        {
            Type type = value.GetType();
            CheckEnumWithThrow values = new CheckEnumWithThrow((object)check, type);
            if (values.dFL is long)
            {
                // True only when every bit of the argument is set in the value; an argument of
                // zero always tests as set, because anything ANDed with zero equals zero.
                return (Convert.ToInt64(value) & values.dFL.Value) == values.dFL.Value;
            }
            else if (values.dFM is ulong)
            {
                return (Convert.ToUInt64(value) & values.dFM.Value) == values.dFM.Value;
            }
            return false;
        }

        //opposite of .cuA<T>
        public static bool cuB<T>(this System.Enum obj, T value)
        {
            return !(cuA<T>(obj, value));
        }
        /// <summary>
        /// Picks the integer width used by the helpers above and converts the operand; it throws
        /// ArgumentException when the type is not an enum.
        /// </summary>
        private class CheckEnumWithThrow
        {
            private static Type UlongType = typeof(ulong);
            private static Type LongType = typeof(long);
            public long? dFL;
            public ulong? dFM;

            /// <summary>
            /// This one will throw if it is not an enum
            /// </summary>
            /// <param name="value"></param>
            /// <param name="type"></param>
            public CheckEnumWithThrow(object value, Type type)
            {
                if (!type.IsEnum)
                {
                    throw new ArgumentException("Value provided is not an enumerated type!");
                }

                Type compare = Enum.GetUnderlyingType(type);

                // Enums whose underlying type is long or ulong go through ulong; all smaller types
                // go through long, which holds every value they can take.
                if (compare.Equals(CheckEnumWithThrow.LongType) || compare.Equals(CheckEnumWithThrow.UlongType))
                {
                    this.dFM = Convert.ToUInt64(value);
                }
                else
                {
                    this.dFL = Convert.ToInt64(value);
                }
            }
        }
    }
    /// <summary>
    /// Builds one request from a shipment and a service; the request number is fixed at
    /// construction, and ToString can be called again to rebuild the same text.
    /// </summary>
    internal class cuC : cyZ.cUB
    {
        private int requestNumber;
        private readonly cyZ.cRE serverInfo;

        private readonly int meterNumber;
        private readonly string index;
        private readonly Shipment shipment;
        private readonly cto service;
        /// <summary>
        /// A lookup over the shipment's reference values, built once and read through cuJ by cuL,
        /// cuO and cuR.
        /// </summary>
        protected readonly App.Shipping.Support.ShipmentReferenceLookup cuH;
        public cuC(cyZ.cRE serverInfo, int meterNumber, string index, Shipment shipment, cto service)
        {
            this.serverInfo = serverInfo;
            this.meterNumber = meterNumber;
            this.index = index;
            this.shipment = shipment;
            this.service = service;
            this.cuH = new App.Shipping.Support.ShipmentReferenceLookup(shipment);

            // The request number is taken once here; cuS and the first request field both read it
            // back.
            this.bBg = cyZ.cUl.cUm();
        }

        /// <summary>
        /// Builds the request field by field through cUe. Shipment.Packages must hold at least one
        /// package, because the return-label weight, IsReturnLabel and the package block all read
        /// Packages[0].
        /// </summary>
        public override string ToString()
        {
            var pkRq = new cyZ.cUi("020");

            pkRq.cUe(cyZ.cAk.bAz, this.bBg.ToString());
            pkRq.cUe(cyZ.cAk.cCM, this.meterNumber.ToString());
            pkRq.cUe(cyZ.cAk.cCW, "NNYNNNNNY");
            pkRq.cUe(cyZ.cAk.cCX, this.index);
            // For a return label, cBd takes the ship-from country and the ship-to address and
            // first-package weight are added; otherwise cBd takes the ship-to country.
            if (IsReturnLabel())
            {
                pkRq.cUe(cyZ.cAk.cBd, new at.jU(shipment.ShipFromAddress.CountryName).jA);
                pkRq.cUe(cyZ.cAk.cAo, shipment.ShipToAddress.CompanyName);
                pkRq.cUe(cyZ.cAk.cAM, shipment.ShipToAddress.ContactName);
                pkRq.cUe(cyZ.cAk.cAp, shipment.ShipToAddress.AddressLine1);
                pkRq.cUe(cyZ.cAk.cAq, shipment.ShipToAddress.AddressLine2);
                pkRq.cUe(cyZ.cAk.cAr, shipment.ShipToAddress.City);
                pkRq.cUe(cyZ.cAk.cAs, shipment.ShipToAddress.State);
                pkRq.cUe(cyZ.cAk.cAt, shipment.ShipToAddress.PostalCode);
                pkRq.cUe(cyZ.cAk.cBY, shipment.ShipToAddress.PhoneNumber);
                pkRq.cUe(cyZ.cAk.cBJ, new at.jU(shipment.ShipToAddress.CountryName).jA);
                pkRq.cUe(cyZ.cAk.cFL, cyZ.czy.czH(shipment.Packages[0].ActualWeight));
                pkRq.cUe(cyZ.cAk.cGW, "2");

            }
            else
            {
                pkRq.cUe(cyZ.cAk.cBd, new at.jU(shipment.ShipToAddress.CountryName).jA);
            }
            pkRq.cUe(cyZ.cAk.cEe, service.kw);
            // When the service's ctM flag is true the fixed code "01" is sent in place of the
            // service's own brh value.
            if (service.ctM)
            {
                pkRq.cUe(cyZ.cAk.cEd, "01");
            }
            else
            {
                pkRq.cUe(cyZ.cAk.cEd, service.brh);
            }

            var dutiesAndTaxesPayer = crZ.cse(service, shipment);
            // The payer, country and name fields are sent when the payer code is "1", "2", null or
            // empty, or whenever the shipment is a return label, even if the payer code is
            // something else.
            if (dutiesAndTaxesPayer == "1" || dutiesAndTaxesPayer == "2" || string.IsNullOrEmpty(dutiesAndTaxesPayer) || IsReturnLabel())
            {
                var countries = crZ.cso(shipment);
                // Two extra fields are added only for these two exact values returned by crZ.cso.
                if (countries == "588" || countries == "688")
                {
                    pkRq.cUe(cyZ.cAk.cEG, "4");
                    pkRq.cUe(cyZ.cAk.cHo, "2");
                }
                pkRq.cUe(cyZ.cAk.cCb, countries);

                pkRq.cUe(cyZ.cAk.cCV, crZ.csq(this.serverInfo).FullName);
                pkRq.cUe(cyZ.cAk.cHh, dutiesAndTaxesPayer);
            }
            var pkg = new cyZ.cQD(service, shipment, shipment.Packages[0]);
            pkRq.cUe(cyZ.cAk.cAG, pkg.cQR);

            // Hold-at-location adds the postal code from cuQ; that value is null when the shipment
            // has no matching reference address.
            if (cuO())
            {
                pkRq.cUe(cyZ.cAk.cBb, cuQ(), true);
            }

            if (NeedsExtraServiceCodes())
            {
                pkRq.cUe(cyZ.cAk.cEH, "040");
                pkRq.cUe(cyZ.cAk.cEX, "Y");
                pkRq.cUe(cyZ.cAk.cFN, "02");
            }
            // An empty string from cuL means no Nafta Roles service, and then the field is left
            // out.
            var rol = cuL();
            if (!String.IsNullOrEmpty(rol))
            {
                pkRq.cUe(cyZ.cAk.cFS, rol);
            }
            var etd = cuR();
            // cuR never returns null, but its document list is null when no Electronic Trade
            // Document service was chosen, which skips the whole block.
            if (etd != null
                && etd.ETDDocumentTypes != null
                && etd.ETDDocumentTypes.Count<string>() > 0)
            { // ETD was specified by user.

                pkRq.cUe(cyZ.cAk.cHk, etd.ETDIndicator, true);

                pkRq.cUe(cyZ.cAk.cHm, etd.ETDWaitForConfirmation, true);

                pkRq.cUe(cyZ.cAk.cHd, etd.ShipmentDocumentationType);

                // Document entries are numbered from 1 in list order, so types "1" and "3" are
                // sent as index 1 with "1" and index 2 with "3", each paired with the same
                // generation mode.
                var index = 0;
                foreach (var documentType in etd.ETDDocumentTypes)
                {
                    //the index enumerates from 1 - X
                    var currentIndex = (int?)(index + 1);
                    pkRq.cUe(cyZ.cAk.cHl, currentIndex, documentType, true);
                    pkRq.cUe(cyZ.cAk.cHn, currentIndex, etd.ETDDocumentGeneration, true);
                    index++;
                }
                // Generate Proforma Invoice
                if (etd.GenerateProformaInvoice)
                {
                    pkRq.cUe(cyZ.cAk.cBH, new cyZ.cKl("N"));
                }
            }


            return pkRq.ToString();
        }

        /// <summary>
        /// Returns the first option value of the Nafta Roles service in upper case; it reads
        /// SpecialServiceOptions[0], so that service must carry at least one option.
        /// </summary>
        protected string cuL()
        {
            if (cuJ.aS("Nafta Roles"))
            {
                return cuJ.aU("Nafta Roles").aA.SpecialServiceOptions[0].Value.ToUpper();
            }

            return String.Empty;
        }
        /// <summary>
        /// Parses a reply transaction string into a cyZ.cMt and returns it as cyZ.cQW.
        /// </summary>
        public cyZ.cQW cuM(string transactionString)
        {
            var reply = new cyZ.cMt();
            reply.cAb(transactionString);
            return reply;
        }

        private bool NeedsExtraServiceCodes()
        {
            return crZ.agO(shipment);
        }
        protected Boolean cuO()
        {
            return cuJ.aS("Hold At Location");
        }

        private Boolean IsReturnLabel()
        {
            // Uses its own lookup built from the shipment and its first package rather than cuH;
            // ToString calls this twice, building a new lookup each time.
            var apply = new App.Shipping.Support.ShipmentReferenceLookup(shipment, shipment.Packages[0]);
            if (apply.aS("Print Return Label"))
            {
                return true;
            }
            return false;
        }

        protected string cuQ()
        {
            if (shipment.ReferenceAddresses != null)
            {
                // Takes the first reference address of the hold-at-post-office type; a null
                // ReferenceAddresses list or no such address gives null.
                var destinationLocationAddress = shipment.ReferenceAddresses.FirstOrDefault
                    (x => x.AddressType == AddressType.WorldEaseHoldAtPostOfficeAddress); ;
                if (destinationLocationAddress != null)
                {
                    return destinationLocationAddress.PostalCode;
                }
            }
            return null;
        }

        protected App.Shipping.Support.ShipmentReferenceLookup cuJ
        {
            get
            {
                return this.cuH;
            }
        }

        /// <summary>
        /// Collects the services whose name starts with "Electronic Trade Document" and maps each
        /// name ending to a document type code in the order the services are found; when there are
        /// none, the returned object has null strings and a null document list.
        /// </summary>
        protected ElectronicTradeDocumentInfo cuR()
        {
            var etdInfo = new ElectronicTradeDocumentInfo();
            var etdServices = cuJ.FindAll(x => x.ay.StartsWith("Electronic Trade Document", StringComparison.InvariantCultureIgnoreCase));
            if (etdServices != null && etdServices.Count<App.Shipping.Support.ReferenceValue>() > 0)
            {
                etdInfo.ETDIndicator = "Y";
                etdInfo.ETDWaitForConfirmation = "Y";
                etdInfo.ETDDocumentGeneration = "F";

                var documentTypes = new List<string>();
                foreach (var etdService in etdServices)
                {
                    // Name endings are matched without regard to case, so one service adds at most
                    // one code; two services with the same ending add that code twice.
                    if (etdService.ay.EndsWith("Commercial Invoice", StringComparison.InvariantCultureIgnoreCase))
                    {
                        documentTypes.Add("1");
                        etdInfo.GenerateCommercialInvoice = true;
                    }
                    if (etdService.ay.EndsWith("Certificate Of Origin", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // A certificate of origin becomes code "4" and sets the NAFTA flag when
                        // the export is NAFTA, otherwise code "2" with the plain certificate flag;
                        // ShipmentExport must not be null here.
                        if (shipment.ShipmentExport.IsNAFTA)
                        {
                            documentTypes.Add("4");
                            etdInfo.GenerateNaftaCertificateOfOrigin = true;
                        }
                        else
                        {
                            documentTypes.Add("2");
                            etdInfo.GenerateCertificateOfOrigin = true;
                        }
                    }
                    if (etdService.ay.EndsWith("Pro forma Invoice", StringComparison.InvariantCultureIgnoreCase))
                    {
                        documentTypes.Add("3");
                        etdInfo.GenerateProformaInvoice = true;
                    }
                }
                etdInfo.ETDDocumentTypes = documentTypes;
            }
            return etdInfo;
        }

        public string cuS()
        {
            return bBg.ToString();
        }

        public int bBg { get { return this.requestNumber; } private set { this.requestNumber = value; } }

        /// <summary>
        /// Carries the ETD settings that cuR fills and ToString writes; GenerateShipmentDetail is
        /// never set by cuR, so its flag is always N in requests built here.
        /// </summary>
        protected class ElectronicTradeDocumentInfo
        {
            private string etdIndicator;
            private string etdWaitForConfirmation;
            private string etdDocumentGeneration;
            private bool generateCommercialInvoice;
            private bool generateProformaInvoice;
            private bool generateCertificateOfOrigin;
            private bool generateShipmentDetail;
            private bool generateNaftaCertificateOfOrigin;

            public ElectronicTradeDocumentInfo()
            {
            }

            /// <summary>
            /// Indicates whether or not Electronic Trade Document(s) is(are) specified.
            /// </summary>
            public string ETDIndicator
            {
                get { return etdIndicator; }
                set { etdIndicator = value; }
            }

            /// <summary>
            /// Indicates whether or not we should wait for confirmation to print documents or print immediately.
            /// </summary>
            public string ETDWaitForConfirmation
            {
                get { return etdWaitForConfirmation; }
                set { etdWaitForConfirmation = value; }
            }

            /// <summary>
            /// Indicates document generation mode.
            /// </summary>
            public string ETDDocumentGeneration
            {
                get { return etdDocumentGeneration; }
                set { etdDocumentGeneration = value; }
            }

            public bool GenerateCommercialInvoice
            {
                get { return generateCommercialInvoice; }
                set { generateCommercialInvoice = value; }
            }

            public bool GenerateProformaInvoice
            {
                get { return generateProformaInvoice; }
                set { generateProformaInvoice = value; }
            }

            public bool GenerateCertificateOfOrigin
            {
                get { return generateCertificateOfOrigin; }
                set { generateCertificateOfOrigin = value; }
            }

            public bool GenerateShipmentDetail
            {
                get { return generateShipmentDetail; }
                set { generateShipmentDetail = value; }
            }

            public bool GenerateNaftaCertificateOfOrigin
            {
                get { return generateNaftaCertificateOfOrigin; }
                set { generateNaftaCertificateOfOrigin = value; }
            }

            /// <summary>
            /// Y/N flags for commercial invoice, pro forma invoice, certificate of origin,
            /// shipment detail and NAFTA certificate of origin, in that order
            /// </summary>
            public string ShipmentDocumentationType
            {
                // Joins five flags in a fixed order; with a commercial invoice and a pro forma
                // invoice chosen the result is "YYNNN".
                get { return BuildFlags(new bool[] { this.GenerateCommercialInvoice, this.GenerateProformaInvoice, this.GenerateCertificateOfOrigin, this.GenerateShipmentDetail, this.GenerateNaftaCertificateOfOrigin }); }
            }

            /// <summary>
            /// Indicates which document type(s) will be generated
            /// </summary>
            public IEnumerable<string> ETDDocumentTypes
            {
                get { return documentTypes; }
                set { documentTypes = value; }
            }

            /// <summary>
            /// Writes one Y or N per input value, in the order given.
            /// </summary>
            private string BuildFlags(params Boolean[] values)
            {
                var sb = new System.Text.StringBuilder();
                foreach (var value in values)
                {
                    sb.Append(value ? "Y" : "N");
                }
                return sb.ToString();
            }

            private IEnumerable<string> documentTypes;
        }
    }

    /// <summary>
    /// Reads surcharges from one parsed reply for one service, using a property map built at
    /// construction from the reply type's cyZ.cOR attributes.
    /// </summary>
    internal class cuU : IDisposable
    {
        /// <summary>
        /// An instance field that starts empty, so every new instance builds its own map in
        /// InitSurchargeMapping.
        /// </summary>
        private Dictionary<string, System.Reflection.PropertyInfo> surchargeMapping = new Dictionary<string, System.Reflection.PropertyInfo>();
        protected readonly cyZ.cMt cuW;
        protected readonly cto aa;
        private bool disposed;
        public cuU(cyZ.cMt reply, cto service)
        {
            // Inits surcharge mapping if not already init'd.
            InitSurchargeMapping();

            this.cuW = reply;

            this.aa = service;

        }

        /// <summary>
        /// Identifies applied services that were not returned in the DALSALOR reply
        /// </summary>
        public List<SpecialService> cuZ(IEnumerable<SpecialService> applied, SpecialServiceType level)
        {
            // Map our available services.
            var appliedNames = (applied == null) ? new Dictionary<string, string>() :
                applied.ToDictionary(
                x => x.SpecialServiceName,
                x => x.SpecialServiceName);

            var unmapped = new List<SpecialService>();
            foreach (var pair in this.surchargeMapping)
            {
                var sgChrge = (cyZ.cOL)pair.Value.GetValue(this.cuW, null);
                // Only surcharges with a positive aC or cOP count; services the reply charged but
                // that are not among the applied names are looked up through the service and kept
                // if their type equals the requested level.
                if (sgChrge.aC > 0 || (sgChrge.cOP) > 0)
                {
                    // Has surcharge, determine if we mapped this surcharge
                    if (!appliedNames.ContainsKey(pair.Key))
                    {
                        // If we didn't map it to anything, grab the unmapped service and add it to the list
                        var ss = aa.kA(pair.Key);
                        if (ss != null && ss.SpecialServiceType == level)
                        {
                            // Both charges are zeroed before the service is returned.
                            ss.PubCharge = 0;
                            ss.NegCharge = 0;

                            unmapped.Add(ss);
                        }
                    }
                }
            }

            return unmapped;
        }

        public List<WeltaZo.Integration.SpecialServiceCharge> cva(WeltaZo.Integration.DataObjects.Shipping.ShipmentIdentifier identifier, IEnumerable<SpecialService> applied)
        {
            var rls = new List<WeltaZo.Integration.SpecialServiceCharge>();
            foreach (var pair in this.surchargeMapping)
            {
                var sgChrg = (cyZ.cOL)pair.Value.GetValue(this.cuW, null);
                // Each positive surcharge becomes a charge named by its attribute key; the
                // renaming steps below only run when applied services are supplied.
                if (sgChrg.aC > 0 || (sgChrg.cOP) > 0)
                {
                    var rl = new WeltaZo.Integration.SpecialServiceCharge(pair.Key);
                    if (applied != null)
                    {
                        // Automatically map the Dangerous Goods (related) special services
                        if (rl.lk.Equals("Hazardous Materials", StringComparison.InvariantCultureIgnoreCase))
                        {
                            var dangerousGoods = applied.FirstOrDefault(x => x.SpecialServiceName.Equals("Inaccessible Dangerous Goods", StringComparison.InvariantCultureIgnoreCase));
                            if (dangerousGoods != null)
                                rl = new WeltaZo.Integration.SpecialServiceCharge("Inaccessible Dangerous Goods");
                            // This check runs after the inaccessible one, so if both dangerous
                            // goods services are applied the accessible name is the one kept.
                            dangerousGoods = applied.FirstOrDefault(x => x.SpecialServiceName.Equals("Accessible Dangerous Goods", StringComparison.InvariantCultureIgnoreCase));
                            if (dangerousGoods != null)
                                rl = new WeltaZo.Integration.SpecialServiceCharge("Accessible Dangerous Goods");
                        }

                        // Automatically use the correct COD name.
                        if (rl.lk.Equals("Collect On Delivery", StringComparison.InvariantCultureIgnoreCase))
                        {
                            var electronicCod = applied.FirstOrDefault(x => x.SpecialServiceName.Equals("Electronic Collect On Delivery", StringComparison.InvariantCultureIgnoreCase));
                            if (electronicCod != null)
                                rl = new WeltaZo.Integration.SpecialServiceCharge("Electronic Collect On Delivery");
                        }

                        // The Signature name changes.
                        if (rl.lk.Equals("Signature Required", StringComparison.InvariantCultureIgnoreCase))
                        {
                            var signatureOptions = "Signature Options Adult Signature Required,Signature Options Direct Signature Required,Signature Options Indirect Signature Required,Signature Options Service Default".Split(',');
                            var appliedNames = applied.Select(x => x.SpecialServiceName);
                            // Intersect keeps the order of the applied list, so the first applied
                            // signature option found in the fixed list gives the name.
                            var selectedOption = appliedNames.Intersect(signatureOptions, StringComparer.OrdinalIgnoreCase).FirstOrDefault();
                            if (!String.IsNullOrEmpty(selectedOption))
                            {
                                rl = new WeltaZo.Integration.SpecialServiceCharge(selectedOption);
                            }
                        }
                        if (rl.lk.Equals("Signature Release", StringComparison.InvariantCultureIgnoreCase))
                        {
                            var noSignature = applied.FirstOrDefault(x => x.SpecialServiceName.Equals("Signature Options No Signature Required", StringComparison.InvariantCultureIgnoreCase));
                            if (noSignature != null)
                                rl = new WeltaZo.Integration.SpecialServiceCharge("Signature Options No Signature Required");
                        }
                    }

                    // Adjusting happens after renaming, so accumulated charges are looked up under
                    // the final name; the charge is added only if something positive is left.
                    var surcharge = AdjustSurcharge(rl, sgChrg, identifier, applied);

                    if (surcharge.mx > 0 || surcharge.mA > 0)
                    {
                        rl.mx = surcharge.mx;
                        rl.mA = surcharge.mA;
                        rls.Add(rl);
                    }
                }
            }
            return rls;
        }

        /// <summary>
        /// Returns the surcharge, less the charges already accumulated for this service on the shipment
        /// </summary>
        /// <param name="surcharge"></param>
        /// <returns></returns>
        private WeltaZo.Integration.SpecialServiceCharge AdjustSurcharge(WeltaZo.Integration.SpecialServiceCharge target, cyZ.cOL surcharge, WeltaZo.Integration.DataObjects.Shipping.ShipmentIdentifier identifier, IEnumerable<SpecialService> applied)
        {

            // Maps cOP to mx and aC to mA; the result starts at zero for both.
            var adjusted = new WeltaZo.Integration.SpecialServiceCharge(target.lk);
            adjusted.mx = 0.0m;
            adjusted.mA = 0.0m;

            // Look up the charges accumulated so far for this service
            var volumeACCumulativeSvc = cvG.cwg.cwi(identifier, target.lk);

            // Subtract the accumulated charges from the current service requests.
            if (!aa.ctM && volumeACCumulativeSvc != null)
            {
                adjusted.mx = surcharge.cOP - volumeACCumulativeSvc.mx;
                adjusted.mA = surcharge.aC - volumeACCumulativeSvc.mA;
                if (adjusted.mA <= 0.0m && surcharge.aC > 0.0m)
                {
                    adjusted.mx = 0.0m;
                    adjusted.mA = 0.0m;
                }

            }
            else
            {
                // With no record, or when ctM is true, the reply's surcharge is used as is.
                adjusted.mx = surcharge.cOP;
                adjusted.mA = surcharge.aC;
            }

            return adjusted;
        }

        private string[] RateOverrideCodes
        {
            get
            {
                // Splits the app setting on commas without trimming, so spaces around entries stay
                // part of each code; a missing setting gives an empty array.
                var setting = ConfigurationManager.AppSettings["FsmsSpecialServicesRateOverride"];
                if (setting == null)
                {
                    return new string[0];
                }
                return setting.Split(',');
            }
        }

        // Check for Surcharge Mapping on construction; populate if not already set
        private void InitSurchargeMapping()
        {
            // Returns early only if this same instance already holds entries, that is, on a second
            // call.
            if (surchargeMapping == null)
            {
                surchargeMapping = new Dictionary<string, System.Reflection.PropertyInfo>();
            }
            else if (surchargeMapping.Count() > 0)
            {
                return;
            }

            // Build the Surcharge Mapping
            foreach (var property in typeof(cyZ.cMt).GetProperties())
            {
                foreach (var attribute in property.GetCustomAttributes(typeof(cyZ.cOR), false))
                {
                    cyZ.cOR srcAttr = attribute as cyZ.cOR;
                    if (srcAttr != null)
                    {
                        // Keys come from each attribute's arM, and Dictionary.Add throws if two
                        // properties carry the same key.
                        surchargeMapping.Add(srcAttr.arM, property);
                    }
                }
            }
        }

        /// <summary>
        /// Marks the instance disposed and stops the finalizer from running later.
        /// </summary>
        public void Dispose()
        {
            Ai(true);
            GC.SuppressFinalize(this);
        }

        public void Ai(bool disposing)
        {
            // Only sets the disposed flag; nothing else is released, whether called from Dispose
            // or from the finalizer.
            this.disposed = true;
        }

        ~cuU()
        {
            Ai(false);
        }
    }
}
