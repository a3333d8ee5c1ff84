using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.DailyPickup;
using WeltaZo.Web.DailyPickup;
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Web.Support;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// Applies a site's daily pickup cutoff to the first package of a non rate-shop shipment, or
    /// hands off to the custom plugin when the configured action says so.
    /// </summary>
    public class DailyPickupPluginControler
    {
        private IDailyPickupPlugin customPlugin;
        public DailyPickupPluginControler(IDailyPickupPlugin customPlugin)
        {
            this.customPlugin = customPlugin;
        }
        /// <summary>
        /// result is true only when the lookup changed something the caller should see: a note was
        /// added, the ship date moved, or the plugin changed the requested service.
        /// </summary>
        public dsBaseClass On_Lookup(dsBaseClass dsBase, IEnumerable<PickupTimeSetting> settings, out bool result)
        {
            try
            {
                result = false;

                if (!dsBase.IsFirstPackage)
                {
                    //Do not process again for other packages in a multi piece shipment
                    return dsBase;
                }

                if (!String.IsNullOrEmpty(dsBase.RateShopGroup))
                {
                    return dsBase;
                }
                // The settings argument is always replaced by the cached per-site list, so the
                // passed-in value is never read.
                settings = CacheManager.Get(new CacheKey(new string[] { "DailyPickupSettings", dsBase.SiteName }), x => DailyPickupHelper.GetAllPickupTimes(dsBase.SiteName));

                if (settings == null || settings.Count() == 0)
                {
                    //If no settings exists no need for any processing
                    return dsBase;
                }

                // Parsing uses the current culture; line 81 writes the date back with the same
                // culture's default format.
                DateTime shipDate = DateTime.Parse(dsBase.ShipDate);

                // Only today or past ship dates are checked against the cutoff; a past date is
                // treated like today.
                if (shipDate.Date > DateTime.Now.Date)
                {
                    //Ship Date is in the future in no need for any processing
                    return dsBase;
                }

                //Determine the service type of the current package
                PickupTimeSetting.ServiceGroup serviceType = CarrierServiceTypeEvaluator.GetServiceType(dsBase);

                //Locate the suitable setting for the current request group, if any
                PickupTimeSetting setting = PickupTimeEvaluator.GetSettingOfService(settings, dsBase.CarrierAbbrev, serviceType);

                if (setting == null)
                {
                    //Carrier/ Service Type is not setup for Daily Pickup. hence no need for any processing
                    return dsBase;
                }

                //Check whether Package Date is past the configured time. 
                if (PickupTimeEvaluator.IsPastPickupTime(setting, shipDate))
                {
                    //Read the configured action for the Day of Week of Current Ship Date
                    PickupTimeSetting.Action action = PickupTimeEvaluator.GetAction(setting, shipDate.DayOfWeek);

                    if (action == PickupTimeSetting.Action.ShowMsg)
                    {
                        dsBase.ShippingNotes.Add(new ShippingNote{Title = "Daily Pickup Time", Message = "Pickup Time Exceeded", ShippingNoteType = ShippingNoteType.Caution});
                        result = true;
                    }
                    if (action == PickupTimeSetting.Action.ApplyNextDayShipDate)
                    {
                        // The future ship date replaces the time as well as the date, because the
                        // whole DateTime is written back as a string.
                        DateTime shipDateTime = PickupTimeEvaluator.GetFutureShipDate(setting, shipDate);
                        dsBase.ShipDate = shipDateTime.ToString();
                        dsBase.ShippingNotes.Add(new ShippingNote{Title = "Daily Pickup Time", Message = "Future Ship Applied", ShippingNoteType = ShippingNoteType.Info});
                        result = true;
                    }
                    if (action == PickupTimeSetting.Action.UseCustomPlugin)
                    {
                        var existingServiceCode = dsBase.RequestedService;
                        var response = customPlugin.On_Lookup(dsBase, settings);
                        // Throws if RequestedService was null before the plugin ran; the catch
                        // below wraps that like any other failure.
                        if (! existingServiceCode.Equals(response.RequestedService, StringComparison.InvariantCultureIgnoreCase))
                        {
                            result = true;
                        }
                        // The plugin's response is returned instead of dsBase, so any object it
                        // swaps in becomes the caller's package.
                        return response;
                    }
                }

                //Do nothing if none of the conditions match
                return dsBase;
            }
            catch (Exception e)
            {
                // Every failure, including a bad ShipDate string, is rethrown with site, order,
                // shipment and package for tracing.
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber,dsBase.CurrentPackage.ToString(),TransactionExceptionSourceType.DailyPickupPlugin, "On_Lookup", e);
            }
        }
        /// <summary>
        /// Same checks as On_Lookup, but it reports no result flag, so notes and date changes are
        /// applied without a change signal.
        /// </summary>
        public dsBaseClass On_Ship(dsBaseClass dsBase, IEnumerable<PickupTimeSetting> settings)
        {
            try
            {
                if (!dsBase.IsFirstPackage)
                {
                    //Do not process again for other packages in a multi piece shipment
                    return dsBase;
                }
                if (!String.IsNullOrEmpty(dsBase.RateShopGroup))
                {
                    return dsBase;
                }
                settings = CacheManager.Get(new CacheKey(new string[] { "DailyPickupSettings", dsBase.SiteName }), x => DailyPickupHelper.GetAllPickupTimes(dsBase.SiteName));

                if (settings == null || settings.Count() == 0)
                {
                    //If no settings exists no need for any processing
                    return dsBase;
                }

                DateTime shipDate = DateTime.Parse(dsBase.ShipDate);

                if (shipDate.Date > DateTime.Now.Date)
                {
                    //Ship Date is in the future in no need for any processing
                    return dsBase;
                }

                //Determine the service type of the current package
                PickupTimeSetting.ServiceGroup serviceType = CarrierServiceTypeEvaluator.GetServiceType(dsBase);

                //Locate the suitable setting for the current request group, if any
                PickupTimeSetting setting = PickupTimeEvaluator.GetSettingOfService(settings, dsBase.CarrierAbbrev, serviceType);

                if (setting == null)
                {
                    //Carrier/ Service Type is not setup for Daily Pickup. hence no need for any processing
                    return dsBase;
                }

                //Check whether Package Date is past the configured time. 
                if (PickupTimeEvaluator.IsPastPickupTime(setting, shipDate))
                {
                    //Read the configured action for the Day of Week of Current Ship Date
                    PickupTimeSetting.Action action = PickupTimeEvaluator.GetAction(setting, shipDate.DayOfWeek);

                    if (action == PickupTimeSetting.Action.ShowMsg)
                    {
                        dsBase.ShippingNotes.Add(new ShippingNote{Title = "Daily Pickup Time", Message = "Pickup Time Exceeded", ShippingNoteType = ShippingNoteType.Caution});
                    }
                    if (action == PickupTimeSetting.Action.ApplyNextDayShipDate)
                    {
                        DateTime shipDateTime = PickupTimeEvaluator.GetFutureShipDate(setting, shipDate);
                        dsBase.ShipDate = shipDateTime.ToString();
                        dsBase.ShippingNotes.Add(new ShippingNote{Title = "Daily Pickup Time", Message = "Future Ship Applied", ShippingNoteType = ShippingNoteType.Info});
                    }
                    if (action == PickupTimeSetting.Action.UseCustomPlugin)
                    {
                        // The custom plugin gets the cached settings, not the ones the caller
                        // passed in.
                        return customPlugin.On_Ship(dsBase, settings);
                    }
                }

                //Do nothing if none of the conditions match
                return dsBase;
            }
            catch (Exception e)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber,dsBase.CurrentPackage.ToString(),TransactionExceptionSourceType.DailyPickupPlugin, "On_Ship", e);
            }
        }        
    }
}
