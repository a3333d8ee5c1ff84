/*
 * Same shape as the shipment history rate view: Pub and Neg flags for the CSR, STD, PWR and ADM
 * prefixes, all false on a new object. Its manager's GetShipmentHistoryRateView and
 * LoadShipmentHistoryRateView return TotalOrderRateShopRateSettings from Find, whatever their
 * names say. Save passes through to CachedApplicationObjectManager.
 */
namespace WeltaZo.Plugins.Settings
{
    public class TotalOrderRateShopRateSettings
    {



        public bool CSR_View_Pub { get; set; }
        public bool CSR_View_Neg { get; set; }

        public bool STD_View_Pub { get; set; }
        public bool STD_View_Neg { get; set; }

        public bool PWR_View_Pub { get; set; }
        public bool PWR_View_Neg { get; set; }

        public bool ADM_View_Pub { get; set; }
        public bool ADM_View_Neg { get; set; }
    }


    public sealed class TotalOrderRateShopRateManager : CachedApplicationObjectManager
    {
        public TotalOrderRateShopRateManager()
        {

        }

        public TotalOrderRateShopRateSettings GetShipmentHistoryRateView()
        {
            return LoadShipmentHistoryRateView();
        }


        public TotalOrderRateShopRateSettings LoadShipmentHistoryRateView()
        {
            return this.Find<TotalOrderRateShopRateSettings>();
        }

        public override void Save<TotalOrderRateShopRateSettings>(TotalOrderRateShopRateSettings t)
        {
            base.Save<TotalOrderRateShopRateSettings>(t);
        }       
    }
}
