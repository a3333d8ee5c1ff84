using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Plugins.Settings 
{
	public abstract class PropertyManager : IPropertyManager
	{
        protected static string PathSeperator = "/";

		public abstract void Put(IPropertyNode node);
		public abstract IPropertyNode Get(PropertyType propType, string nodePath, string nodeName);
		public abstract IEnumerable<IPropertyNode> GetNodes(PropertyType propType, string nodePath);

        /// <summary>
        /// Plain concatenation, so a null or trailing-slash path is not normalized. For example,
        /// ("WeltaZo", "App") gives "WeltaZo/App".
        /// </summary>
        public static string MakePath(string path, string name)
        {
            return path + PathSeperator + name;
        }

        public static string MakePath(string name)
        {
            return MakePath(new string []{name});
        }

        public static string MakePath(IEnumerable<string> names)
        {
            return string.Join(PathSeperator, names.ToArray());
        }
    }
}
