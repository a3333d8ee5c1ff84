/*
 * Maps carrier identification codes to an IdentificationNumberType through a static table that the
 * static constructor fills once. Lookups are exact and case-sensitive, and any code missing from
 * the table resolves to FederalEmployerIdentificationNumber.
 */
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Collections.Generic;

namespace WeltaZo.Web.Core.Engine
{
    internal sealed class CarrierCodeConverter
    {

        private static Dictionary<String, IdentificationNumberType> lookup;

        static CarrierCodeConverter()
        {
            lookup = new Dictionary<string, IdentificationNumberType>();
            lookup.Add("E", IdentificationNumberType.FederalEmployerIdentificationNumber);
            lookup.Add("79", IdentificationNumberType.FederalEmployerIdentificationNumber);
            lookup.Add("4", IdentificationNumberType.DUNSNumber);
            lookup.Add("04", IdentificationNumberType.DUNSNumber);
        }

        public static IdentificationNumberType GetIdentificationNumberType(string code)
        {

            // A null code makes ContainsKey throw ArgumentNullException, while "e" or "004" miss
            // the table and fall through to the default below.
            if (lookup.ContainsKey(code))
            {
                return lookup[code];
            }
            return IdentificationNumberType.FederalEmployerIdentificationNumber;

        }


    }
}
