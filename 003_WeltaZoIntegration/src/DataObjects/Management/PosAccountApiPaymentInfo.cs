namespace WeltaZo.Integration.DataObjects.Management {

  [System.Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Management.xsd")]
  [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://WeltaZo.com/Management.xsd", IsNullable = true)]
  public class PosAccountApiPaymentInfo {

    public string PosAccountApiPaymentID;

    public string SiteAccountID;

    public string Role;

    public string CRID;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string MID;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string ManifestMID;

    public string AccountType;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string AccountNumber;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PermitNumber;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PermitZipCode;
  }
}
