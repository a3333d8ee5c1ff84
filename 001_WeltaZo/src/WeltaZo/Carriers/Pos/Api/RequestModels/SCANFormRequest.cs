/*
 * Data contract for a request that carries form, image and label settings, a mailing date, entry
 * facility details, a Shipment holding tracking numbers, and a FromAddress. Each property binds to
 * the key named in its DataMember attribute. Dates and codes are plain strings, so the caller must
 * format them before serialization.
 */
namespace WeltaZo.Carriers.Pos.Api.RequestModels
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    internal class SCANFormRequest
    {
        [DataMember(Name = "form")]
        public string Form { get; set; }

        [DataMember(Name = "imageType")]
        public string ImageType { get; set; }

        [DataMember(Name = "labelType")]
        public string LabelType { get; set; }

        [DataMember(Name = "mailingDate")]
        public string MailingDate { get; set; }

        /// <summary>
        /// Non-nullable bool with no EmitDefaultValue setting, so it is written even when it holds
        /// false, its default.
        /// </summary>
        [DataMember(Name = "overwriteMailingDate")]
        public bool OverwriteMailingDate { get; set; }

        [DataMember(Name = "entryFacilityZIPCode")]
        public string EntryFacilityZIPCode { get; set; }

        [DataMember(Name = "destinationEntryFacilityType")]
        public string DestinationEntryFacilityType { get; set; }

        [DataMember(Name = "shipment")]
        public Shipment Shipment { get; set; }

        [DataMember(Name = "fromAddress")]
        public FromAddress FromAddress { get; set; }
    }

    /// <summary>
    /// Wraps the tracking numbers so they serialize as an object with a trackingNumbers array under
    /// the shipment key.
    /// </summary>
    [DataContract]
    internal class Shipment
    {
        [DataMember(Name = "trackingNumbers")]
        public List<string> TrackingNumbers { get; set; }
    }
}
