/*
 * Collects the special services of a shipment and a package into one list of ReferenceValue
 * wrappers and answers queries by service name. The constructors fill the list once, shipment
 * entries first and then package entries, and either source may be null. Each query builds a
 * SpecialServiceNameMatcher for the requested name and hands its Matches method to a List<T>
 * search helper, so the matcher alone decides what counts as a match.
 */
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Shipping;

namespace App.Shipping.Support
{
    internal class ShipmentReferenceLookup : List<ReferenceValue>
    {
        public ShipmentReferenceLookup(Package package) : this(null, package)
        {
        }

        public ShipmentReferenceLookup(Shipment shipment) : this(shipment, null)
        {
        }

        public ShipmentReferenceLookup(Shipment shipment, Package package)
        {
            // A null shipment or null service collection adds nothing instead of throwing, and a
            // service present on both shipment and package is added twice.
            if (shipment != null && shipment.SpecialServices != null)
            {
                foreach (SpecialService item in shipment.SpecialServices)
                {
                    Add(new ReferenceValue(item));
                }
            }

            if (package != null && package.SpecialServices != null)
            {
                foreach (SpecialService item2 in package.SpecialServices)
                {
                    Add(new ReferenceValue(item2));
                }
            }
        }

        public bool ContainsItem(ReferenceValue item)
        {
            // Each null level returns false before delegating down the chain ContainsItem to
            // ContainsService to ContainsName.
            if (item == null)
            {
                return false;
            }

            return ContainsService(item.Service);
        }

        public bool ContainsService(SpecialService item)
        {
            if (item == null)
            {
                return false;
            }

            return ContainsName(item.SpecialServiceName);
        }

        public bool ContainsName(string specialServiceName)
        {
            return Exists(new ReferenceValue.SpecialServiceNameMatcher(specialServiceName).Matches);
        }

        public bool ContainsAnyName(params string[] specialServiceNames)
        {
            // A null or empty argument list yields false, and the loop stops at the first name
            // with a match.
            if (specialServiceNames != null && specialServiceNames.Length != 0)
            {
                string[] array = specialServiceNames;
                foreach (string specialServiceName in array)
                {
                    if (Exists(new ReferenceValue.SpecialServiceNameMatcher(specialServiceName).Matches))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public ReferenceValue FindByName(string specialServiceName)
        {
            int num = FindIndex(new ReferenceValue.SpecialServiceNameMatcher(specialServiceName).Matches);
            // FindIndex gives -1 when nothing matches, which becomes null; with several matches
            // only the first, in insertion order, is returned.
            if (num == -1)
            {
                return null;
            }

            return base[num];
        }

        public List<ReferenceValue> FindAllByName(string specialServiceName)
        {
            // FindAll returns a new list, which is empty rather than null when nothing matches.
            return FindAll(new ReferenceValue.SpecialServiceNameMatcher(specialServiceName).Matches);
        }
    }
}
