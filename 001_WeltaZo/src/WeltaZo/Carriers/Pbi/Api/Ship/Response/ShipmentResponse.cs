/*
 * Gathers what a shipment call returns: the from and to addresses, the parcel, lists of rates,
 * documents, shipment options and references, and the tracking number and shipment id strings.
 * Each list member is null, not empty, when its key is absent from the payload, so callers must
 * check before looping. The properties only pass their fields through.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace WeltaZo.Carriers.Pbi.Api.Ship.Response
{
    [DataContract]
    public class ShipmentResponse
    {
        private FromAddress fromAddress;
        [DataMember(Name = "fromAddress")]
        public FromAddress FromAddress
        {
            get
            {
                return fromAddress;
            }
            set
            {
                fromAddress = value;
            }
        }
        private ToAddress toAddress;
        [DataMember(Name = "toAddress")]
        public ToAddress ToAddress
        {
            get
            {
                return toAddress;
            }
            set
            {
                toAddress = value;
            }
        }
        private Parcel parcel;
        [DataMember(Name = "parcel")]
        public Parcel Parcel
        {
            get
            {
                return parcel;
            }
            set
            {
                parcel = value;
            }
        }
        /// <summary>
        /// Holds Rate objects in payload order, and nothing here sorts them or picks one. Reading
        /// Rates[0] therefore depends on the order the service sends, and it throws
        /// ArgumentOutOfRangeException when the list is empty.
        /// </summary>
        private List<Rate> rates;
        [DataMember(Name = "rates")]
        public List<Rate> Rates
        {
            get
            {
                return rates;
            }
            set
            {
                rates = value;
            }
        }
        private List<Document> documents;
        [DataMember(Name = "documents")]
        public List<Document> Documents
        {
            get
            {
                return documents;
            }
            set
            {
                documents = value;
            }
        }
        private List<ShipmentOption> shipmentOptions;
        [DataMember(Name = "shipmentOptions")]
        public List<ShipmentOption> ShipmentOptions
        {
            get
            {
                return shipmentOptions;
            }
            set
            {
                shipmentOptions = value;
            }
        }
        private List<Reference> references;
        [DataMember(Name = "references")]
        public List<Reference> References
        {
            get
            {
                return references;
            }
            set
            {
                references = value;
            }
        }
        /// <summary>
        /// VoidResponse has a member under the same key, but no code here copies or compares the
        /// two.
        /// </summary>
        private string parcelTrackingNumber;
        [DataMember(Name = "parcelTrackingNumber")]
        public string ParcelTrackingNumber
        {
            get
            {
                return parcelTrackingNumber;
            }
            set
            {
                parcelTrackingNumber = value;
            }
        }
        /// <summary>
        /// Kept as a string, so an id with leading zeros keeps them.
        /// </summary>
        private string shipmentId;
        [DataMember(Name = "shipmentId")]
        public string ShipmentId
        {
            get
            {
                return shipmentId;
            }
            set
            {
                shipmentId = value;
            }
        }
    }
}
