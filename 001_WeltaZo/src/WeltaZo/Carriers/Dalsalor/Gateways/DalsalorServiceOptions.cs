/*
 * A list of DalsalorServiceOption with code lookups. FindByServiceCode accepts either a site or a
 * carrier code, and IsCwtAvailable builds on it. FindCwtOption looks for a CWT-enabled option that
 * shares another option's CWT code.
 */
using System.Collections.Generic;

namespace WeltaZo.Carriers.Dalsalor.Gateways
{
    internal class DalsalorServiceOptions : List<DalsalorServiceOption>
    {
        public bool IsCwtAvailable(string serviceCode)
        {
            if (string.IsNullOrEmpty(serviceCode))
            {
                return false;
            }
            DalsalorServiceOption option = FindByServiceCode(serviceCode);
            if (option == null)
            {
                return false;
            }
            return option.CwtAvailable;
        }

        public DalsalorServiceOption FindByServiceCode(string serviceCode)
        {
            // The first match in list order wins, and it can match on either code.
            int index = FindIndex(item => item.SiteServiceCode == serviceCode || item.CarrierServiceCode == serviceCode);
            if (index < 0)
            {
                return null;
            }
            return this[index];
        }

        public DalsalorServiceOption FindCwtOption(DalsalorServiceOption target)
        {
            // target must not be null. The target itself can come back if it is in the list and
            // has CwtAvailable set.
            int index = FindIndex(item => item.CwtServiceCode == target.CwtServiceCode && item.CwtAvailable);
            if (index < 0)
            {
                return null;
            }
            return this[index];
        }
    }
}
