/*
 * Plain mutable record holding a property's name, type text and integer length, with no
 * validation.
 */
namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    internal class DalsalorSupportProperty
    {
        public string PropertyName { get; set; }
        public string PropertyType { get; set; }
        public int PropertyLength { get; set; }
    }
}
