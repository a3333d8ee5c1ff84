// Generated web-service proxy types shared by the UHS (DALSALOR) services, written with only the members
// that the carrier code uses.
namespace WeltaZo.Carriers.Uhs.Proxy
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Common/v1.0")]
    public partial class CodeType
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/DALSALORSecurity/v1.0")]
    public partial class DALSALORSecurity
    {
        public DALSALORSecurityServiceAccessToken ServiceAccessToken { get; set; }
        public DALSALORSecurityUsernameToken UsernameToken { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/DALSALORSecurity/v1.0")]
    public partial class DALSALORSecurityServiceAccessToken
    {
        public string AccessLicenseNumber { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/DALSALORSecurity/v1.0")]
    public partial class DALSALORSecurityUsernameToken
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
    public partial class ErrorDetail
    {
        public string Severity { get; set; }
        public CodeType PrimaryErrorCode { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1", IsNullable = false)]
    public partial class Errors
    {
        public ErrorDetail ErrorDetail { get; set; }
    }
}
