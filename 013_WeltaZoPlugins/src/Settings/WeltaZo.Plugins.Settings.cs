using System.Collections.Generic;

namespace WeltaZo.Plugins.Settings {

    public enum DocTabFormat {
        None, T01, T02, T03, B01, B02, B03, B04
    }

    /// <summary>
    /// None means the handling charge setting is unchanged; Save and Delete tell the caller what to
    /// persist.
    /// </summary>
    public enum HandlingChargeSettingChangeOperation {
        None,
        Save,
        Delete
    }

    /// <summary>
    /// Internal, so only this assembly can store and look up property nodes.
    /// </summary>
    internal interface IPropertyManager {
        void Put(IPropertyNode node);
        /// <summary>
        /// A node is found by its type, its path and its name together; GetNodes returns all nodes
        /// under a path.
        /// </summary>
        IPropertyNode Get(PropertyType propType, string nodePath, string nodeName);
        IEnumerable<IPropertyNode> GetNodes(PropertyType propType, string nodePath);
    }

    public interface IPropertyNode {
        PropertyType Type { get; set; }
        string Path { get; set; }
        string Name { get; set; }
        string Value { get; set; }
        /// <summary>
        /// Read-only, so it is computed by the node rather than set by callers.
        /// </summary>
        bool HasChildNodes { get; }
    }

#if OBJECT_TYPE_REPEAT // a repeat of the ObjectType enum of Descriptions.cs, which is built in its place
    public enum ObjectType {
        Export, Commodity, Property
    }
#endif

    public enum PluginType {
        Shipment, SpecialService, Login, Report, AddressValidation,
        Close, CloseEmail, GenericForm, Idocs, Label, ShippingNote, Wizard
    }

    public enum PropertyType {
        System, Compliance, Configuration, Application
    }
}
