/*
 * Works out a handling charge from a HandlingChargeSetting whose Level and Type strings name enum
 * members and whose Amount string holds a fixed sum or a percentage. Shipment-level charges apply
 * only while AllPackagesShipped is true. Their percentage base comes from the first shipment row,
 * or, with useAltRate, from alternate rates summed over the SHIP package rows. Package-level
 * charges use rate properties on dsBase. GetTotalFixed stores a fixed amount on dsBase instead,
 * where CODTotalizer later adds ShipmentHandlingCharge to its totals.
 */
using System;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Settings;

namespace WeltaZo.Plugins.Helpers
{
    public class HandlingChargeTotalizer
    {
        public virtual decimal GetHandlingCharge(dsBaseClass.dsBaseClass dsBase, HandlingChargeSetting setting)
        {
            return GetHandlingCharge(dsBase, setting, false);
        }

        public virtual decimal GetHandlingCharge(dsBaseClass.dsBaseClass dsBase, HandlingChargeSetting setting, bool useAltRate)
        {
            // A null argument or an empty Level or Type gives zero. A non-empty name that is not
            // an enum member reaches the parse methods and throws.
            if (dsBase == null || setting == null)
                return decimal.Zero;

            if (string.IsNullOrEmpty(setting.Level))
                return decimal.Zero;

            if (string.IsNullOrEmpty(setting.Type))
                return decimal.Zero;

            var levelOption = ParseHandlingChargeLevel(setting.Level);
            var typeOption = ParseHandlingChargeType(setting.Type);
            // Example: Amount "15" with FreightPercentage at shipment level and a TotalShipPubRate
            // of 200 gives 200 × 0.15 = 30.
            var amount = MakeAmount(setting.Amount);

            //Handling Charge applys to the shipment            
            if (levelOption == HandlingChargeLeveloption.Shipment)
            {
                //shipment handling charge can only be applyied when
                //all packages are marked as ship status
                if (!dsBase.AllPackagesShipped)
                    return decimal.Zero;

                //0 for "Fixed"
                if (typeOption == HandlingChargeTypeOption.Fixed)
                {
                    return amount;
                }

                //1 for "Freight %"
                else if(typeOption == HandlingChargeTypeOption.FreightPercentage)
                {
                    if (useAltRate)
                    {
                        // Sums AltPubRate over package rows whose Status is SHIP, instead of using
                        // the shipment row's total.
                        return (decimal)dsBase.PackageDataSet.PackageTable.Compute("Sum(AltPubRate)", "Status='SHIP'") * (amount / 100);
                    }

                    return dsBase.ShipmentDataSet.ShipmentTable[0].TotalShipPubRate * (amount / 100);
                }
                
                //2 for "Freight % (negotiated)"
                else if (typeOption == HandlingChargeTypeOption.FreightPercentageNegotiated)
                {
                    if (useAltRate)
                    {
                        return (decimal)dsBase.PackageDataSet.PackageTable.Compute("Sum(AltNegRate)", "Status='SHIP'") * (amount / 100);
                    }

                    return dsBase.ShipmentDataSet.ShipmentTable[0].TotalShipNegRate * (amount / 100);
                }
                
                //3 for "Total %"
                else if (typeOption == HandlingChargeTypeOption.TotalPercentage)
                {
                    if (useAltRate)
                    {
                        //Note:  The grand Amount in the shipment table is default set to 0.
                        //       So for now can only calculate on the freightAmount.
                        return (decimal)dsBase.PackageDataSet.PackageTable.Compute("Sum(AltPubRate)", "Status='SHIP'") * (amount / 100);
                    }

                    // Without the alternate rate, Total % uses the grand total, so it differs from
                    // Freight %.
                    return dsBase.ShipmentDataSet.ShipmentTable[0].GrandTotalPubRate * (amount / 100);
                }

                //4 for "Total % (negotiated)"
                else if (typeOption == HandlingChargeTypeOption.TotalPercentageNegotiated)
                {
                    if (useAltRate)
                    {
                        //Note:  The grand Amount in the shipment table is default set to 0.
                        //       So for now can only calculate on the freightAmount.
                        return (decimal)dsBase.PackageDataSet.PackageTable.Compute("Sum(AltNegRate)", "Status='SHIP'") * (amount / 100);
                    }
                    
                    return dsBase.ShipmentDataSet.ShipmentTable[0].GrandTotalNegRate * (amount / 100);
                }
            }
            //Handling Charge applys to the package
            if (levelOption == HandlingChargeLeveloption.Package)
            {
                //package handling charge doesn't require all packages to be ship status first

                //0 for "Fixed"
                if (typeOption == HandlingChargeTypeOption.Fixed)
                {
                    return amount;
                }

                //1 for "Freight %"
                else if (typeOption == HandlingChargeTypeOption.FreightPercentage)
                {
                    if (useAltRate)
                    {
                        // The rate properties read here belong to dsBase, not to a package row,
                        // and no AllPackagesShipped check applies.
                        return dsBase.AltPubRate * (amount / 100);
                    }
                    
                    return dsBase.PubRate * (amount / 100);
                }
                
                //2 for "Freight % (negotiated)"
                else if (typeOption == HandlingChargeTypeOption.FreightPercentageNegotiated)
                {
                    if (useAltRate)
                    {
                        return dsBase.AltNegRate * (amount / 100);
                    }

                    return dsBase.NegRate * (amount / 100);
                }
                
                //3 for "Total %"
                else if (typeOption == HandlingChargeTypeOption.TotalPercentage)
                {
                    if (useAltRate)
                    {
                        // With useAltRate, Total % uses the same base as Freight %, namely
                        // AltPubRate alone.
                        return dsBase.AltPubRate * (amount / 100);
                    }

                    // Example: PubRate 40, SSPubRate 10 and Amount "5" give 50 × 0.05 = 2.5.
                    return (dsBase.PubRate + dsBase.SSPubRate) * (amount / 100);                    
                }

                //4 for "Total % (negotiated)"
                else if (typeOption == HandlingChargeTypeOption.TotalPercentageNegotiated)
                {
                    if (useAltRate)
                    {
                        return dsBase.AltNegRate * (amount / 100);
                    }

                    return (dsBase.NegRate + dsBase.SSNegRate) * (amount / 100);
                }
            }

            // Reached for any level and type pair not handled above.
            return decimal.Zero;
        }

