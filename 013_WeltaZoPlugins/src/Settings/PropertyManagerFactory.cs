/*
 * Returns a new DatabasePropertyManager on every call, whatever property type is passed.
 */
namespace WeltaZo.Plugins.Settings 
{
	public sealed class PropertyManagerFactory
	{

        private PropertyManagerFactory() { }

        public static PropertyManager GetPropertyManager(PropertyType propType)
        {
            return new DatabasePropertyManager();
        }

    }
}
