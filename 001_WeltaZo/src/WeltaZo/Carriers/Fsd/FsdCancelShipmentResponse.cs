/*
 * Result of a cancel call, filled from the JSON body by
 * InvokeWebService<FsdCancelShipmentResponse>. It holds a response type plus code, message, desc
 * and category strings. The code, desc and category names match the fields read from
 * FsdErrorResponse on the error path. On that path they are copied into the FsdResponse error
 * properties instead of into this type.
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
    class FsdCancelShipmentResponse
    {
        string _responseType;
        string _code;
        string _message;
        string _desc;
        string _category;

        [DataMember]
        public string responseType
        {
            get { return _responseType; }
            set { _responseType = value; }
        }

        [DataMember]
        public string code
        {
            get { return _code; }
            set { _code = value; }
        }

        [DataMember]
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        [DataMember]
        public string desc
        {
            get { return _desc; }
            set { _desc = value; }
        }

        [DataMember]
        public string category
        {
            get { return _category; }
            set { _category = value; }
        }
    } //Class
}