        /// <summary>
        /// Only the Fixed type writes anything, and then to whichever of PackageHandlingCharge or
        /// ShipmentHandlingCharge the level names. Other types leave both untouched. Enum.Parse
        /// here throws for unknown names and, unlike the parse helpers below, also accepts numeric
        /// strings.
        /// </summary>
        public virtual void GetTotalFixed(dsBaseClass.dsBaseClass dsBase, string levelOption, string typeOption, decimal amount)
        {
            //HandlingCharge Type will only calculate Fixed amount
            if (HandlingChargeTypeOption.Fixed.Equals(
                (HandlingChargeTypeOption)Enum.Parse(typeof(HandlingChargeTypeOption), typeOption)))
            {
                //package level
                if (HandlingChargeLeveloption.Package.Equals(
                    (HandlingChargeLeveloption)Enum.Parse(typeof(HandlingChargeLeveloption), levelOption)))
                {
                    dsBase.PackageHandlingCharge = amount;
                }

                //shipment level
                if (HandlingChargeLeveloption.Shipment.Equals(
                    (HandlingChargeLeveloption)Enum.Parse(typeof(HandlingChargeLeveloption), levelOption)))
                {
                    dsBase.ShipmentHandlingCharge = amount;
                }
            }
        }

        public static HandlingChargeLeveloption ParseHandlingChargeLevel(string handlingChargeLevel)
        {
            // IsDefined with a string checks exact, case-sensitive member names, so "package" or
            // "0" is rejected with an ArgumentException.
            if (Enum.IsDefined(typeof(HandlingChargeLeveloption), handlingChargeLevel))
            {
                return (HandlingChargeLeveloption)Enum.Parse(typeof(HandlingChargeLeveloption), handlingChargeLevel);
            }
            else
                throw new ArgumentException("Handling charge level is not a handling charge option");
        }

        public static HandlingChargeTypeOption ParseHandlingChargeType(string handlingChargeType)
        {
            if (Enum.IsDefined(typeof(HandlingChargeTypeOption), handlingChargeType))
            {
                return (HandlingChargeTypeOption)Enum.Parse(typeof(HandlingChargeTypeOption), handlingChargeType);
            }
            else
                throw new ArgumentException("Handling charge type is not a handling charge option");
        }

        private static decimal MakeAmount(string amount)
        {
            decimal temp;
            // Parses in the current culture with the default number style. Null or unparsable text
            // gives zero, so a bad Amount yields no charge rather than an error.
            if (decimal.TryParse(amount, out temp) == true)
            {
                return temp;
            }

            return decimal.Zero;
        }
    }
}
