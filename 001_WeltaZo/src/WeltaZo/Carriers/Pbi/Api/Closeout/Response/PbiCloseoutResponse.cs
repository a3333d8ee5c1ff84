/*
 * Defines the closeout response body, which echoes the carrier, parameters and submission date and
 * adds ManifestId. Its Parameter type is separate from the request's, so values must be copied
 * field by field rather than assigned across.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pbi.Api.Closeout.Response
{
    [DataContract]
    public class Parameter
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "value")]
        public string Value { get; set; }
    }

    [DataContract]
    public class CloseoutResponse
    {
        [DataMember(Name = "carrier")]
        public string Carrier { get; set; }

        [DataMember(Name = "manifestId")]
        public string ManifestId { get; set; }

        [DataMember(Name = "parameters")]
        public List<Parameter> Parameters { get; set; }

        [DataMember(Name = "submissionDate")]
        public string SubmissionDate { get; set; }
    }
}
