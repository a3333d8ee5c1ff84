/*
 * Describes the data-contract shape of an international label request, for serialization with a
 * .NET data-contract serializer that uses each DataMember Name as the wire key. RootObject is the
 * top of the graph: it holds image settings, a recipient abroad (IntToAddress), a from address, an
 * optional sender address, a package description and a customs form whose type is declared in
 * another namespace. PackageDescription nests PackageOptions, which carries a RedirectAddress,
 * plus lists of customer references and extra-service codes. The types hold no logic; every value
 * is an internal property over a private field, so callers fill the graph before it is serialized.
 * Members marked EmitDefaultValue = false are left out of the output when they hold null or zero,
 * while all other members are always written.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LabelRequests
{
    /// <summary>
    /// Acts only as a container that scopes the nested contract types; it has no DataContract
    /// attribute, so only the nested classes take part in serialization.
    /// </summary>
    class InternationalLabelRequest
    {
        #region Metadata
        /// <summary>
        /// Serves as the request body; all members except SenderAddress are written even when null,
        /// so an unset ImageInfo or CustomsForm still appears on the wire as an empty value.
        /// </summary>
        [DataContract()]
        internal class RootObject
        {
            ImageInfo imageInfo;
            IntToAddress toAddress;
            Address fromAddress;
            SenderAddress senderAddress;
            PackageDescription packageDescription;
            /// <summary>
            /// Is named by its full namespace because the customs form model is defined outside
            /// this class; its own contract decides how it serializes.
            /// </summary>
            WeltaZo.Carriers.Pos.Api.RequestModels.CustomsFormInternational customsForm;
            [DataMember(Name = "imageInfo")]
            internal ImageInfo ImageInfo
            {
                get => imageInfo;
                set => imageInfo = value;
            }
            [DataMember(Name = "toAddress")]
            internal IntToAddress ToAddress
            {
                get => toAddress;
                set => toAddress = value;
            }
            [DataMember(Name = "fromAddress")]
            internal Address FromAddress
            {
                get => fromAddress;
                set => fromAddress = value;
            }
            /// <summary>
            /// Is omitted entirely when null, so a request without a separate sender carries only
            /// fromAddress.
            /// </summary>
            [DataMember(Name = "senderAddress", EmitDefaultValue = false)]
            internal SenderAddress SenderAddress
            {
                get => senderAddress;
                set => senderAddress = value;
            }
            [DataMember(Name = "packageDescription")]
            internal PackageDescription PackageDescription
            {
                get => packageDescription;
                set => packageDescription = value;
            }
            [DataMember(Name = "customsForm")]
            internal WeltaZo.Carriers.Pos.Api.RequestModels.CustomsFormInternational CustomsForm
            {
                get => customsForm;
                set => customsForm = value;
            }
        }
        /// <summary>
        /// Models a domestic-style address with a state and ZIP fields. Its required keys (street,
        /// city, state, ZIPCode, firstName, ignoreBadAddress) are always written, while the
        /// optional ones vanish when null.
        /// </summary>
        [DataContract()]
        internal class Address
        {
            string streetAddress;
            string secondaryAddress;
            string city;
            string state;
            string zipCode;
            string zipPlus4;
            string urbanization;
            string firstName;
            string lastName;
            string firm;
            string phone;
            bool ignoreBadAddress;
            [DataMember(Name = "streetAddress")]
            internal string StreetAddress
            {
                get => streetAddress;
                set => streetAddress = value;
            }
            [DataMember(Name = "secondaryAddress", EmitDefaultValue = false)]
            internal string SecondaryAddress
            {
                get => secondaryAddress;
                set => secondaryAddress = value;
            }
            [DataMember(Name = "city")]
            internal string City
            {
                get => city;
                set => city = value;
            }
            [DataMember(Name = "state")]
            internal string State
            {
                get => state;
                set => state = value;
            }
            /// <summary>
            /// Uses the wire key "ZIPCode" and "ZIPPlus4" below in this exact casing, unlike the
            /// camelCase of the other keys; renaming the property does not change the key, but
            /// changing Name does.
            /// </summary>
            [DataMember(Name = "ZIPCode")]
            internal string ZIPCode
            {
                get => zipCode;
                set => zipCode = value;
            }
            [DataMember(Name = "ZIPPlus4", EmitDefaultValue = false)]
            internal string ZIPPlus4
            {
                get => zipPlus4;
                set => zipPlus4 = value;
            }
            [DataMember(Name = "urbanization", EmitDefaultValue = false)]
            internal string Urbanization
            {
                get => urbanization;
                set => urbanization = value;
            }
            [DataMember(Name = "firstName")]
            internal string FirstName
            {
                get => firstName;
                set => firstName = value;
            }
            [DataMember(Name = "lastName", EmitDefaultValue = false)]
            internal string LastName
            {
                get => lastName;
                set => lastName = value;
            }
            [DataMember(Name = "firm", EmitDefaultValue = false)]
            internal string Firm
            {
                get => firm;
                set => firm = value;
            }
            [DataMember(Name = "phone", EmitDefaultValue = false)]
            internal string Phone
            {
                get => phone;
                set => phone = value;
            }
            /// <summary>
            /// Is always written because it lacks EmitDefaultValue = false, so an unset bool goes
            /// out as false rather than being dropped.
            /// </summary>
            [DataMember(Name = "ignoreBadAddress")]
            internal bool IgnoreBadAddress
            {
                get => ignoreBadAddress;
                set => ignoreBadAddress = value;
            }
        }
        /// <summary>
        /// Adds one optional member to Address; the serializer writes inherited Address members
        /// first, then PlatformUserId, and drops PlatformUserId when null.
        /// </summary>
        [DataContract]
        internal class SenderAddress : Address
        {
            string platformUserId;
            [DataMember(Name = "platformUserId", EmitDefaultValue = false)]
            internal string PlatformUserId
            {
                get => platformUserId;
                set => platformUserId = value;
            }
        }
        /// <summary>
        /// Describes the foreign recipient with postalCode, province and country fields in place of
        /// state and ZIP. Unlike Address, secondaryAddress, firm and phone are always written here,
        /// so a null value is sent as an explicit null instead of being omitted; only province and
        /// lastName can disappear.
        /// </summary>
        [DataContract()]
        internal class IntToAddress
        {
            private string streetAddress;
            private string secondaryAddress;
            private string city;
            private string postalCode;
            private string province;
            private string country;
            private string countryISOAlpha2Code;
            private string firstName;
            private string lastName;
            private string firm;
            string phone;
            [DataMember(Name = "streetAddress")]
            internal string StreetAddress
            {
                get { return streetAddress; }
                set { streetAddress = value; }
            }
            /// <summary>
            /// Has no EmitDefaultValue setting, so a missing second address line is emitted as
            /// null, not left out as in Address.SecondaryAddress.
            /// </summary>
            [DataMember(Name = "secondaryAddress")]
            internal string SecondaryAddress
            {
                get { return secondaryAddress; }
                set { secondaryAddress = value; }
            }
            [DataMember(Name = "city")]
            internal string City
            {
                get { return city; }
                set { city = value; }
            }
            [DataMember(Name = "postalCode")]
            internal string PostalCode
            {
                get { return postalCode; }
                set { postalCode = value; }
            }
            [DataMember(Name = "province", EmitDefaultValue = false)]
            internal string Province
            {
                get { return province; }
                set { province = value; }
            }
            [DataMember(Name = "country")]
            internal string Country
            {
                get { return country; }
                set { country = value; }
            }
            /// <summary>
            /// Holds the two-letter country code beside the free-text country name; both are always
            /// written, and nothing here checks that they agree.
            /// </summary>
            [DataMember(Name = "countryISOAlpha2Code")]
            internal string CountryISOAlpha2Code
            {
                get { return countryISOAlpha2Code; }
                set { countryISOAlpha2Code = value; }
            }
            [DataMember(Name = "firstName")]
            internal string FirstName { get => firstName; set => firstName = value; }
            [DataMember(Name = "lastName", EmitDefaultValue = false)]
            internal string LastName { get => lastName; set => lastName = value; }
            [DataMember(Name = "firm")]
            internal string Firm { get => firm; set => firm = value; }
            [DataMember(Name = "phone")]
            internal string Phone { get => phone; set => phone = value; }
        }
        /// <summary>
        /// Groups phone, fax and email for a reference contact; all three keys are written even
        /// when null.
        /// </summary>
        [DataContract]
        internal class Contact
        {
            string phone;
            string fax;
            string email;
            [DataMember(Name = "phone")]
            internal string Phone { get => phone; set => phone = value; }
            [DataMember(Name = "fax")]
            internal string Fax { get => fax; set => fax = value; }
            [DataMember(Name = "email")]
            internal string Email { get => email; set => email = value; }
        }
        /// <summary>
        /// Pairs a reference type and value with an optional Contact, which is left out of the
        /// output when null.
        /// </summary>
        [DataContract()]
        internal class ImporterExporterReference
        {
            string referenceType;
            string reference;
            Contact contact;
            [DataMember(Name = "referenceType")]
            internal string ReferenceType
            {
                get { return referenceType; }
                set { referenceType = value; }
            }
            [DataMember(Name = "reference")]
            internal string Reference
            {
                get { return reference; }
                set { reference = value; }
            }
            [DataMember(Name = "contact", EmitDefaultValue = false)]
            internal Contact Contact
            {
                get { return contact; }
                set { contact = value; }
            }
        }
        /// <summary>
        /// Extends Address with an email that is always written; inherited Address members keep
        /// their own optional rules.
        /// </summary>
        [DataContract()]
        internal class RedirectAddress : Address
        {
            string email;
            [DataMember(Name = "email")]
            internal string Email
            {
                get => email;
                set => email = value;
            }
        }
        /// <summary>
        /// Sets options applied to the package, read through PackageDescription.PackageOptions.
        /// </summary>
        [DataContract()]
        internal class PackageOptions
        {
            /// <summary>
            /// Is an int, so a zero value is still written as 0 because this member has no
            /// EmitDefaultValue = false; fractional values cannot be expressed.
            /// </summary>
            int packageValue;
            string nonDeliveryOption;
            RedirectAddress redirectAddress;
            [DataMember(Name = "packageValue")]
            internal int PackageValue
            {
                get => packageValue;
                set => packageValue = value;
            }

            [DataMember(Name = "nonDeliveryOption")]
            internal string NonDeliveryOption
            {
                get => nonDeliveryOption;
                set => nonDeliveryOption = value;
            }

            /// <summary>
            /// Is written even when null, so a request that sets PackageOptions without a redirect
            /// carries an explicit null redirectAddress.
            /// </summary>
            [DataMember(Name = "redirectAddress")]
            internal RedirectAddress RedirectAddress
            {
                get => redirectAddress;
                set => redirectAddress = value;
            }
        }
        [DataContract()]
        internal class CustomerReference
        {
            string referenceNumber;
            [DataMember(Name = "referenceNumber")]
            internal string ReferenceNumber
            {
                get => referenceNumber;
                set => referenceNumber = value;
            }
        }
        /// <summary>
        /// Carries the physical and service details of the parcel. Size values are ints and weight
        /// is a decimal; the unit strings beside them only label the numbers and are not used in
        /// any conversion here.
        /// </summary>
        [DataContract()]
        internal class PackageDescription
        {
            string weightUOM;
            /// <summary>
            /// Uses decimal so a weight such as 2.75 keeps its exact digits on the wire; it is
            /// always written, so an unset weight goes out as 0.
            /// </summary>
            decimal weight;
            string dimensionsUOM;
            /// <summary>
            /// Holds whole numbers only; a 10.5 measurement must be rounded by the caller before
            /// assignment. Length, height and width are always written, so unset ones appear as 0.
            /// </summary>
            int length;
            int height;
            int width;
            int girth;
            Address destinationEntryFacilityAddress;
            string mailClass;
            string rateIndicator;
            int diameter;
            string shape;
            string processingCategory;
            string destinationEntryFacilityType;
            string mailingDate;
            PackageOptions packageOptions;
            List<CustomerReference> customerReference;
            List<int> extraServices;
            [DataMember(Name = "weightUOM")]
            internal string WeightUOM
            {
                get => weightUOM;
                set => weightUOM = value;
            }
            [DataMember(Name = "weight")]
            internal decimal Weight
            {
                get => weight;
                set => weight = value;
            }
            [DataMember(Name = "dimensionsUOM")]
            internal string DimensionsUOM
            {
                get => dimensionsUOM;
                set => dimensionsUOM = value;
            }
            [DataMember(Name = "length")]
            internal int Length
            {
                get => length;
                set => length = value;
            }
            [DataMember(Name = "height")]
            internal int Height
            {
                get => height;
                set => height = value;
            }
            [DataMember(Name = "width")]
            internal int Width
            {
                get => width;
                set => width = value;
            }
            /// <summary>
            /// Is dropped when 0, so leaving girth unset removes the key, while any nonzero value
            /// such as 40 is written as-is.
            /// </summary>
            [DataMember(Name = "girth", EmitDefaultValue = false)]
            internal int Girth
            {
                get => girth;
                set => girth = value;
            }
            /// <summary>
            /// Is omitted when null; it reuses the domestic Address type, so its own optional
            /// members follow Address rules.
            /// </summary>
            [DataMember(Name = "destinationEntryFacilityAddress", EmitDefaultValue = false)]
            internal Address DestinationEntryFacilityAddress
            {
                get => destinationEntryFacilityAddress;
                set => destinationEntryFacilityAddress = value;
            }
            [DataMember(Name = "mailClass")]
            internal string MailClass
            {
                get => mailClass;
                set => mailClass = value;
            }
            [DataMember(Name = "rateIndicator")]
            internal string RateIndicator
            {
                get => rateIndicator;
                set => rateIndicator = value;
            }
            /// <summary>
            /// Like girth, disappears at 0, so a default int means "not sent" rather than a zero
            /// diameter.
            /// </summary>
            [DataMember(Name = "diameter", EmitDefaultValue = false)]
            internal int Diameter
            {
                get => diameter;
                set => diameter = value;
            }
            [DataMember(Name = "shape", EmitDefaultValue = false)]
            internal string Shape
            {
                get => shape;
                set => shape = value;
            }
            [DataMember(Name = "processingCategory")]
            internal string ProcessingCategory
            {
                get => processingCategory;
                set => processingCategory = value;
            }
            [DataMember(Name = "destinationEntryFacilityType")]
            internal string DestinationEntryFacilityType
            {
                get => destinationEntryFacilityType;
                set => destinationEntryFacilityType = value;
            }
            /// <summary>
            /// Is a plain string, so the serializer sends whatever text the caller assigns without
            /// checking or reformatting it as a date.
            /// </summary>
            [DataMember(Name = "mailingDate")]
            internal string MailingDate
            {
                get => mailingDate;
                set => mailingDate = value;
            }
            [DataMember(Name = "packageOptions", EmitDefaultValue = false)]
            internal PackageOptions PackageOptions
            {
                get => packageOptions;
                set => packageOptions = value;
            }
            /// <summary>
            /// Is omitted only when the list is null; an empty list is not null and is still
            /// written as an empty collection.
            /// </summary>
            [DataMember(Name = "customerReference", EmitDefaultValue = false)]
            internal List<CustomerReference> CustomerReference
            {
                get => customerReference;
                set => customerReference = value;
            }
            /// <summary>
            /// Holds extra-service codes as ints with the same null-versus-empty rule as
            /// customerReference: null drops the key, an empty list sends an empty array.
            /// </summary>
            [DataMember(Name = "extraServices", EmitDefaultValue = false)]
            internal List<int> ExtraServices
            {
                get => extraServices;
                set => extraServices = value;
            }
        }
        /// <summary>
        /// Selects how the label image is produced; all three members are always written.
        /// </summary>
        [DataContract()]
        internal class ImageInfo
        {
            string imageType;
            string labelType;
            bool holdForManifest;
            [DataMember(Name = "imageType")]
            internal string ImageType
            {
                get => imageType;
                set => imageType = value;
            }
            [DataMember(Name = "labelType")]
            internal string LabelType
            {
                get => labelType;
                set => labelType = value;
            }
            /// <summary>
            /// Is written as false when never set, since it lacks EmitDefaultValue = false.
            /// </summary>
            [DataMember(Name = "holdForManifest")]
            internal bool HoldForManifest
            {
                get => holdForManifest;
                set => holdForManifest = value;
            }
        }
        #endregion
    }
}
