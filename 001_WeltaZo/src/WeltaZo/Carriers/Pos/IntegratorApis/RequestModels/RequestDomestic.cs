/*
 * Defines the nested request body for a domestic label request as data-contract classes.
 * RootObject is the top-level body, and each of its optional sections (image settings, addresses,
 * package description, customs form) is its own nested class. Each property's DataMember attribute
 * gives the wire name the serializer writes it under. Members with EmitDefaultValue=false are
 * dropped when null, false or zero, while the rest are written even at their default, so that flag
 * decides whether an unset value reaches the output. Nothing here validates values; fields that
 * look required are only marked by trailing comments.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using WeltaZo.Carriers.Pos.Api.RequestModels;

namespace WeltaZo.Carriers.Pos.IntegratorApis.RequestModels
{
    /// <summary>
    /// RequestDomestic has no members of its own. It only scopes the nested contract types, which
    /// are referenced as RequestDomestic.RootObject, RequestDomestic.Address and so on, so the
    /// short names here refer to these nested classes.
    /// </summary>
    internal class RequestDomestic
    {

        /// <summary>
        /// Every member of RootObject sets EmitDefaultValue=false, so any section left null is left
        /// out of the output rather than sent as null. A RootObject with nothing assigned
        /// serializes to an empty object.
        /// </summary>
        [DataContract]
        internal class RootObject
        {
            private ImageInfo imageInfo;

            private Address toAddress;

            private Address fromAddress;

            /// <summary>
            /// Only the sender uses the SenderAddress subtype, which adds platformUserId; the to,
            /// from and return addresses use plain Address.
            /// </summary>
            private SenderAddress senderAddress;

            /// <summary>
            /// Explicitly null like the other reference fields' defaults; with
            /// EmitDefaultValue=false the returnAddress key appears only once a caller assigns an
            /// address.
            /// </summary>
            private Address returnAddress = null;

            private PackageDescription packageDescription;

            private CustomsFormDomestic customsForm;

            /// <summary>
            /// The private backing fields carry no DataMember, so only the internal properties are
            /// serialized. Data-contract serializers read non-public members marked DataMember,
            /// which is why internal visibility is enough here.
            /// </summary>
            [DataMember(Name = "imageInfo", EmitDefaultValue = false)]
            internal ImageInfo ImageInfo
            {
                get { return imageInfo; }
                set { imageInfo = value; }
            }

            [DataMember(Name = "toAddress", EmitDefaultValue = false)]
            internal Address ToAddress
            {
                get { return toAddress; }
                set { toAddress = value; }
            }

            [DataMember(Name = "fromAddress", EmitDefaultValue = false)]
            internal Address FromAddress
            {
                get { return fromAddress; }
                set { fromAddress = value; }
            }

            [DataMember(Name = "senderAddress", EmitDefaultValue = false)]
            internal SenderAddress SenderAddress
            {
                get { return senderAddress; }
                set { senderAddress = value; }
            }

            [DataMember(Name = "returnAddress", EmitDefaultValue = false)]
            internal Address ReturnAddress
            {
                get { return returnAddress; }
                set { returnAddress = value; }
            }

            [DataMember(Name = "packageDescription", EmitDefaultValue = false)]
            internal PackageDescription PackageDescription
            {
                get { return packageDescription; }
                set { packageDescription = value; }
            }

            [DataMember(Name = "customsForm", EmitDefaultValue = false)]
            internal CustomsFormDomestic CustomsForm
            {
                get { return customsForm; }
                set { customsForm = value; }
            }
        }

        /// <summary>
        /// No member of ImageInfo sets EmitDefaultValue, so every key is always written. For
        /// example, a fresh ImageInfo serializes imageType, labelType and receiptOption as null and
        /// shipInfo, suppressPostage, suppressMailDate and returnLabel as false, rather than
        /// omitting them.
        /// </summary>
        [DataContract]
        internal class ImageInfo
        {
            private string imageType;

            private string labelType;

            private bool shipInfo;

            private string receiptOption;

            private bool suppressPostage;

            private bool suppressMailDate;
            private bool returnLabel;

            [DataMember(Name = "imageType")]
            internal string ImageType
            {
                get { return imageType; }
                set { imageType = value; }
            }

            [DataMember(Name = "labelType")]
            internal string LabelType
            {
                get { return labelType; }
                set { labelType = value; }
            }

            [DataMember(Name = "shipInfo")]
            internal bool ShipInfo
            {
                get { return shipInfo; }
                set { shipInfo = value; }
            }

            [DataMember(Name = "receiptOption")]
            internal string ReceiptOption
            {
                get { return receiptOption; }
                set { receiptOption = value; }
            }

            [DataMember(Name = "suppressPostage")]
            internal bool SuppressPostage
            {
                get { return suppressPostage; }
                set { suppressPostage = value; }
            }

            [DataMember(Name = "suppressMailDate")]
            internal bool SuppressMailDate
            {
                get { return suppressMailDate; }
                set { suppressMailDate = value; }
            }

            [DataMember(Name = "returnLabel")]
            internal bool ReturnLabel
            {
                get { return returnLabel; }
                set { returnLabel = value; }
            }
        }

        /// <summary>
        /// Address splits into keys that are always written (streetAddress, city, state, ZIPCode,
        /// firstName, ignoreBadAddress) and optional ones that are dropped when null or false. Wire
        /// names come from the attributes, not the property names. ZIPCode and ZIPPlus4 keep their
        /// capitalized form on the wire, unlike the camel-case keys around them.
        /// </summary>
        [DataContract]
        internal class Address
        {
            private string streetAddress;

            private string secondaryAddress = null;

            private string city;

            private string state;

            private string zipCode;

            /// <summary>
            /// zipPlus4, urbanization, lastName, firm, phone and email start null and are omitted
            /// until set, so an address with only the always-written fields produces no empty keys
            /// for them.
            /// </summary>
            private string zipPlus4 = null;

            private string urbanization = null;

            private string firstName;

            private string lastName = null;

            private string firm = null;

            private string phone = null;

            private string email = null;

            /// <summary>
            /// ignoreBadAddress has no EmitDefaultValue, so false is sent explicitly.
            /// parcelLockerDelivery below is omitted when false, so only a true value ever appears
            /// in the output.
            /// </summary>
            private bool ignoreBadAddress;

            private bool parcelLockerDelivery = false;

            private string facilityId = null;

            [DataMember(Name = "streetAddress")]
            internal string StreetAddress
            {
                get { return streetAddress; }
                set { streetAddress = value; }
            }

            [DataMember(Name = "secondaryAddress", EmitDefaultValue = false)]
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

            [DataMember(Name = "state")]
            internal string State
            {
                get { return state; }
                set { state = value; }
            }

            [DataMember(Name = "ZIPCode")]
            internal string ZIPCode
            {
                get { return zipCode; }
                set { zipCode = value; }
            }

            [DataMember(Name = "ZIPPlus4", EmitDefaultValue = false)]
            internal string ZIPPlus4
            {
                get { return zipPlus4; }
                set { zipPlus4 = value; }
            }

            [DataMember(Name = "urbanization", EmitDefaultValue = false)]
            internal string Urbanization
            {
                get { return urbanization; }
                set { urbanization = value; }
            }

            [DataMember(Name = "firstName")]
            internal string FirstName
            {
                get { return firstName; }
                set { firstName = value; }
            }

            [DataMember(Name = "lastName", EmitDefaultValue = false)]
            internal string LastName
            {
                get { return lastName; }
                set { lastName = value; }
            }

            [DataMember(Name = "firm", EmitDefaultValue = false)]
            internal string Firm
            {
                get { return firm; }
                set { firm = value; }
            }

            [DataMember(Name = "phone", EmitDefaultValue = false)]
            internal string Phone
            {
                get { return phone; }
                set { phone = value; }
            }

            [DataMember(Name = "email", EmitDefaultValue = false)]
            internal string Email
            {
                get { return email; }
                set { email = value; }
            }

            [DataMember(Name = "ignoreBadAddress")]
            internal bool IgnoreBadAddress
            {
                get { return ignoreBadAddress; }
                set { ignoreBadAddress = value; }
            }

            [DataMember(Name = "parcelLockerDelivery", EmitDefaultValue = false)]
            internal bool ParcelLockerDelivery
            {
                get { return parcelLockerDelivery; }
                set { parcelLockerDelivery = value; }
            }

            [DataMember(Name = "facilityId", EmitDefaultValue = false)]
            internal string FacilityId
            {
                get { return facilityId; }
                set { facilityId = value; }
            }
        }

        /// <summary>
        /// SenderAddress derives from Address, so a data-contract serializer writes the inherited
        /// Address members before platformUserId. platformUserId is omitted when null, which makes
        /// a SenderAddress without it serialize exactly like a plain Address.
        /// </summary>
        [DataContract]
        internal class SenderAddress : Address
        {
            private string platformUserId;

            [DataMember(Name = "platformUserId", EmitDefaultValue = false)]
            internal string PlatformUserId
            {
                get { return platformUserId; }
                set { platformUserId = value; }
            }
        }

        /// <summary>
        /// In PackageDescription, length, height and width are always written, as 0 when unset.
        /// girth is omitted at 0: girth 0 produces no key, while girth 60 is written as 60. The
        /// string fields here have no EmitDefaultValue, so unset ones go out as null.
        /// </summary>
        [DataContract]
        internal class PackageDescription
        {
            private string weightUOM;

            /// <summary>
            /// weight is a decimal and is always written, as 0 when never set. A value such as 2.5
            /// is carried exactly, with no binary floating-point rounding.
            /// </summary>
            private decimal weight;

            private string dimensionsUOM;

            private int length;

            private int height;

            private int width;

            private int girth = 0; //optional

            /// <summary>
            /// destinationEntryFacilityAddress reuses Address, so the same required-versus-optional
            /// key rules apply inside it when it is set.
            /// </summary>
            private Address destinationEntryFacilityAddress = null; //optional

            private string mailClass;

            private string rateIndicator;

            private string processingCategory;

            private string destinationEntryFacilityType;

            private PackageOptions packageOptions;

            /// <summary>
            /// A null customerReference is omitted, but an empty list is not a default value, so it
            /// is written as an empty collection.
            /// </summary>
            private List<CustomerReference> customerReference = null; //optional

            /// <summary>
            /// extraServices has no EmitDefaultValue, so an unassigned array is written as null
            /// rather than dropped, and an empty array is written as an empty collection.
            /// </summary>
            private int[] extraServices;

            /// <summary>
            /// mailingDate is a plain string, so no date formatting happens here; whatever text the
            /// caller sets is sent unchanged.
            /// </summary>
            private string mailingDate;

            /// <summary>
            /// carrierRelease is omitted when false, so it appears in the output only when set to
            /// true.
            /// </summary>
            private bool carrierRelease = false; //optional

            [DataMember(Name = "weightUOM")]
            internal string WeightUOM
            {
                get { return weightUOM; }
                set { weightUOM = value; }
            }

            [DataMember(Name = "weight")]
            internal decimal Weight
            {
                get { return weight; }
                set { weight = value; }
            }

            [DataMember(Name = "dimensionsUOM")]
            internal string DimensionsUOM
            {
                get { return dimensionsUOM; }
                set { dimensionsUOM = value; }
            }

            [DataMember(Name = "length")]
            internal int Length
            {
                get { return length; }
                set { length = value; }
            }

            [DataMember(Name = "height")]
            internal int Height
            {
                get { return height; }
                set { height = value; }
            }

            [DataMember(Name = "width")]
            internal int Width
            {
                get { return width; }
                set { width = value; }
            }

            [DataMember(Name = "girth", EmitDefaultValue = false)]
            internal int Girth
            {
                get { return girth; }
                set { girth = value; }
            }

            [DataMember(Name = "destinationEntryFacilityAddress", EmitDefaultValue = false)]
            internal Address DestinationEntryFacilityAddress
            {
                get { return destinationEntryFacilityAddress; }
                set { destinationEntryFacilityAddress = value; }
            }

            [DataMember(Name = "mailClass")]
            internal string MailClass
            {
                get { return mailClass; }
                set { mailClass = value; }
            }

            [DataMember(Name = "rateIndicator")]
            internal string RateIndicator
            {
                get { return rateIndicator; }
                set { rateIndicator = value; }
            }

            [DataMember(Name = "processingCategory")]
            internal string ProcessingCategory
            {
                get { return processingCategory; }
                set { processingCategory = value; }
            }

            [DataMember(Name = "destinationEntryFacilityType")]
            internal string DestinationEntryFacilityType
            {
                get { return destinationEntryFacilityType; }
                set { destinationEntryFacilityType = value; }
            }

            [DataMember(Name = "packageOptions", EmitDefaultValue = false)]
            internal PackageOptions PackageOptions
            {
                get { return packageOptions; }
                set { packageOptions = value; }
            }

            [DataMember(Name = "customerReference", EmitDefaultValue = false)]
            internal List<CustomerReference> CustomerReference
            {
                get { return customerReference; }
                set { customerReference = value; }
            }

            [DataMember(Name = "extraServices")]
            internal int[] ExtraServices
            {
                get { return extraServices; }
                set { extraServices = value; }
            }

            [DataMember(Name = "mailingDate")]
            internal string MailingDate
            {
                get { return mailingDate; }
                set { mailingDate = value; }
            }

            [DataMember(Name = "carrierRelease", EmitDefaultValue = false)]
            internal bool CarrierRelease
            {
                get { return carrierRelease; }
                set { carrierRelease = value; }
            }
        }

        /// <summary>
        /// Every member of PackageOptions is omitted at its default. An instance with nothing set
        /// serializes to an empty object, but the packageOptions key itself still appears in
        /// PackageDescription whenever the instance is non-null.
        /// </summary>
        [DataContract]
        internal class PackageOptions
        {
            /// <summary>
            /// packageValue is an int omitted at 0, so a value of 0 produces the same output as
            /// leaving it unset.
            /// </summary>
            private int packageValue = 0; //optional

            private string nonDeliveryOption = null; //optional

            private Address redirectAddress = null; //optional

            private string contentType;

            /// <summary>
            /// A null containers list is omitted, while an empty list is written as an empty
            /// collection. contentType above is also dropped when null, even though its field has
            /// no optional marker.
            /// </summary>
            private List<Container> containers;

            private string ancillaryServiceEndorsements = null;

            [DataMember(Name = "packageValue", EmitDefaultValue = false)]
            internal int PackageValue
            {
                get { return packageValue; }
                set { packageValue = value; }
            }

            [DataMember(Name = "nonDeliveryOption", EmitDefaultValue = false)]
            internal string NonDeliveryOption
            {
                get { return nonDeliveryOption; }
                set { nonDeliveryOption = value; }
            }

            [DataMember(Name = "redirectAddress", EmitDefaultValue = false)]
            internal Address RedirectAddress
            {
                get { return redirectAddress; }
                set { redirectAddress = value; }
            }

            [DataMember(Name = "contentType", EmitDefaultValue = false)]
            internal string ContentType
            {
                get { return contentType; }
                set { contentType = value; }
            }
            [DataMember(Name = "containers", EmitDefaultValue = false)]
            internal List<Container> Containers
            {
                get { return containers; }
                set { containers = value; }
            }

            [DataMember(Name = "ancillaryServiceEndorsements", EmitDefaultValue = false)]
            internal string AncillaryServiceEndorsements
            {
                get { return ancillaryServiceEndorsements; }
                set { ancillaryServiceEndorsements = value; }
            }
        }
        /// <summary>
        /// This CustomerReference extends the customer-reference type nested in
        /// LabelRequests.InternationalLabelRequest and keeps all of that type's members, which a
        /// data-contract serializer writes before printReferenceNumber. printReferenceNumber is
        /// emitted only when true.
        /// </summary>
        [DataContract]
        internal class CustomerReference : LabelRequests.InternationalLabelRequest.CustomerReference
        {
            private bool printReferenceNumber = false; //optional

            [DataMember(Name = "printReferenceNumber", EmitDefaultValue = false)]
            internal bool PrintReferenceNumber
            {
                get { return printReferenceNumber; }
                set { printReferenceNumber = value; }
            }
        }

        /// <summary>
        /// Both Container fields are optional. A Container with neither set still occupies a slot
        /// in the containers list and serializes as an empty object.
        /// </summary>
        [DataContract]
        internal class Container
        {
            private string containerID = null; //optional

            private string sortType = null; //optional

            [DataMember(Name = "containerID", EmitDefaultValue = false)]
            internal string ContainerID
            {
                get { return containerID; }
                set { containerID = value; }
            }

            [DataMember(Name = "sortType", EmitDefaultValue = false)]
            internal string SortType
            {
                get { return sortType; }
                set { sortType = value; }
            }
        }

        /// <summary>
        /// CustomsFormDomestic mixes emission rules. Only contentComments and restrictionComments
        /// are dropped when null; every other member is written even when unset.
        /// </summary>
        [DataContract]
        internal class CustomsFormDomestic
        {
            private string contentComments = null; //optional

            /// <summary>
            /// restrictionType has no EmitDefaultValue, so if it is never assigned it is written as
            /// null rather than left out.
            /// </summary>
            private string restrictionType; // Required

            private string restrictionComments = null; //optional

            /// <summary>
            /// aesitn, invoiceNumber, licenseNumber, certificateNumber and customsContentType start
            /// null, but their DataMembers keep the default EmitDefaultValue. Unset ones are
            /// therefore written as explicit nulls instead of being omitted.
            /// </summary>
            private string aesitn = null;

            private string invoiceNumber = null;

            private string licenseNumber = null;

            private string certificateNumber = null;

            private string customsContentType = null;

            /// <summary>
            /// importersReference and exportersReference start as empty strings rather than null
            /// and are always written. If a caller never sets them, they go out as "".
            /// </summary>
            private string importersReference = "";

            private string exportersReference = "";

            /// <summary>
            /// contents is written even when null. Assigning an empty list instead sends an empty
            /// collection, so null and empty produce different output.
            /// </summary>
            private List<CustomsFormContent> contents; // Required

            [DataMember(Name = "contentComments", EmitDefaultValue = false)]
            internal string ContentComments
            {
                get { return contentComments; }
                set { contentComments = value; }
            }

            [DataMember(Name = "restrictionType")]
            internal string RestrictionType
            {
                get { return restrictionType; }
                set { restrictionType = value; }
            }

            [DataMember(Name = "restrictionComments", EmitDefaultValue = false)]
            internal string RestrictionComments
            {
                get { return restrictionComments; }
                set { restrictionComments = value; }
            }

            [DataMember(Name = "AESITN")]
            internal string AESITN
            {
                get { return aesitn; }
                set { aesitn = value; }
            }

            [DataMember(Name = "invoiceNumber")]
            internal string InvoiceNumber
            {
                get { return invoiceNumber; }
                set { invoiceNumber = value; }
            }

            [DataMember(Name = "licenseNumber")]
            internal string LicenseNumber
            {
                get { return licenseNumber; }
                set { licenseNumber = value; }
            }

            [DataMember(Name = "certificateNumber")]
            internal string CertificateNumber
            {
                get { return certificateNumber; }
                set { certificateNumber = value; }
            }

            [DataMember(Name = "customsContentType")]
            internal string CustomsContentType
            {
                get { return customsContentType; }
                set { customsContentType = value; }
            }

            [DataMember(Name = "importersReference")]
            internal string ImportersReference
            {
                get { return importersReference; }
                set { importersReference = value; }
            }

            [DataMember(Name = "exportersReference")]
            internal string ExportersReference
            {
                get { return exportersReference; }
                set { exportersReference = value; }
            }

            [DataMember(Name = "contents")]
            internal List<CustomsFormContent> Contents
            {
                get { return contents; }
                set { contents = value; }
            }
        }
    }
}
