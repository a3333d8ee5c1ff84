/*
 * Builds slash-separated paths and defines the contract of a property store: put one node, get one
 * node by type, path and name, and list the nodes at a path.
 */
using System;
using System.Collections.Generic;

namespace WeltaZo.Integration.Resources
{
    public abstract class PropertyManager : IPropertyManager
    {
        #region Static Attributes
        /// <summary>
        /// Shared with derived classes; DatabasePropertyManager uses it in its child-count query,
        /// so changing it also changes which stored paths count as children.
        /// </summary>
        protected static string PathSeperator = "/";
        #endregion Static Attributes

        #region Methods
        #region Abstract
        public abstract void Put(IPropertyNode node);
        public abstract IPropertyNode Get(PropertyType propType, string nodePath, string nodeName);
        public abstract IEnumerable<IPropertyNode> GetNodes(PropertyType propType, string nodePath);
        #endregion Abstract

        public static string MakePath(string path, string name)
        {
            return path + PathSeperator + name;
        }

        public static string MakePath(string name)
        {
            return MakePath(new String[] { name });
        }

        /// <summary>
        /// {"a","b","c"} joins to "a/b/c"; a single name comes back unchanged and an empty sequence
        /// gives an empty string.
        /// </summary>
        public static string MakePath(IEnumerable<string> names)
        {
            List<string> paths = new List<string>(names);
            return string.Join(PathSeperator, paths.ToArray());
        }
        #endregion Methods
    }
}
