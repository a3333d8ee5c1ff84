/*
 * Holds one commodity line as plain settable values (quantity, description, value, unit of
 * measure, weight), with no logic.
 */
namespace WeltaZo.Carriers.Umi.Label
{
    public class Commodity
    {
        public int CommodityQuantity { get; set; }
        public string CommodityDesc { get; set; }
        public decimal CommodityValue { get; set; }
        public string CommodityUOM { get; set; }
        public decimal CommodityWeight { get; set; }
    }
}
