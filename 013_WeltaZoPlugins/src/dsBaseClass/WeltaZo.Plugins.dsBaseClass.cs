using WeltaZo.Plugins.DataIn;
using WeltaZo.Plugins.DataOut;

namespace WeltaZo.Plugins.dsBaseClass {
    public enum BillingTypeOptions {
        Prepaid, Collect, ThirdParty, Recipient, Other,
        // Other names of the values above. ToString gives one name of a value: in this order
        // Sender for Prepaid and Receiver for Recipient.
        Shipper = Prepaid, ShipperPaysAll = Prepaid, None = Prepaid, Unknown = Prepaid, Sender = Prepaid,
        Receiver = Recipient, Consignee = Collect
    }

    public enum FreightTerms {
        Prepaid, Collect, ThirdParty,
        Auto, PrepaidAndBill, ThirdPartyTerms = ThirdParty
    }

    /// <summary>
    /// AfterFirstPackage locks a field only after one package has been shipped in the shipment.
    /// </summary>
    public enum ReadOnlyFieldScope {
        Always, Never, AfterFirstPackage
    }

    /// <summary>
    /// The "AndShip" members go a step further than their Set counterparts.
    /// </summary>
    public enum RecallOption {
        None, SetNext, SetNextAndShip, SetReturn, SetReturnAndShip
    }

    /// <summary>
    /// Both this and SignatureRequiredOption exist, with different members, so values must be
    /// mapped between them, not cast.
    /// </summary>
    public enum SignatureOption {
        None, Adult, Direct, Any
    }
}
