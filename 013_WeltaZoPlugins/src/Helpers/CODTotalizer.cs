/*
 * Picks a cash-on-delivery amount for the current package according to a TotalizeOption. It first
 * finds the package row for dsBase.CurrentPackage whose status is SHIP or HOLD, then each option
 * returns a published, negotiated or alternate rate, either alone or with handling and surcharge
 * amounts. Shipment-level additions, such as ShipmentHandlingCharge and the SpmtSS rates, join the
 * total only while AllPackagesShipped is true. The overload marked obsolete builds the total from
 * the option's description text instead, reading columns of the first package row.
 */
using System;
using System.Globalization;
using System.Linq;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Plugins.Helpers
{
    public class CODTotalizer: ITotalizer
    {
        public virtual decimal GetTotal(dsBaseClass.dsBaseClass dsBase, TotalizeOption option)
        {
            // CurrentPackage is turned into a string and compared exactly, while Status is
            // compared ignoring case, so "ship" or "Hold" also match. If several rows match, the
            // first one wins.
            var package = dsBase.PackageDataSet.PackageTable.FirstOrDefault(x => 
                x.PackageNumber == dsBase.CurrentPackage.ToString() &&
                (string.Compare(x.Status, "SHIP", true) == 0 ||
                string.Compare(x.Status, "HOLD", true) == 0));

            // With no matching row every option yields zero, even Type5 and Type9, which do not
            // read the row itself.
            if (package == null)
                return decimal.Zero;

            switch (option)
            {
                //No COD
                case TotalizeOption.Type1:
                    return decimal.Zero;

                //Package Charge (SSR)
                case TotalizeOption.Type2:
                    return package.ShipPubRate;

                //Package Charge (SSR) + Package Handling
                case TotalizeOption.Type3:
                    {
                        decimal value = package.ShipPubRate + package.PackageHandlingCharge;
                        // Example: ShipPubRate 10 and PackageHandlingCharge 2 give 12, which
                        // becomes 17 with a ShipmentHandlingCharge of 5 once AllPackagesShipped is
                        // true.
                        if (dsBase.AllPackagesShipped)
                        {
                            value += dsBase.ShipmentHandlingCharge;
                        }
                        return value;
                    }

                //Package Charge (SSR) + carrier charges(SSR + Discounts)
                case TotalizeOption.Type4:
                    {
                        decimal value = package.ShipPubRate + package.PkgSSPubRate;
                        if (dsBase.AllPackagesShipped)
                        {
                            value += package.SpmtSSPubRate;
                        }
                        return value;
                    }


                //Shipment Charges
                case TotalizeOption.Type5:
                    // Returns the amount kept on dsBase for the whole set of packages rather than
                    // a field of the found row, but it is still reached only when that row exists.
                    return dsBase.PackageTotalPubAmount;

                //Package Charge (Neg.)
                case TotalizeOption.Type6:
                    return package.ShipNegRate;

                //Package Charge (Neg.) + Package Handling
                case TotalizeOption.Type7:
                    {
                        decimal value = package.ShipNegRate + package.PackageHandlingCharge;
                        if (dsBase.AllPackagesShipped)
                        {
                            value += dsBase.ShipmentHandlingCharge;
                        }
                        return value;
                    }

                //Package Charge (Neg.) + carrier charges(negotiated + Discounts)
                case TotalizeOption.Type8:
                    {
                        decimal value = package.ShipNegRate + package.PkgSSNegRate;
                        if (dsBase.AllPackagesShipped)
                        {
                            value += package.SpmtSSNegRate;
                        }
                        return value;
                    }


                //Shipment Charges
                case TotalizeOption.Type9:
                    return dsBase.PackageTotalNegAmount;

                // Type10 to Type13 repeat the pattern of Type2, Type3, Type6 and Type7, using the
                // alternate rates AltShipPubRate and AltShipNegRate.
                case TotalizeOption.Type10:
                    return package.AltShipPubRate;                    

                case TotalizeOption.Type11:
                    if (dsBase.AllPackagesShipped)
                    {
                        return package.AltShipPubRate + package.PackageHandlingCharge + dsBase.ShipmentHandlingCharge;
                    }
                    else
                    {
                        return package.AltShipPubRate + package.PackageHandlingCharge;
                    }

                case TotalizeOption.Type12:
                    return package.AltShipNegRate;

                case TotalizeOption.Type13:
                    if (dsBase.AllPackagesShipped)
                    {
                        return package.AltShipNegRate + package.PackageHandlingCharge + dsBase.ShipmentHandlingCharge;
                    }
                    else
                    {
                        return package.AltShipNegRate + package.PackageHandlingCharge;
                    }
                    
                // Any other option value gives zero instead of throwing.
                default:
                    return decimal.Zero;
            }
        }

        /// <summary>
        /// The true flag makes any call to this overload a compile error.
        /// </summary>
        [Obsolete("Use GetTotal(dsBase, option)", true)]
        public virtual decimal GetTotal(PackageDataSet pkgDS, TotalizeOption option)
        {
            // Only the first row is read, so the table needs at least one row.
            var getTotalValue = pkgDS.PackageTable[0];

            decimal resultValue = decimal.Zero;

            // Example: a description "A + B" splits into "A " and " B"; each piece is trimmed and
            // used as a column name of the row, and the values are summed. The token "Amount" is
            // skipped.
            string[] getTotalStr = EnumUtils.StringValueOf(option).Split('+');
            foreach (string s in getTotalStr)
            {
                //this option should not be included
                if (s.Trim().Equals("Amount") == false)
                {
                    resultValue += MakeDecimalOrZero(getTotalValue[s.Trim()]);
                }
            }

            return resultValue;
        }

        /// <summary>
        /// Null and DBNull count as zero. Other values are rendered with ToString and parsed in the
        /// current culture with NumberStyles.Any, so currency symbols and group separators are
        /// accepted. Text that cannot be parsed also gives zero.
        /// </summary>
        private static decimal MakeDecimalOrZero(object value)
        {
            //object to decimal has strong system dependency
            if (value == null || value == DBNull.Value)
            {
                return decimal.Zero;
            }

            decimal temp;
            if (decimal.TryParse(value.ToString(), NumberStyles.Any,
                CultureInfo.CurrentCulture, out temp) == true)
            {
                return temp;
            }

            return decimal.Zero;
        }
    }
}
