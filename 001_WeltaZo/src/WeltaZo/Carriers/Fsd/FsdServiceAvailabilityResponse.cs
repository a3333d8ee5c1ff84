/*
 * Data contracts for service details. A Service names its service type and signature service,
 * lists special services and may carry a Restrictions object of three boolean flags. All members
 * serialize under their property names. Service's list therefore goes out and comes in as
 * specialServices, even though its backing field is named _specialService.
 */
namespace WeltaZo.Carriers.Fsd
{
    using System.Data.SqlClient;
    using System.Collections.Generic;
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
    class Restrictions
    {
        /// <summary>
        /// The flags default to false, so a flag missing from the data reads as no restriction.
        /// </summary>
        bool _noHAL = false;
        bool _noRecipientRedirect = false;
        bool _noRemoteSignature = false;

        [DataMember]
        public bool noHAL
        {
            get { return _noHAL; }
            set { _noHAL = value; }
        }

        [DataMember]
        public bool noRecipientRedirect
        {
            get { return _noRecipientRedirect; }
            set { _noRecipientRedirect = value; }
        }


        [DataMember]
        public bool noRemoteSignature
        {
            get { return _noRemoteSignature; }
            set { _noRemoteSignature = value; }
        }
    }

    [DataContract]
    class Service
    {
        string _serviceType;
        string _signatureService;
        /// <summary>
        /// specialServices and restrictions start null, so readers must check for null before
        /// iterating or reading a flag; null here is not the same as an empty list.
        /// </summary>
        List<string> _specialService = null;
        Restrictions _restrictions = null;

        [DataMember]
        public string serviceType
        {
            get { return _serviceType; }
            set { _serviceType = value; }
        }

        [DataMember]
        public string signatureService
        {
            get { return _signatureService; }
            set { _signatureService = value; }
        }

        [DataMember]
        public List<string> specialServices
        {
            get { return _specialService; }
            set { _specialService = value; }
        }

        [DataMember]
        public Restrictions restrictions
        {
            get { return _restrictions; }
            set { _restrictions = value; }
        }
    } //Class
}
