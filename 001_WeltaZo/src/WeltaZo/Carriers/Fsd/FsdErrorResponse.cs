/*
 * Data contract for a JSON error body: the serializer maps members named code, category and desc
 * to these properties, and a member absent from the body leaves its property null.
 */
namespace WeltaZo.Carriers.Fsd
{
    using System.Runtime.Serialization;

    [DataContract]
    internal class FsdErrorResponse
    {
        string code_field;
        string category_field;
        string desc_field;

        [DataMember]
        public string code
        {
            get { return this.code_field; }
            set { this.code_field = value; }
        }

        [DataMember]
        public string category
        {
            get { return this.category_field; }
            set { this.category_field = value; }
        }

        [DataMember]
        public string desc
        {
            get { return this.desc_field; }
            set { this.desc_field = value; }
        }
    }
}
