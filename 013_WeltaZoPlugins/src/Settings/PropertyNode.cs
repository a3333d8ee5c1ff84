/*
 * Plain settable holder for one property; HasChildNodes can be set only by code in the same
 * assembly.
 */
using System;

namespace WeltaZo.Plugins.Settings 
{
    public class PropertyNode : IPropertyNode
    {
        public virtual PropertyType Type { get; set; }
        public virtual string Path { get; set; }
        public virtual string Name { get; set; }
        public virtual string Value { get; set; }
        public virtual bool HasChildNodes { get; internal set; }
    }
}
