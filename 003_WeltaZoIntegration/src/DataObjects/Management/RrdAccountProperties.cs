namespace WeltaZo.Integration.DataObjects.Management {

  [System.Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Management.xsd")]
  [System.Xml.Serialization.XmlRootAttribute("rrdAccountProperties", Namespace = "http://WeltaZo.com/Management.xsd", IsNullable = false)]
  public class RrdAccountProperties {

    private string shipperIdField;

    private string trackingNumberBeginField;

    private string trackingNumberCurrentField;

    private string trackingNumberEndField;

    private string costCenterRefFieldField;

    private string customerRefTextField;

    private string customerRefFieldField;

    private string ftpServerNameField;

    private string ftpLoginField;

    private string ftpPasswordField;

    private string labelRef1TextField;

    private string labelRef1FieldField;

    private string labelRef2TextField;

    private string labelRef2FieldField;

    private string labelRef3TextField;

    private string labelRef3FieldField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string ShipperId {
      get {
        return this.shipperIdField;
      } set {
        this.shipperIdField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string TrackingNumberBegin {
      get {
        return this.trackingNumberBeginField;
      } set {
        this.trackingNumberBeginField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string TrackingNumberCurrent {
      get {
        return this.trackingNumberCurrentField;
      } set {
        this.trackingNumberCurrentField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string TrackingNumberEnd {
      get {
        return this.trackingNumberEndField;
      } set {
        this.trackingNumberEndField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string CostCenterRefField {
      get {
        return this.costCenterRefFieldField;
      } set {
        this.costCenterRefFieldField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string CustomerRefText {
      get {
        return this.customerRefTextField;
      } set {
        this.customerRefTextField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string CustomerRefField {
      get {
        return this.customerRefFieldField;
      } set {
        this.customerRefFieldField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string FtpServerName {
      get {
        return this.ftpServerNameField;
      } set {
        this.ftpServerNameField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string FtpLogin {
      get {
        return this.ftpLoginField;
      } set {
        this.ftpLoginField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string FtpPassword {
      get {
        return this.ftpPasswordField;
      } set {
        this.ftpPasswordField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string LabelRef1Text {
      get {
        return this.labelRef1TextField;
      } set {
        this.labelRef1TextField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string LabelRef1Field {
      get {
        return this.labelRef1FieldField;
      } set {
        this.labelRef1FieldField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string LabelRef2Text {
      get {
        return this.labelRef2TextField;
      } set {
        this.labelRef2TextField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string LabelRef2Field {
      get {
        return this.labelRef2FieldField;
      } set {
        this.labelRef2FieldField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string LabelRef3Text {
      get {
        return this.labelRef3TextField;
      } set {
        this.labelRef3TextField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string LabelRef3Field {
      get {
        return this.labelRef3FieldField;
      } set {
        this.labelRef3FieldField = value;
      }
    }
  }
}
