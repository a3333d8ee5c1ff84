namespace WeltaZo.Integration.DataObjects.Management {

  [System.Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Management.xsd")]
  [System.Xml.Serialization.XmlRootAttribute("pwtAccountProperties", Namespace = "http://WeltaZo.com/Management.xsd", IsNullable = false)]
  public class PwtAccountProperties {

    private PwtTransactionMode transactionModeField;

    private string labelRef1TextField;

    private string labelRef1FieldField;

    private string labelRef2TextField;

    private string labelRef2FieldField;

    private string labelRef3TextField;

    private string labelRef3FieldField;

    private string webToolsIDField;

    private string webToolsPwField;

    private string permitHolderNameField;

    private PwtTransactionType transactionTypeField;

    private string custIDField;

    public PwtAccountProperties() {
      this.transactionModeField = PwtTransactionMode.Production;
      this.transactionTypeField = PwtTransactionType.ePostageV2;
    }

    public PwtTransactionMode TransactionMode {
      get {
        return this.transactionModeField;
      } set {
        this.transactionModeField = value;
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

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string WebToolsID {
      get {
        return this.webToolsIDField;
      } set {
        this.webToolsIDField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string WebToolsPW {
      get {
        return this.webToolsPwField;
      } set {
        this.webToolsPwField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PermitHolderName {
      get {
        return this.permitHolderNameField;
      } set {
        this.permitHolderNameField = value;
      }
    }

    public PwtTransactionType TransactionType {
      get {
        return this.transactionTypeField;
      } set {
        this.transactionTypeField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string CustID {
      get {
        return this.custIDField;
      } set {
        this.custIDField = value;
      }
    }
  }
}
