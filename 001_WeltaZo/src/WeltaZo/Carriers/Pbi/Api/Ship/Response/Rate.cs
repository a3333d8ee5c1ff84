/*
 * Models one priced option read from a response. It holds identifying strings such as carrier,
 * parcel type, service id and zone, nested special services, a dimensional weight and a delivery
 * commitment, four double charges and a currency code. ShipmentResponse holds these objects in its
 * Rates list. The class only stores values and computes no totals. When a key is missing from the
 * payload, the double members stay 0 and the reference members stay null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace WeltaZo.Carriers.Pbi.Api.Ship.Response
{
    [DataContract]
    public class Rate
    {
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
        private string parcelType;
        [DataMember(Name = "parcelType")]
        public string ParcelType
        {
            get
            {
                return parcelType;
            }
            set
            {
                parcelType = value;
            }
        }
        private string inductionPostalCode;
        [DataMember(Name = "inductionPostalCode")]
        public string InductionPostalCode
        {
            get
            {
                return inductionPostalCode;
            }
            set
            {
                inductionPostalCode = value;
            }
        }
        /// <summary>
        /// Null when the payload has no specialServices key. Each SpecialService carries its own
        /// Fee, which is not added into any charge in this class.
        /// </summary>
        private List<SpecialService> specialServices;
        [DataMember(Name = "specialServices")]
        public List<SpecialService> SpecialServices
        {
            get
            {
                return specialServices;
            }
            set
            {
                specialServices = value;
            }
        }
        private DimensionalWeight dimensionalWeight;
        [DataMember(Name = "dimensionalWeight")]
        public DimensionalWeight DimensionalWeight
        {
            get
            {
                return dimensionalWeight;
            }
            set
            {
                dimensionalWeight = value;
            }
        }
        private DeliveryCommitment deliveryCommitment;
        [DataMember(Name = "deliveryCommitment")]
        public DeliveryCommitment DeliveryCommitment
        {
            get
            {
                return deliveryCommitment;
            }
            set
            {
                deliveryCommitment = value;
            }
        }
        private string serviceId;
        [DataMember(Name = "serviceId")]
        public string ServiceId
        {
            get
            {
                return serviceId;
            }
            set
            {
                serviceId = value;
            }
        }
        /// <summary>
        /// The two alternate charges sit beside BaseCharge and TotalCarrierCharge with no link
        /// between them here. A 0 can mean either a zero charge or an absent key.
        /// </summary>
        private double alternateBaseCharge;
        [DataMember(Name = "alternateBaseCharge")]
        public double AlternateBaseCharge
        {
            get
            {
                return alternateBaseCharge;
            }
            set
            {
                alternateBaseCharge = value;
            }
        }
        private double alternateTotalCharge;
        [DataMember(Name = "alternateTotalCharge")]
        public double AlternateTotalCharge
        {
            get
            {
                return alternateTotalCharge;
            }
            set
            {
                alternateTotalCharge = value;
            }
        }
        private double baseCharge;
        [DataMember(Name = "baseCharge")]
        public double BaseCharge
        {
            get
            {
                return baseCharge;
            }
            set
            {
                baseCharge = value;
            }
        }
        /// <summary>
        /// Kept as a string next to the charges; nothing in this class converts amounts by it.
        /// </summary>
        private string currencyCode;
        [DataMember(Name = "currencyCode")]
        public string CurrencyCode
        {
            get
            {
                return currencyCode;
            }
            set
            {
                currencyCode = value;
            }
        }
        /// <summary>
        /// Held as a string, not a number, so zones compare as text: 8 and 08 are not equal.
        /// </summary>
        private string destinationZone;
        [DataMember(Name = "destinationZone")]
        public string DestinationZone
        {
            get
            {
                return destinationZone;
            }
            set
            {
                destinationZone = value;
            }
        }
        /// <summary>
        /// Taken as given. For example, a payload with baseCharge 10.5 and one special service with
        /// fee 2 may carry totalCarrierCharge 12.5, but nothing here adds or checks those numbers.
        /// </summary>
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
