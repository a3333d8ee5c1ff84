/*
 * Data contract holding three strings for the large, medium and small versions of an image,
 * serialized under those property names; all three start null and nothing checks their content.
 */
namespace WeltaZo.Carriers.Fsd
{
    using System.Data.SqlClient;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Newtonsoft.Json;

    [DataContract]
    class DisplayImage
    {
        string _large;
        string _medium;
        string _small;

        [DataMember]
        public string large
        {
            get { return _large; }
            set { _large = value; }
        }

        [DataMember]
        public string medium
        {
            get { return _medium; }
            set { _medium = value; }
        }

        [DataMember]
        public string small
        {
            get { return _small; }
            set { _small = value; }
        }
    }
}
