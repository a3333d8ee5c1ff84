/*
 * Holds what a void call returns for one parcel: who initiated the cancel, the carrier, the
 * tracking number, a status string and a total carrier charge. All members are strings except
 * TotalCarrierCharge, which is a double that reads 0 when its key is missing.
 */
using System.Runtime.Serialization;


namespace WeltaZo.Carriers.Pbi.Api.Ship.Response
{
    [DataContract]
    public class VoidResponse
    {
        private string cancelInitiator;
        [DataMember(Name = "cancelInitiator")]
        public string CancelInitiator
        {
            get
            {
                return cancelInitiator;
            }
            set
            {
                cancelInitiator = value;
            }
        }
        private string carrier;
        [DataMember(Name = "carrier")]
        public string Carrier
        {
            get
            {
                return carrier;
            }
            set
            {
                carrier = value;
            }
        }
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
        /// Free text that nothing here maps to fixed values. Any test on it is a string comparison,
        /// so with ordinal equality "Voided" and "voided" differ.
        /// </summary>
        private string status;
        [DataMember(Name = "status")]
        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }
        private double totalCarrierCharge;
        [DataMember(Name = "totalCarrierCharge")]
        public double TotalCarrierCharge
        {
            get
            {
                return totalCarrierCharge;
            }
            set
            {
                totalCarrierCharge = value;
            }
        }
    }
}
