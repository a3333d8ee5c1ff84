/*
 * Plain property bag for one order-number mapping row; it has no behaviour of its own.
 */
namespace WeltaZo.Plugins.Extensions
{
    public class EvsaDexOrderNumberMapping
    {
        public EvsaDexOrderNumberMapping()
        {
        }

        public int Id { get; set; }
        public string OrderNumberMappingType { get; set; }
        public string Pattern { get; set; }
        public string SourceId { get; set; }
        public string ShipperId { get; set; }
    }
}
