using System.Collections.Generic;
using System.Runtime.Serialization;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using bMb.bMl;
#endif

namespace WeltaZo.Carriers.Pos.Api.RequestModels
{
    /// <summary>
    /// Request body for an international customs form, written through DataContractSerializer or
    /// DataContractJsonSerializer. The wire names come from each DataMember Name, so renaming a
    /// property does not change the payload, but changing a Name does.
    /// </summary>
    [DataContract]
    internal class CustomsFormInternational
    {
        private string contentComments;
        private string restrictionType;
        private string restrictionComments;
        private string aesItn;
        private string invoiceNumber;
        private string licenseNumber;
        private string certificateNumber;
        private string customsContentType;
        private LabelRequests.InternationalLabelRequest.ImporterExporterReference importersReference;
        private LabelRequests.InternationalLabelRequest.ImporterExporterReference exportersReference;
        private List<CustomsFormContent> contents;
        /// <summary>
        /// EmitDefaultValue = false leaves this key out entirely while the value is null. Members
        /// without that flag are always written, and are sent as null when unset.
        /// </summary>
        [DataMember(Name = "contentComments", EmitDefaultValue = false)]
        internal string ContentComments
        {
            get => contentComments;
            set => contentComments = value;
        }

        [DataMember(Name = "restrictionType")]
        internal string RestrictionType
        {
            get => restrictionType;
            set => restrictionType = value;
        }

        [DataMember(Name = "restrictionComments", EmitDefaultValue = false)]
        internal string RestrictionComments
        {
            get => restrictionComments;
            set => restrictionComments = value;
        }

        /// <summary>
        /// The wire name is upper case, unlike the camel-case keys around it. Keep it exactly as
        /// written, because member names are matched case-sensitively.
        /// </summary>
        [DataMember(Name = "AESITN")]
        internal string AESITN
        {
            get => aesItn;
            set => aesItn = value;
        }

        [DataMember(Name = "invoiceNumber")]
        internal string InvoiceNumber
        {
            get => invoiceNumber;
            set => invoiceNumber = value;
        }

        [DataMember(Name = "licenseNumber")]
        internal string LicenseNumber
        {
            get => licenseNumber;
            set => licenseNumber = value;
        }

        [DataMember(Name = "certificateNumber")]
        internal string CertificateNumber
        {
            get => certificateNumber;
            set => certificateNumber = value;
        }

        [DataMember(Name = "customsContentType")]
        internal string CustomsContentType
        {
            get => customsContentType;
            set => customsContentType = value;
        }

        /// <summary>
        /// Both references are left out of the payload while null, so either one may be omitted.
        /// </summary>
        [DataMember(Name = "importersReference", EmitDefaultValue = false)]
        internal LabelRequests.InternationalLabelRequest.ImporterExporterReference ImportersReference
        {
            get => importersReference;
            set => importersReference = value;
        }

        [DataMember(Name = "exportersReference", EmitDefaultValue = false)]
        internal LabelRequests.InternationalLabelRequest.ImporterExporterReference ExportersReference
        {
            get => exportersReference;
            set => exportersReference = value;
        }

        /// <summary>
        /// A null list is still written as a null "contents" value, because this member has no
        /// EmitDefaultValue flag.
        /// </summary>
        [DataMember(Name = "contents")]
        internal List<CustomsFormContent> Contents
        {
            get => contents;
            set => contents = value;
        }
    }
}
