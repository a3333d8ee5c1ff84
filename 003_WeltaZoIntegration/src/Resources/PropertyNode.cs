/*
 * Plain data holder for one property; only code in this assembly, such as
 * DatabasePropertyManager.GetNodes, can set HasChildNodes.
 */
namespace WeltaZo.Integration.Resources
{
    public class PropertyNode : IPropertyNode
    {
        #region Properties
        public virtual PropertyType Type { get; set; }
        public virtual string Path { get; set; }
        public virtual string Name { get; set; }
        public virtual string Value { get; set; }
        public virtual bool HasChildNodes { get; internal set; }

        #endregion Properties
    }
}
