using WeltaZo.Plugins.dsBaseClass;
using System;
using System.Data;
using System.Linq;

namespace WeltaZo.Plugins.Helpers
{
    /// <summary>
    /// Methods that facilitate setting data on the plugin context
    /// </summary>
    public class History
    {
        private History() { }

        /// <summary>
        /// <para> Given some empty plugin context and a package number, set the
        ///  plugin context properties to the data we have recorded in the history
        /// </para> 
        /// </summary>
        public static void SetPackageFields(dsBaseClass.dsBaseClass dsBase, int packageNumber)
        {
            var history = dsBase.ShipmentDataSet.ShipmentTable.FirstOrDefault(x => x.PackageNumber == packageNumber.ToString()
                                                                       && (x.Status == "SHIP" || x.Status == "HOLD" || x.Status == "CLOSE"));

            dsBase.CurrentPackage = packageNumber;

            // Set our returned context to the same data (if there is any):
            if (null != history)
            {
                // See if there is any tracking number data and reload it into 
                // the context if we found some:
                if (!history.IsTrackingNumberNull())
                {
                    dsBase.TrackingNumber = history.TrackingNumber;
                }
                else
                {
                    dsBase.TrackingNumber = string.Empty;
                }


                 if(!history.IsShipWeightNull())
                {
                    dsBase.ShipWeight = (decimal)history.ShipWeight;
                }

                if (!history.IsReferenceP1Null())
                {
                    dsBase.ReferenceP1 = history.ReferenceP1;
                }

                if (!history.IsReferenceP2Null())
                {
                    dsBase.ReferenceP2 = history.ReferenceP2;
                }

                // Now look up our special services and set our is unboxed flag if we
                // have one or more of the listed special services in our select list:
                var specialServices = dsBase.SpecialServicesDataSet.SpecialServicesTable
                                                  .AsEnumerable()
                                                  .Where(x => x.CurrentPackage == dsBase.CurrentPackage)
                                                  .Select(x => x.SpecialServiceName)
                                                  .ToList();
                if (specialServices.Count() > 0)
                {
                    string[] unboxedIndicatorSpecialServices = { "Additional Handling", "Unboxed Parcel", "Nonstandard Container" };
                    dsBase.IsUnboxed = specialServices.Select(x => x).Intersect(unboxedIndicatorSpecialServices, StringComparer.OrdinalIgnoreCase).Any();
                }
                else
                {
                    dsBase.IsUnboxed = false;
                }
            }
        }
    }
}
