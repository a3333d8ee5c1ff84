/*
 * Supplies the partial mapper class's public parameterless constructor, which does nothing itself.
 */
namespace ServiceCodes
{
    internal sealed partial class ServiceCodeMapper
    {
        public ServiceCodeMapper() { }
    }
}
