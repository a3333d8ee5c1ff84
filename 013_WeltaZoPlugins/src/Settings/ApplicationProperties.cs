/*
 * Static entry points for reading and writing application-scoped property nodes; each call gets a
 * manager from PropertyManagerFactory and delegates to its Get, GetNodes or Put. The string
 * overload of Save validates its arguments, wraps them in a PropertyNode of type Application and
 * passes it to the node overload, which checks the node again before storing it.
 */
using System.Collections.Generic;

namespace WeltaZo.Plugins.Settings {
    /// <summary>
    /// This file contains all the configurable options used in the WeltaZo.Plugins 
    /// namespace. All of the methods are static to facilitate easy, quick access.
    /// </summary>
    public sealed class ApplicationProperties {
        /// <summary>
        /// Private so the class cannot be instantiated; every member is static.
        /// </summary>
        private ApplicationProperties() {
        }

        /// <summary>
        /// Reads only two levels: each child of "WeltaZo", then the nodes under
        /// "WeltaZo/&lt;child&gt;".
        /// </summary>
        public static IEnumerable<IPropertyNode> All() {
            PropertyManager manager = PropertyManagerFactory.GetPropertyManager(PropertyType.Application);
            List<IPropertyNode> result = new List<IPropertyNode>();
            foreach (var app in manager.GetNodes(PropertyType.Application, "WeltaZo")) {
                result.AddRange(manager.GetNodes(PropertyType.Application, "WeltaZo/" + app.Name));
            }
            return result;
        }

        public static IPropertyNode Get(string propertyName, string path) {
            // The argument order differs: this method takes name then path, while the manager's
            // Get takes path then name.
            return PropertyManagerFactory.GetPropertyManager(PropertyType.Application).Get(PropertyType.Application, path, propertyName);
        }

        public static void Save(string propertyName, string propertyValue, string path) {
            // An empty name is ignored silently rather than rejected, while a null value or an
            // empty path throws.
            if (string.IsNullOrEmpty(propertyName)) {
                return;
            }
            if (propertyValue == null) {
                throw new System.ArgumentNullException("PropertyValue");
            }
            if (string.IsNullOrEmpty(path)) {
                throw new System.ArgumentException("Path");
            }
            Save(new PropertyNode() {
                Name = propertyName,
                Value = propertyValue,
                Path = path,
                Type = PropertyType.Application
            });
        }

        public static void Save(IPropertyNode node) {
            if (node == null) {
                throw new System.ArgumentNullException("node");
            }
            // Only Application nodes are accepted, so this method cannot write any other property
            // type.
            if (node.Type != PropertyType.Application) {
                throw new System.ArgumentException("PropertyType must be application");
            }
            if (string.IsNullOrEmpty(node.Name)) {
                return;
            }
            if (node.Value == null) {
                throw new System.ArgumentNullException("Node.Value");
            }
            if (string.IsNullOrEmpty(node.Path)) {
                throw new System.ArgumentException("Node.Path");
            }
            PropertyManagerFactory.GetPropertyManager(PropertyType.Application).Put(node);
        }
    }

}
