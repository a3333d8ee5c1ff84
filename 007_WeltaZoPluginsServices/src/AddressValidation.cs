/*
 * Validates, and can rewrite, a ship-to address against one of three external services: an agent
 * for Fdx, an XAV client for Dalsalor and a client for USPS. Each public entry point loads its
 * settings and returns at once when Mode is "0". The two-argument overloads then use Mode and the
 * shipment flags to choose whether the address-book data (dsBase) or the host lookup data (dataIn)
 * is validated. Outcomes are reported by appending Address Validation notes to dsBase, or in one
 * Fdx overload by setting warning fields on dataIn. When Standardize is "1" or "2", corrected
 * lines, city, state and ZIP are written back to the validated object, and the Dalsalor and USPS
 * paths also set IsResidential from the reply.
 */
using WeltaZo.Plugins.DataIn;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Enum;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.LabelsOut;
using WeltaZo.Plugins.Services.FdxAddressValidation;
using WeltaZo.Plugins.Services.DalsalorCommon;
using WeltaZo.Plugins.Services.DalsalorAddressValidation;
using WeltaZo.Plugins.Services.UspsAddressValidation;
using WeltaZo.Plugins.ShippingCarriers;
using WeltaZo.Plugins.ShippingCarriers.FdxDomestic;
using WeltaZo.Plugins.ShippingCarriers.FdxIntl;
using WeltaZo.Plugins.ShippingCarriers.DalsalorDomestic;
using WeltaZo.Plugins.ShippingCarriers.DalsalorIntl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace WeltaZo.Plugins.Services
{
    public sealed class AddressValidation
    {
        /// <summary>
        /// Runs once, before the first use of any member, and changes ServicePointManager for the
        /// whole application domain, not just these calls. TLS 1.1, 1.2 and 1.3 are OR-ed into
        /// whatever protocols are already enabled. Nagle's algorithm is turned off, and requests
        /// stop waiting for a 100-Continue reply before sending a body.
        /// </summary>
        static AddressValidation()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            ServicePointManager.UseNagleAlgorithm = false;
            ServicePointManager.Expect100Continue = false;
        }

        /// <summary>
        /// Private so the type cannot be instantiated; every entry point is static.
        /// </summary>
        private AddressValidation()
        {

        }
        /// <summary>
        /// Validates the dsBase address through the Fdx agent whatever AddressBookShipment says. A
        /// normal return from ValidateAddress adds nothing. AddressNotValidException becomes a
        /// Warning note and AddressValidationException becomes an Error note. Other exceptions
        /// propagate, and the using block disposes the agent on every path.
        /// </summary>
        public static void DoFdxAddressValidation(dsBaseClass.dsBaseClass dsBase)
        {
            if (dsBase == null)
                throw new ArgumentNullException(nameof(dsBase));

            var fwsAvInfo = FwsAvInfo.FromConnectionString();

            // Mode "0" disables Fdx validation, and no agent is created.
            if (fwsAvInfo.Mode == "0")
                return;

            using (var agent = new FwsAgent(fwsAvInfo))
            {
                try
                {
                    agent.ValidateAddress(dsBase);
                    return;
                }
                catch (AddressNotValidException)
                {
                    SetAddressValidationNote(dsBase, "Address not verified. More detail may be required.", ShippingNoteType.Warning);
                }
                catch (AddressValidationException)
                {
                    SetAddressValidationNote(dsBase, "FWS address validation failed. Address could not be verified", ShippingNoteType.Error);
                }
            }
        }

        /// <summary>
        /// Same flow as the dsBase overload, but for lookup data alone. With no dsBase to hold
        /// notes, both failure kinds are reported through dataIn's WarningNoteTitle and
        /// WarningNoteMessage, and only the message text tells them apart.
        /// </summary>
        public static void DoFdxAddressValidation(LookupDataIn dataIn)
        {
            if (dataIn == null)
                throw new ArgumentNullException(nameof(dataIn));

            var fwsAvInfo = FwsAvInfo.FromConnectionString();

            if (fwsAvInfo.Mode == "0")
                return;

            using (var agent = new FwsAgent(fwsAvInfo))
            {
                try
                {
                    agent.ValidateAddress(dataIn);
                    return;
                }
                catch (AddressNotValidException)
                {
                    dataIn.WarningNoteTitle = "Address Validation";
                    dataIn.WarningNoteMessage = "Address not verified. More detail may be required.";
                }
                catch (AddressValidationException)
                {
                    dataIn.WarningNoteTitle = "Address Validation";
                    dataIn.WarningNoteMessage = "FWS address validation failed. Address could not be verified.";
                }
            }
        }

        /// <summary>
        /// Chooses what to validate from Mode and dsBase.AddressBookShipment. "1" validates dataIn,
        /// but only for non-address-book shipments. "2" validates dsBase, but only for address-book
        /// shipments. "3" and "4" take the same path here: dsBase for address-book shipments and
        /// dataIn otherwise. Any other Mode does nothing. Notes always go to dsBase, even when
        /// dataIn was the object validated.
        /// </summary>
        public static void DoFdxAddressValidation(dsBaseClass.dsBaseClass dsBase, LookupDataIn dataIn)
        {
            if (dsBase == null)
                throw new ArgumentNullException(nameof(dsBase));

            if (dataIn == null)
                throw new ArgumentNullException(nameof(dataIn));

            var fwsAvInfo = FwsAvInfo.FromConnectionString();

            if (fwsAvInfo.Mode == "0")
                return;

            switch (fwsAvInfo.Mode)
            {
                case "0": // FedEx Validation Disabled
                    return;

                case "1": // FedEx Validation Enabled for manual orders only
                    if (dsBase.AddressBookShipment)
                        return;

                    using (var agent = new FwsAgent(fwsAvInfo))
                    {
                        try
                        {
                            agent.ValidateAddress(dataIn);
                            return;
                        }
                        catch (AddressNotValidException)
                        {
                            SetAddressValidationNote(dsBase, "Address not verified. More detail may be required.", ShippingNoteType.Warning);
                        }
                        catch (AddressValidationException)
                        {
                            SetAddressValidationNote(dsBase, "FWS address validation failed. Address could not be verified", ShippingNoteType.Error);
                        }
                    }
                    return;

                case "2": // FedEx Validation Enabled for Address Books only
                    if (!dsBase.AddressBookShipment)
                        return;

                    using (var agent = new FwsAgent(fwsAvInfo))
                    {
                        try
                        {
                            agent.ValidateAddress(dsBase);
                            return;
                        }
                        catch (AddressNotValidException)
                        {
                            SetAddressValidationNote(dsBase, "Address not verified. More detail may be required.", ShippingNoteType.Warning);
                        }
                        catch (AddressValidationException)
                        {
                            SetAddressValidationNote(dsBase, "FWS address validation failed. Address could not be verified", ShippingNoteType.Error);
                        }
                    }

                    return;

                case "3": // FedEx Validation Enabled for manual orders and Address Books
                case "4": // FedEx Validation Enabled for manual orders and Address Books (Skip Addr books if FedEx)
                    // One agent serves both branches. The return after the address-book try block
                    // stops dataIn from also being validated when that validation raised a handled
                    // exception.
                    using (var agent = new FwsAgent(fwsAvInfo))
                    {
                        if (dsBase.AddressBookShipment)
                        {
                            try
                            {
                                agent.ValidateAddress(dsBase);
                                return;
                            }
                            catch (AddressNotValidException)
                            {
                                SetAddressValidationNote(dsBase, "Address not verified. More detail may be required.", ShippingNoteType.Warning);
                            }
                            catch (AddressValidationException)
                            {
                                SetAddressValidationNote(dsBase, "FWS address validation failed. Address could not be verified", ShippingNoteType.Error);
                            }

                            return;
                        }

                        try
                        {
                            agent.ValidateAddress(dataIn);
                            return;
                        }
                        catch (AddressNotValidException)
                        {
                            SetAddressValidationNote(dsBase, "Address not verified. More detail may be required.", ShippingNoteType.Warning);
                        }
                        catch (AddressValidationException)
                        {
                            SetAddressValidationNote(dsBase, "FWS address validation failed. Address could not be verified", ShippingNoteType.Error);
                        }
                    }

                    return;

                default:
                    return;
            }
        }

        /// <summary>
        /// Unless Mode is "0", always takes the address-book path, whatever AddressBookShipment
        /// says, so both the results and the notes go to dsBase.
        /// </summary>
        public static void DoDalsalorAddressValidation(dsBaseClass.dsBaseClass dsBase)
        {
            if (dsBase == null)
                throw new ArgumentNullException(nameof(dsBase));

            var settings = DalsalorApiSettings.FromConnectionString();

            if (settings.Mode == "0")
                return;

            DoDalsalorAddressValidationForAddressBook(settings, dsBase);
        }

        /// <summary>
        /// The host path reads and writes dataIn but posts its notes to a dsBase. For that reason a
        /// new dsBase is built and filled from dataIn by DataInMapper.Map before the call.
        /// </summary>
        public static void DoDalsalorAddressValidation(LookupDataIn dataIn)
        {
            if (dataIn == null)
                throw new ArgumentNullException(nameof(dataIn));

            var settings = DalsalorApiSettings.FromConnectionString();

            if (settings.Mode == "0")
                return;

            // We need a dsBase object
            // When we need an address book

            var dsBase = new dsBaseClass.dsBaseClass();

            DataInMapper.Map(dataIn, dsBase);

            DoDalsalorAddressValidationForHost(settings, dsBase, dataIn);
        }

        /// <summary>
        /// Mirrors the Fdx routing, with one difference under Modes "3" and "4": NonOrderShipment
        /// also sends the shipment down the address-book path, so dsBase is validated and updated
        /// instead of dataIn. Mode "1" needs a non-address-book shipment and Mode "2" an
        /// address-book one; other values do nothing.
        /// </summary>
        public static void DoDalsalorAddressValidation(dsBaseClass.dsBaseClass dsBase, LookupDataIn dataIn)
        {
            if (dsBase == null)
                throw new ArgumentNullException(nameof(dsBase));

            if (dataIn == null)
                throw new ArgumentNullException(nameof(dataIn));

            var settings = DalsalorApiSettings.FromConnectionString();

            if (settings.Mode == "0")
                return;

            switch (settings.Mode)
            {
                case "0": // DALSALOR Validation Disabled
                    return;

                case "1": // DALSALOR Validation Enabled for manual orders only
                    if (!dsBase.AddressBookShipment)
                        DoDalsalorAddressValidationForHost(settings, dsBase, dataIn);
                    return;

                case "2": // DALSALOR Validation Enabled for Address Books only
                    if (dsBase.AddressBookShipment)
                        DoDalsalorAddressValidationForAddressBook(settings, dsBase);
                    return;

                case "3":    // DALSALOR Validation Enabled for manual orders and Address Books
                case "4":    // DALSALOR Validation Enabled for manual orders and Address Books (Skip Addr books if DALSALOR)
                    if ((dsBase.AddressBookShipment) || (dsBase.NonOrderShipment))
                        DoDalsalorAddressValidationForAddressBook(settings, dsBase);
                    else
                        DoDalsalorAddressValidationForHost(settings, dsBase, dataIn);

                    break;
            }
        }

        #region DoDalsalorAddressValidationForHost

        /// <summary>
        /// Sends dataIn's address to the Dalsalor XAV service and reads the reply in order. A
        /// missing reply or classification gives an Error note. A status code other than "1" gives
        /// an Error note with the service's description. Classification "0" gives a Warning. A
        /// valid reply with candidates may standardize dataIn from the first candidate. Notes go to
        /// dsBase, while address fields and IsResidential go to dataIn.
        /// </summary>
        private static void DoDalsalorAddressValidationForHost(DalsalorApiSettings settings, dsBaseClass.dsBaseClass dsBase, LookupDataIn dataIn)
        {
            var request = new AddressValidationRequest
            {
                XAVRequest = MakeXavRequest(dataIn)
            };

            DalsalorAddressValidation.AddressValidationResponse avResponse = null;

            var client = new XavClient(settings);

            avResponse = client.ValidateSync(request);

            // Checked first so that the rest of the method can read
            // XAVResponse.AddressClassification without further null checks.
            if ((avResponse == null) || (avResponse.XAVResponse == null) || (avResponse.XAVResponse.AddressClassification == null))
            {
                SetAddressValidationNote(dsBase, "DALSALOR Address Validation unavailable. Address not verified", ShippingNoteType.Error);
                return;
            }

            // A missing Response or ResponseStatus lets processing continue. A status that is
            // present but has a null Code is compared as "" and so reports an error.
            if ((avResponse != null) && (avResponse.XAVResponse != null) && (avResponse.XAVResponse.Response != null) &&
                (avResponse.XAVResponse.Response.ResponseStatus != null) && ((avResponse.XAVResponse.Response.ResponseStatus.Code ?? string.Empty) != "1"))
            {
                SetAddressValidationNote(dsBase,
                    $"{avResponse.XAVResponse.Response.ResponseStatus.Description}(DalsalorXav)", ShippingNoteType.Error);
                return;
            }

            // Classification "0" stops here whatever the other indicators say, so neither
            // standardization nor IsResidential is applied. The ambiguous-address indicator only
            // changes the warning text.
            if (avResponse.XAVResponse.AddressClassification.Code == "0")
            {
                if (avResponse.XAVResponse.AmbiguousAddressIndicator != null)
                    SetAddressValidationNote(dsBase, "Please verify the address. More detail may be required.", ShippingNoteType.Warning);
                else
                    SetAddressValidationNote(dsBase, "Address not verified. More detail may be required.", ShippingNoteType.Warning);

                return;
            }
            else if ((avResponse.XAVResponse.ValidAddressIndicator != null) && (avResponse.XAVResponse.NoCandidatesIndicator == null) && (avResponse.XAVResponse.Candidate != null))
            {
                // Standardize
                if (settings.Standardize == "1")
                {
                    // The first candidate's lines form the base, and blank current lines are
                    // skipped. A current line is appended only if no candidate line matches it
                    // case-insensitively and no candidate line starts with its leading digits.
                    // Example: candidate ["123 MAIN ST"] with current lines "123 Main Street" and
                    // "Apt 4". The first is dropped because "123 MAIN ST" starts with "123". The
                    // second has no leading digits and is kept. This gives Address1 "123 MAIN ST",
                    // Address2 "Apt 4" and Address3 "".
                    var original = CopyOfResponseAddress(avResponse.XAVResponse.Candidate[0]);
                    var originalWithCurrentlyNonStandardizedValues = new List<string>();

                    originalWithCurrentlyNonStandardizedValues.Add(dataIn.ShipToAddress1);
                    originalWithCurrentlyNonStandardizedValues.Add(dataIn.ShipToAddress2);
                    originalWithCurrentlyNonStandardizedValues.Add(dataIn.ShipToAddress3);

                    var upated = original.ToList();                 
                    
                    // Process currently non-standardized values
                    foreach (var item in originalWithCurrentlyNonStandardizedValues.Where(x => !string.IsNullOrWhiteSpace(x)))
                    {
                        if (!original.Contains(item, StringComparer.OrdinalIgnoreCase))
                        {
                            // Check for front part numeric and ignore it
                            var numbers = BeginningDigits(item);

                            if (!string.IsNullOrEmpty(numbers) && original.Any(x => x.StartsWith(numbers)))
                            {
                                // Do not keep current value
                            }
                            else
                            {
                                upated.Add(item);
                            }
                        }
                    }

                    // Only the first three merged lines are kept. GetLine returns "" for missing
                    // positions, so extra lines are dropped and unused fields are cleared.
                    dataIn.ShipToAddress1 = GetLine(upated, 1);
                    dataIn.ShipToAddress2 = GetLine(upated, 2);
                    dataIn.ShipToAddress3 = GetLine(upated, 3);
                }

                if ((settings.Standardize == "1") || (settings.Standardize == "2"))
                {
                    // City and state fall back to the current values when the candidate's values
                    // are blank.
                    if (avResponse.XAVResponse.Candidate[0].AddressKeyFormat != null)
                    {
                        dataIn.ShipToCity = GetValueOrCurrent(avResponse.XAVResponse.Candidate[0].AddressKeyFormat.PoliticalDivision2, dataIn.ShipToCity);
                        dataIn.ShipToState = GetValueOrCurrent(avResponse.XAVResponse.Candidate[0].AddressKeyFormat.PoliticalDivision1, dataIn.ShipToState);

                        // For US candidates, the five-digit and extended parts are joined and
                        // reformatted, so "12345" + "6789" gives "12345-6789". If the joined
                        // digits do not number 5 or 9, the ZIP becomes "", with no fallback to the
                        // current value. Other countries keep the current ZIP when the candidate's
                        // postcode is blank.
                        if (avResponse.XAVResponse.Candidate[0].AddressKeyFormat.CountryCode == "US")
                        {
                            dataIn.ShipToZip = new UsZipCodeHelper(avResponse.XAVResponse.Candidate[0].AddressKeyFormat.PostcodePrimaryLow +
                                avResponse.XAVResponse.Candidate[0].AddressKeyFormat.PostcodeExtendedLow).ToString();
                        }
                        else
                        {
                            dataIn.ShipToZip = GetValueOrCurrent(avResponse.XAVResponse.Candidate[0].AddressKeyFormat.PostcodePrimaryLow, dataIn.ShipToZip);
                        }
                    }
                }
            }

            // Reached both after standardization and when neither branch above matched. Only
            // classification "2" marks the address residential; every other code sets false.
            dataIn.IsResidential = avResponse.XAVResponse.AddressClassification.Code == "2";
        }

        #endregion
        #region DoDalsalorAddressValidationForAddressBook

        /// <summary>
        /// Address-book version of the host method. The request is built from dsBase, and notes and
        /// standardized fields alike are written back to dsBase.
        /// </summary>
        private static void DoDalsalorAddressValidationForAddressBook(DalsalorApiSettings settings, dsBaseClass.dsBaseClass dsBase)
        {
            var request = new AddressValidationRequest
            {
                XAVRequest = MakeXavRequest(dsBase)
            };

            DalsalorAddressValidation.AddressValidationResponse avResponse = null;

            var client = new XavClient(settings);

            avResponse = client.ValidateSync(request);

            if ((avResponse == null) || (avResponse.XAVResponse == null) || (avResponse.XAVResponse.AddressClassification == null))
            {
                SetAddressValidationNote(dsBase, "DALSALOR Address Validation unavailable. Address not verified", ShippingNoteType.Error);
                return;
            }

            if ((avResponse != null) && (avResponse.XAVResponse != null) && (avResponse.XAVResponse.Response != null) &&
                (avResponse.XAVResponse.Response.ResponseStatus != null) && ((avResponse.XAVResponse.Response.ResponseStatus.Code ?? string.Empty) != "1"))
            {
                SetAddressValidationNote(dsBase,
                    $"{avResponse.XAVResponse.Response.ResponseStatus.Description}(DalsalorXav)", ShippingNoteType.Error);
                return;
            }

            // Unlike the host path, classification "0" stops here only when ValidAddressIndicator
            // is absent, and its default warning says the address was verified. With
            // classification "0" and a valid indicator, processing continues to standardization,
            // and IsResidential ends up false.
            if (avResponse.XAVResponse.AddressClassification.Code == "0" && avResponse.XAVResponse.ValidAddressIndicator == null)
            {
                if (avResponse.XAVResponse.AmbiguousAddressIndicator != null)
                    SetAddressValidationNote(dsBase, "Please verify the address. More detail may be required.", ShippingNoteType.Warning);
                else
                    SetAddressValidationNote(dsBase, "Address verified. More detail may be required to classify.", ShippingNoteType.Warning);

                return;
            }
            else if ((avResponse.XAVResponse.ValidAddressIndicator != null) && (avResponse.XAVResponse.NoCandidatesIndicator == null) && (avResponse.XAVResponse.Candidate != null))
            {
                // Standardize
                if (settings.Standardize == "1")
                {
                    // Same merge rule as the host path, applied to dsBase's current lines.
                    var original = CopyOfResponseAddress(avResponse.XAVResponse.Candidate[0]);
                    var originalWithCurrentlyNonStandardizedValues = new List<string>();

                    originalWithCurrentlyNonStandardizedValues.Add(dsBase.ShipToAddress1);
                    originalWithCurrentlyNonStandardizedValues.Add(dsBase.ShipToAddress2);
                    originalWithCurrentlyNonStandardizedValues.Add(dsBase.ShipToAddress3);
                  
                    var upated = original.ToList();

                    // Process currently non-standardized values
                    foreach (var item in originalWithCurrentlyNonStandardizedValues.Where(x => !string.IsNullOrWhiteSpace(x)))
                    {
                        if (!original.Contains(item, StringComparer.OrdinalIgnoreCase))
                        {
                            // Check for front part numeric and ignore it
                            var numbers = BeginningDigits(item);

                            if (!string.IsNullOrEmpty(numbers) && original.Any(x => x.StartsWith(numbers)))
                            {
                                // Do not keep current value
                            }
                            else
                            {
                                upated.Add(item);
                            }
                        }
                    }

                    dsBase.ShipToAddress1 = GetLine(upated, 1);
                    dsBase.ShipToAddress2 = GetLine(upated, 2);
                    dsBase.ShipToAddress3 = GetLine(upated, 3);
                }

                if ((settings.Standardize == "1") || (settings.Standardize == "2"))
                {
                    if (avResponse.XAVResponse.Candidate[0].AddressKeyFormat != null)
                    {
                        dsBase.ShipToCity = GetValueOrCurrent(avResponse.XAVResponse.Candidate[0].AddressKeyFormat.PoliticalDivision2, dsBase.ShipToCity);
                        dsBase.ShipToState = GetValueOrCurrent(avResponse.XAVResponse.Candidate[0].AddressKeyFormat.PoliticalDivision1, dsBase.ShipToState);

                        if (avResponse.XAVResponse.Candidate[0].AddressKeyFormat.CountryCode == "US")
                        {
                            // Same ZIP rules as the host path: a joined US postcode that is not 5
                            // or 9 digits long clears ShipToZip.
                            dsBase.ShipToZip = new UsZipCodeHelper(avResponse.XAVResponse.Candidate[0].AddressKeyFormat.PostcodePrimaryLow +
                                avResponse.XAVResponse.Candidate[0].AddressKeyFormat.PostcodeExtendedLow).ToString();
                        }
                        else
                        {
                            dsBase.ShipToZip = GetValueOrCurrent(avResponse.XAVResponse.Candidate[0].AddressKeyFormat.PostcodePrimaryLow, dsBase.ShipToZip);
                        }
                    }
                }
            }

            dsBase.IsResidential = avResponse.XAVResponse.AddressClassification.Code == "2";
        }

        #endregion
        #region DoUspsAddressValidation

        /// <summary>
        /// Unlike the other entry points, the Environment check runs before Mode, so a missing
        /// environment adds an Error note even when validation is disabled. Routing then follows
        /// Mode. "1" validates host data for non-address-book shipments. "2" validates dsBase for
        /// address-book shipments. "3" and "4" choose by AddressBookShipment alone.
        /// </summary>
        public static void DoUspsAddressValidation(dsBaseClass.dsBaseClass dsBase, LookupDataIn dataIn)
        {
            if (dsBase == null)
                throw new ArgumentNullException(nameof(dsBase));

            if (dataIn == null)
                throw new ArgumentNullException(nameof(dataIn));

            var settings = USPSAvApiInfo.FromConnectionString();

            if (string.IsNullOrEmpty(settings.Environment))
            {
                SetAddressValidationNote(dsBase, "USPS Address validation configuration is missing.", ShippingNoteType.Error);
                return;
            }

            if (settings.Mode == "0")
                return;

            switch (settings.Mode)
            {
                case "0": // USPS Validation Disabled
                    return;

                case "1": // USPS Validation Enabled for manual orders only
                    if (!dsBase.AddressBookShipment)
                        DoUspsAddressValidationForHost(settings, dsBase, dataIn);
                    return;

                case "2": // USPS Validation Enabled for Address Books only
                    if (dsBase.AddressBookShipment)
                        DoUspsAddressValidationForAddressBook(settings, dsBase);

                    return;

                case "3":    // USPS Validation Enabled for manual orders and Address Books
                case "4":    // USPS Validation Enabled for manual orders and Address Books (Skip Addr books if DALSALOR/FedEx)

                    if (dsBase.AddressBookShipment)
                        DoUspsAddressValidationForAddressBook(settings, dsBase);
                    else
                        DoUspsAddressValidationForHost(settings, dsBase, dataIn);
                    break;
            }
        }
        #endregion

        #region DoUspsAddressValidationForHost 

        private static void DoUspsAddressValidationForHost(USPSAvApiInfo settings, dsBaseClass.dsBaseClass dsBase, LookupDataIn dataIn)
        {
            var request = new AddressInput
            {
                streetAddress = dataIn.ShipToAddress1,
                secondaryAddress = dataIn.ShipToAddress2,
                city = dataIn.ShipToCity,
                state = dataIn.ShipToState
            };

            UspsAddressValidation.AddressValidationResponse apiResponse = null;
            USPSAvClient client = new USPSAvClient(settings);

            apiResponse = client.ValidateSync(request);

            if (apiResponse != null && apiResponse.Success)
            {
                dataIn.IsResidential = (apiResponse.USPSResponseContent.additionalInfo.business != "Y");

                if (settings.Standardize == "1")
                {
                    dataIn.ShipToAddress1 = apiResponse.USPSResponseContent.address.streetAddress;
                    dataIn.ShipToAddress2 = apiResponse.USPSResponseContent.address.secondaryAddress;
                }

                if ((settings.Standardize == "1") || (settings.Standardize == "2"))
                {
                    dataIn.ShipToCity = apiResponse.USPSResponseContent.address.city;
                    dataIn.ShipToState = apiResponse.USPSResponseContent.address.state;
                    dataIn.ShipToZip = apiResponse.USPSResponseContent.address.ZIPCode;
                }
            }
            else if (apiResponse.Error != null && apiResponse.Error.error.code == "Configuration Error")
            {
                var tMessage = "USPS - " + apiResponse.Error.error.message;
                SetAddressValidationNote(dsBase, tMessage, ShippingNoteType.Error);
            }
        }

        #endregion

        #region DoUspsAddressValidationForAddressBook

        /// <summary>
        /// Same handling as the host method, but the request is read from dsBase and the results
        /// are written back to dsBase.
        /// </summary>
        private static void DoUspsAddressValidationForAddressBook(USPSAvApiInfo settings, dsBaseClass.dsBaseClass dsBase)
        {
            var request = new AddressInput
            {
                streetAddress = dsBase.ShipToAddress1,
                secondaryAddress = dsBase.ShipToAddress2,
                city = dsBase.ShipToCity,
                state = dsBase.ShipToState
            };

            UspsAddressValidation.AddressValidationResponse apiResponse = null;
            USPSAvClient client = new USPSAvClient(settings);

            apiResponse = client.ValidateSync(request);

            if (apiResponse != null && apiResponse.Success)
            {
                dsBase.IsResidential = (apiResponse.USPSResponseContent.additionalInfo.business != "Y");

                if (settings.Standardize == "1")
                {
                    dsBase.ShipToAddress1 = apiResponse.USPSResponseContent.address.streetAddress;
                    dsBase.ShipToAddress2 = apiResponse.USPSResponseContent.address.secondaryAddress;
                }

                if ((settings.Standardize == "1") || (settings.Standardize == "2"))
                {
                    dsBase.ShipToCity = apiResponse.USPSResponseContent.address.city;
                    dsBase.ShipToState = apiResponse.USPSResponseContent.address.state;
                    dsBase.ShipToZip = apiResponse.USPSResponseContent.address.ZIPCode;
                }
            }
            else if (apiResponse.Error != null && apiResponse.Error.error.code == "Configuration Error")
            {
                var tMessage = "USPS - " + apiResponse.Error.error.message;
                SetAddressValidationNote(dsBase, tMessage, ShippingNoteType.Error);
            }
        }
        #endregion

        /// <summary>
        /// Creates the notes list on first use and then appends. Each call adds one note titled
        /// Address Validation, with no check for duplicates.
        /// </summary>
        private static void SetAddressValidationNote(dsBaseClass.dsBaseClass dsBase, string message, ShippingNoteType shippingNoteType)
        {
            if (dsBase.ShippingNotes == null)
                dsBase.ShippingNotes = new List<ShippingNote>();

            dsBase.ShippingNotes.Add(new ShippingNote
            {
                Title = "Address Validation",
                Message = message,
                ShippingNoteType = shippingNoteType
            });
        }

        /// <summary>
        /// Collects the run of digits at the start of text and stops at the first non-digit. For
        /// example, "123B Main" gives "123" and "Main 5" gives "". Each digit is appended as the
        /// integer text[i] - '0', which for '0' to '9' writes the same character back.
        /// </summary>
        private static string BeginningDigits(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return string.Empty;

            var sb = new StringBuilder(text.Length);

            for (int i = 0; i < text.Length; i++)
            {
                if (!char.IsDigit(text[i]))
                    break;
                sb.Append(text[i] - '0');
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns a new list, so the merge can keep comparing against it while the separate
        /// updated list grows. A missing candidate, key format or line list gives an empty list,
        /// and then the merge keeps every non-blank current line.
        /// </summary>
        private static List<string> CopyOfResponseAddress(Candidate candiate)
        {
            if (candiate == null || candiate.AddressKeyFormat == null || candiate.AddressKeyFormat.AddressLine == null)
                return new List<string>();

            return candiate.AddressKeyFormat.AddressLine.ToList();
        }

        /// <summary>
        /// Takes a 1-based position: with two items, position 2 returns the second and position 3
        /// returns "". A null element is also returned as "".
        /// </summary>
        private static string GetLine(IEnumerable<string> items, int position)
        {
            if (items.Count() >= position)
            {
                var index = position - 1;

                return items.ElementAt(index) ?? string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the given 1-based line of the candidate's address. It returns currentValue
        /// instead when the candidate, its key format or its line list is missing, or when the list
        /// is too short. A blank line also falls back, but then a null currentValue comes back as
        /// "".
        /// </summary>
        private static string GetLineValueOrCurrent(Candidate candiate, int line, string currentValue)
        {
            if ((candiate == null) || (candiate.AddressKeyFormat == null) || (candiate.AddressKeyFormat.AddressLine == null) || (candiate.AddressKeyFormat.AddressLine.Count < line))
                return currentValue;

            var index = line - 1;

            return GetValueOrCurrent(candiate.AddressKeyFormat.AddressLine.ElementAt(index), currentValue);
        }

        /// <summary>
        /// Prefers value unless it is null, empty or whitespace. Otherwise it returns current,
        /// turning a null current into "".
        /// </summary>
        private static string GetValueOrCurrent(string value, string current)
        {
            if (!string.IsNullOrWhiteSpace(value))
                return value;

            return current ?? string.Empty;
        }

        /// <summary>
        /// All three address lines are sent as they are, nulls included. The consignee is the
        /// company, or the contact when the company is null or empty. An unknown country, where
        /// GetCountryInfo returns null, is sent as "US". For US and PR the ZIP is cut to its first
        /// five digits: "12345-6789" becomes "12345", while "1234" becomes "". PostcodeExtendedLow
        /// is always "", so a plus-four is never sent.
        /// </summary>
        private static XAVRequest MakeXavRequest(LookupDataIn dataIn)
        {
            var lines = new string[]
            {
                dataIn.ShipToAddress1,
                dataIn.ShipToAddress2,
                dataIn.ShipToAddress3
            };

            var consigneeName = string.IsNullOrEmpty(dataIn.ShipToCompany) ? dataIn.ShipToContact : dataIn.ShipToCompany;

            var countryInfo = WeltaZo.Plugins.Helpers.CountryHelper.GetCountryInfo(dataIn.ShipToCountry, false);

            var country = countryInfo == null ? "US" : countryInfo.IsoAlpha2;
            var zip = dataIn.ShipToZip;

            if ((country == "US") || (country == "PR"))
            {
                zip = new UsZipCodeHelper(zip).ZipCode ?? string.Empty;
            }

            var request = new XAVRequest
            {
                AddressKeyFormat = new AddressKeyFormat
                {
                    AddressLine = new List<string>(lines),
                    BuildingName = null,
                    ConsigneeName = consigneeName,
                    CountryCode = country,
                    PoliticalDivision1 = dataIn.ShipToState,
                    PoliticalDivision2 = dataIn.ShipToCity,
                    PostcodeExtendedLow = "",
                    PostcodePrimaryLow = zip,
                    Region = "",
                    Urbanization = ""
                }
            };

            return request;
        }

        /// <summary>
        /// Same construction as the dataIn overload, reading dsBase's ship-to fields.
        /// </summary>
        private static XAVRequest MakeXavRequest(dsBaseClass.dsBaseClass dsBase)
        {
            var lines = new string[]
            {
                dsBase.ShipToAddress1,
                dsBase.ShipToAddress2,
                dsBase.ShipToAddress3
            };

            var consigneeName = string.IsNullOrEmpty(dsBase.ShipToCompany) ? dsBase.ShipToContact : dsBase.ShipToCompany;

            var countryInfo = WeltaZo.Plugins.Helpers.CountryHelper.GetCountryInfo(dsBase.ShipToCountry, false);

            var country = countryInfo == null ? "US" : countryInfo.IsoAlpha2;
            var zip = dsBase.ShipToZip;

            if ((country == "US") || (country == "PR"))
            {
                zip = new UsZipCodeHelper(zip).ZipCode ?? string.Empty;
            }

            var request = new XAVRequest
            {
                AddressKeyFormat = new AddressKeyFormat
                {
                    AddressLine = new List<string>(lines),
                    BuildingName = null,
                    ConsigneeName = consigneeName,
                    CountryCode = country,
                    PoliticalDivision1 = dsBase.ShipToState,
                    PoliticalDivision2 = dsBase.ShipToCity,
                    PostcodeExtendedLow = "",
                    PostcodePrimaryLow = zip,
                    Region = "",
                    Urbanization = ""
                }
            };

            return request;
        }
    }
}
