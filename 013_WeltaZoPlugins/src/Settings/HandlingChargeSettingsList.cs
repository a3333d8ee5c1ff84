/*
 * A list of handling charge settings with a constructor that copies items from an object whose
 * type is not known in advance.
 */
using System.Collections.Generic;

namespace WeltaZo.Plugins.Settings
{
    public class HandlingChargeSettingsList : List<HandlingChargeSetting>
    {
        public HandlingChargeSettingsList()
        {
            
        }


        /// <summary>
        /// Tries the casts in the order written and copies from the first one that succeeds. The
        /// items are added as shared references, not cloned. For null or any other type, the list
        /// stays empty and no error is raised.
        /// </summary>
        public HandlingChargeSettingsList(object handlingChargeList)
        {
            HandlingChargeSettingsList aHandlingChargeSettingsList = handlingChargeList as HandlingChargeSettingsList;
            if (aHandlingChargeSettingsList != null)
            {
                this.AddRange(aHandlingChargeSettingsList);
                return;
            }


            List<HandlingChargeSetting> aHandlingChargeSettingsSimpleList = handlingChargeList as List<HandlingChargeSetting>;
            if (aHandlingChargeSettingsSimpleList != null)
            {
                this.AddRange(aHandlingChargeSettingsSimpleList);
                return;
            }


            IEnumerable<HandlingChargeSetting> aHandlingChargeIEnumerable = handlingChargeList as IEnumerable<HandlingChargeSetting>;
            if (aHandlingChargeIEnumerable != null)
            {
                this.AddRange(aHandlingChargeIEnumerable);
                return;
            }

            HandlingChargeSetting[] aHandlingChargeSettingList = handlingChargeList as HandlingChargeSetting[];
            if (aHandlingChargeSettingList != null)
            {
                this.AddRange(aHandlingChargeSettingList);
                return;
            }
        }
    }
}
