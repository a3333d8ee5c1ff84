#region Usings
using System.Collections.Generic;
using System.Runtime.Serialization;
#endregion

namespace WeltaZo.Carriers.Pos.Api.ResponseModels
{
    /// <summary>
    /// Represents the entire response from USPS when printing a SCAN Form.
    /// Example:
    ///   {
    ///     "SCANFormImage": "JVBERi0xLjUNCiW1tbW1DQoxIDAgb2JqDQo8PC9UeXBlL0NhdGFsb2cvUGFnZXMgMiAwIFIvTGFuZyhlbi1VUy...",
    ///     "form": "5630-FormData-2017-07-31-03:12:39.pdf",
    ///     "imageType": "PDF",
    ///     "labelType": "5630PRINTER",
    ///     "mailingDate": "2017-07-31",
    ///     "overwriteMailingDate": false,
    ///     "entryFacilityZIPCode": "55110",
    ///     "destinationEntryFacilityType": "NONE",
    ///     "shipment": [],
    ///     "manifestNumber": "...",
    ///     "trackingNumbers": [
    ///       "..."
    ///     ],
    ///     "fromAddress": {
    ///       "streetAddress": "...",
    ///       "streetAddressAbbreviation": "...",
    ///       "secondaryAddress": "",
    ///       "cityAbbreviation": "...",
    ///       "city": "...",
    ///       "state": "...",
    ///       "ZIPCode": "...",
    ///       "ZIPPlus4": "...",
    ///       "urbanization": "",
    ///       "firstName": "...",
    ///       "lastName": "...",
    ///       "firm": ""
    ///     },
    ///     "destinationEntryFacilityName": "UAS SERVICE DELIVERY A",
    ///     "destinationEntryFacilityAddress": {
    ///       "streetAddress": "2980 SCOTT STREET",
    ///       "secondaryAddress": "",
    ///       "city": "FELTON",
    ///       "state": "CA",
    ///       "ZIPCode": "95018",
    ///       "ZIPPlus4": "0953",
    ///       "urbanization": "",
    ///       "firstName": "",
    ///       "lastName": "",
    ///       "firm": ""
    ///     },
    ///     "mailOwnerMIDToGLN": {
    ///       "mailOwnerMID": "",
    ///       "GLNNumber": ""
    ///     },
    ///     "SHServiceProviderMIDToGLN": {
    ///       "SHServiceProviderMID": "",
    ///       "GLNNumber": ""
    ///     }
    ///   }
    /// </summary>
    [DataContract]

    class SCANFormResponse
    {
        #region Constructors
        public SCANFormResponse() { }
        #endregion

        #region Properties
        /// <summary>
        /// Holds the form image as a string; the example shows base64 text, which must be decoded
        /// before use.
        /// </summary>
        [DataMember(Name = "SCANFormImage")]

        public string SCANFormImage { get; set; }
        /// <summary>
        /// DataMember names are matched exactly, case included, so each Name must keep the
        /// carrier's spelling, such as "SCANFormImage" and "ZIPCode".
        /// </summary>
        [DataMember(Name = "form")]

        public string Form { get; set; }
        [DataMember(Name = "imageType")]

        public string ImageType { get; set; }
        [DataMember(Name = "labelType")]

        public string LabelType { get; set; }
        /// <summary>
        /// Kept as text, so a value such as "2017-07-31" is never parsed here and a bad date cannot
        /// fail deserialization.
        /// </summary>
        [DataMember(Name = "mailingDate")]

        public string MailingDate { get; set; }
        /// <summary>
        /// A bool member gets false when the reply leaves the key out, so a missing key looks the
        /// same as false.
        /// </summary>
        [DataMember(Name = "overwriteMailingDate")]

        public bool OverwriteMailingDate { get; set; }
        [DataMember(Name = "entryFacilityZIPCode")]

        public string EntryFacilityZIPCode { get; set; }
        [DataMember(Name = "destinationEntryFacilityType")]

        public string DestinationEntryFacilityType { get; set; }
        /// <summary>
        /// Typed as object because the example only shows an empty array; the content of this
        /// member is never read in a typed form here.
        /// </summary>
        [DataMember(Name = "shipment")]

        public object Shipment { get; set; }
        [DataMember(Name = "manifestNumber")]

        public string ManifestNumber { get; set; }
        /// <summary>
        /// Stays null, not empty, when the reply has no "trackingNumbers" key, so callers must
        /// check for null before they loop.
        /// </summary>
        [DataMember(Name = "trackingNumbers")]

        public List<string> TrackingNumbers { get; set; }
        /// <summary>
        /// Keys in the reply that have no member here, such as the destination facility fields in
        /// the example, are skipped when the reply is read.
        /// </summary>
        [DataMember(Name = "fromAddress")]
        public FromAddress FromAddress { get; set; }
        #endregion
    }
}
