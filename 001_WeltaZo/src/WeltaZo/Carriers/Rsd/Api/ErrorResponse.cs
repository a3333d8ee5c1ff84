/*
 * Data contracts for an error body: ErrorResponse holds a list of Error entries, each with a
 * numeric code, the name of the parameter it concerns and a message, mapped to the lowercase keys
 * given in each DataMember Name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Rsd.Api
{
    [DataContract]
    public class Error
    {
        private int _code;

        [DataMember(Name = "code")]
        public int Code
        {
            get => _code;
            set => _code = value;
        }

        private string _parameter;

        [DataMember(Name = "parameter")]
        public string Parameter
        {
            get => _parameter;
            set => _parameter = value;
        }

        private string _message;

        [DataMember(Name = "message")]
        public string Message
        {
            get => _message;
            set => _message = value;
        }
    }

    [DataContract]
    public class ErrorResponse
    {
        /// <summary>
        /// Null when the errors key is absent from the payload, so check it before iterating.
        /// </summary>
        private IList<Error> _errors;

        [DataMember(Name = "errors")]
        public IList<Error> Errors
        {
            get => _errors;
            set => _errors = value;
        }
    }
}
