/*
 * Charge breakdown returned by GSO: transportation, COD, insurance and fuel amounts, one
 * OtherCharge entry, and the total exactly as the reply states it.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Gso.Responses
{
    [DataContract]
    public class ShipmentCharges
    {
        [DataMember]
        public decimal TransportationCharge;

        [DataMember]
        public decimal CODCharge;

        [DataMember]
        public decimal InsuranceCharge;

        [DataMember]
        public OtherCharge OtherCharge;

        [DataMember]
        public decimal FuelSurcharge;

        [DataMember]
        public decimal TotalCharge;
    }
}
