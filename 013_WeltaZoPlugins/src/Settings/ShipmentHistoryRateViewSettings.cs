/*
 * Pairs a set of view flags, one Pub and one Neg flag for each of the CSR, STD, PWR and ADM
 * prefixes, with a manager that loads and saves it. A new ShipmentHistoryRateView has every flag
 * false, the bool default. The manager's Get method passes through to Load, which returns Find's
 * result unchanged; Save passes through to the base class.
 */
namespace WeltaZo.Plugins.Settings
{
    public class ShipmentHistoryRateView
    {
        public bool CSR_View_Pub {get;set;}
        public bool CSR_View_Neg { get; set; }

        public bool STD_View_Pub { get; set; }
        public bool STD_View_Neg { get; set; }

        public bool PWR_View_Pub { get; set; }
        public bool PWR_View_Neg { get; set; }

        public bool ADM_View_Pub { get; set; }
        public bool ADM_View_Neg { get; set; }
    }


    public sealed class ShipmentHistoryRateViewManager : CachedApplicationObjectManager
    {
        public ShipmentHistoryRateViewManager()
        {

        }

        public ShipmentHistoryRateView GetShipmentHistoryRateView()
        {
            return LoadShipmentHistoryRateView();
        }


        public ShipmentHistoryRateView LoadShipmentHistoryRateView()
        {
            return this.Find<ShipmentHistoryRateView>();
        }

        public override void Save<ShipmentHistoryRateView>(ShipmentHistoryRateView t)
        {
            base.Save<ShipmentHistoryRateView>(t);
        }       
    }
}
