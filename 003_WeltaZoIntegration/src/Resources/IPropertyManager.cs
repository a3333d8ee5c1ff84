using System.Collections.Generic;

namespace WeltaZo.Integration.Resources
{
    /// <summary>
    /// Stores and reads property nodes. A node is found by its type, its path and its name
    /// together; GetNodes returns all nodes under a path.
    /// </summary>
    public interface IPropertyManager
    {
        void Put(IPropertyNode node);
        IPropertyNode Get(PropertyType propType, string nodePath, string nodeName);
        IEnumerable<IPropertyNode> GetNodes(PropertyType propType, string nodePath);
    }

    public interface IPropertyNode
    {
        PropertyType Type { get; set; }
        string Path { get; set; }
        string Name { get; set; }
        string Value { get; set; }
        bool HasChildNodes { get; }
    }

    /// <summary>
    /// The kinds of property; the name is what the PropertyType table holds.
    /// </summary>
    public enum PropertyType
    {
        System, Compliance, Configuration, Application
    }
}
