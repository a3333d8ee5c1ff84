namespace WeltaZo.Integration.DataObjects.Management {

  [System.Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Management.xsd")]
  [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://WeltaZo.com/Management.xsd", IsNullable = false)]
  public class PpsAccountProperties {

    private string usernameField;

    private string passwordField;

    private string referenceFieldField;

    private string costCodeFieldField;

    private bool sampleOnlyField;

    private string signupEndPointField;

    private FromAddressMode fromAddressModeField;

    public PpsAccountProperties() {
      this.sampleOnlyField = true;
      this.fromAddressModeField = FromAddressMode.DropShipping;
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string Username {
      get {
        return this.usernameField;
      } set {
        this.usernameField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string Password {
      get {
        return this.passwordField;
      } set {
        this.passwordField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string ReferenceField {
      get {
        return this.referenceFieldField;
      } set {
        this.referenceFieldField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string CostCodeField {
      get {
        return this.costCodeFieldField;
      } set {
        this.costCodeFieldField = value;
      }
    }

    public bool SampleOnly {
      get {
        return this.sampleOnlyField;
      } set {
        this.sampleOnlyField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string SignupEndPoint {
      get {
        return this.signupEndPointField;
      } set {
        this.signupEndPointField = value;
      }
    }

    public FromAddressMode FromAddressMode {
      get {
        return this.fromAddressModeField;
      } set {
        this.fromAddressModeField = value;
      }
    }
  }
}
