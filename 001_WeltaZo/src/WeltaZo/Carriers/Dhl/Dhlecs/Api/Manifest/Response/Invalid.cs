/*
 * Data contract holding one integer total; it has no EmitDefaultValue setting, so zero is still
 * serialized.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Manifest.Response
{
    [DataContract]
    public class Invalid
    {
        private int total;

        [DataMember(Name = "total")]
        public int Total
        {
            get { return total; }
            set { total = value; }
        }
    }
}
