/*
 * Body posted to cancel a shipment: the billing account number and a Vendor object, both
 * serialized under their property names. The tracking number is not part of this body;
 * FsdWebServiceLayer.cancel puts it into the cancel URL.
 */
namespace WeltaZo.Carriers.Fsd
{
    using System.Data.SqlClient;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Newtonsoft.Json;
    using WeltaZo.Integration.Management;
    using WeltaZo.Integration;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Resources;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Utility;
    using WeltaZo.Core;
    using System.Net.Http;

    [DataContract]
    class FsdCancelShipmentRequest
    {
        string _accountNumber;
        Vendor _vendor;

        [DataMember]
        public string accountNumber
        {
            get { return _accountNumber; }
            set { _accountNumber = value; }
        }

        [DataMember]
        public Vendor vendor
        {
            get { return _vendor; }
            set { _vendor = value; }
        }
    } //Class
}
