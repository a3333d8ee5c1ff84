/*
 * Defines the closeout request body. The DataMember names set the camelCase JSON keys, Parameters
 * carries extra name/value pairs, and SubmissionDate is passed as an already formatted string.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pbi.Api.Closeout.Request
{
    [DataContract]
    public class CloseoutRequest
    {
        [DataMember(Name = "carrier")]
        public string Carrier { get; set; }

        [DataMember(Name = "submissionDate")]
        public string SubmissionDate { get; set; }

        [DataMember(Name = "parameters")]
        public List<Parameter> Parameters { get; set; }
    }

    /// <summary>
    /// This Parameter belongs to the request namespace and is a different type from the response
    /// Parameter.
    /// </summary>
    [DataContract]
    public class Parameter
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "value")]
        public string Value { get; set; }
    }
}
