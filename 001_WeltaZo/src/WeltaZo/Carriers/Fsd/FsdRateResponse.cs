/*
 * Root of the rate reply: the list of rate entries, from which FsdRate picks one by service code.
 * A missing key leaves the list null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace WeltaZo.Carriers.Fsd
{
    [DataContract]
    internal class FsdRateResponse
    {
        private List<ShipmentRate> _shipmentRates;

        [DataMember]
        public List<ShipmentRate> shipmentRates
        {
            get { return _shipmentRates; }
            set { _shipmentRates = value; }
        }
    }
}
