/*
 * Describes one special service attached to a Rate: its id string, its fee as a double and a list
 * of InputParameter values, each under an explicit serialized name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace WeltaZo.Carriers.Pbi.Api.Ship.Response
{
    [DataContract]
    public class SpecialService
    {
        /// <summary>
        /// Defaults to 0 when the fee key is missing, which reads the same as a service with no
        /// charge.
        /// </summary>
        private double fee;
        [DataMember(Name = "fee")]
        public double Fee
        {
            get
            {
                return fee;
            }
            set
            {
                fee = value;
            }
        }
        /// <summary>
        /// Null, not an empty list, when the payload has no inputParameters key.
        /// </summary>
        private List<InputParameter> inputParameters;
        [DataMember(Name = "inputParameters")]
        public List<InputParameter> InputParameters
        {
            get
            {
                return inputParameters;
            }
            set
            {
                inputParameters = value;
            }
        }
        private string specialServiceId;
        [DataMember(Name = "specialServiceId")]
        public string SpecialServiceId
        {
            get
            {
                return specialServiceId;
            }
            set
            {
                specialServiceId = value;
            }
        }
    }
}
