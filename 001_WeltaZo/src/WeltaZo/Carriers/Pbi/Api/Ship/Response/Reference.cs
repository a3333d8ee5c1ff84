/*
 * Holds one name and value pair from a shipment response's references list, with both parts as
 * plain strings.
 */
using System.Runtime.Serialization;


namespace WeltaZo.Carriers.Pbi.Api.Ship.Response
{
    [DataContract]
    public class Reference
    {
        private string name;
        [DataMember(Name = "name")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// The field shares the name value with the setter's implicit parameter, so this.value is
        /// required in the setter. A bare value = value would assign the parameter to itself and
        /// leave the field null.
        /// </summary>
        private string value;
        [DataMember(Name = "value")]
        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }
    }
}
