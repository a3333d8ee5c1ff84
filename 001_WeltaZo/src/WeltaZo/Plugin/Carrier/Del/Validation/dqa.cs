using WeltaZo.Common;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DataObjects.AddressValidation;
using WeltaZo.Integration.DataObjects.Containers;
#endif
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Logging;
#endif
using WeltaZo.Integration.Resources;
using System;

namespace WeltaZo.Plugin.Carrier.Del.Validation
{
    using at;
    using Fz;
    using qg;

    /// <summary>
    /// The ready-by rules are registered only when context.rc is 0.
    /// </summary>
    class DelShipmentValidator : rh
    {
        public DelShipmentValidator(qZ context)
        {
            if (context.rc == 0)
            {
                base.Add(new qM
                {
                    qT = qE.qF,
                    qN = new Func<qZ, bool>(DelShipmentValidationRules.IsReadyByDayValid),
                    qW = MessageKeys.Exceptions.Validation.SpecialService.ReadyByDayIsNotValid


                });

                base.Add(new qM
                {
                    qT = qE.qF,
                    qN = new Func<qZ, bool>(DelShipmentValidationRules.IsReadyByDayNotInPast),
                    qW = MessageKeys.Exceptions.Validation.SpecialService.ReadyByDayIsInThePast
                });

                base.Add(new qM
                {
                    qT = qE.qF,
                    qN = new Func<qZ, bool>(DelShipmentValidationRules.IsReadyByTimeNotInPast),
                    qW = MessageKeys.Exceptions.Validation.SpecialService.ReadyByTimeIsInThePast

                });
            }
        }
    }

    internal sealed class DelShipmentValidationRules
    {

        private DelShipmentValidationRules()
        {
        }

        static DelShipmentValidationRules()
        {
        }


        /// <summary>
        /// Passes when there is no ready-by day; fails only when a non-empty day does not parse.
        /// </summary>
        public static bool IsReadyByDayValid(qZ context)
        {
            if (context == null || context.gE == null)
            {
                return true;
            }

          
            App.Shipping.Support.ShipmentReferenceLookup modifiersWrapper = new App.Shipping.Support.ShipmentReferenceLookup(context.gC);

            if (modifiersWrapper != null)
            {
                var pickUpReadyByTime = modifiersWrapper.FindByName("Pickup Ready By Time");
                if (pickUpReadyByTime != null && !string.IsNullOrEmpty(pickUpReadyByTime.SecondValue))
                {
                    if (!DateTime.TryParse(pickUpReadyByTime.SecondValue.Trim(), out _))
                    {
                        return false;
                    }
                }
            }

            return true;
        }


        //[ReadyByTime] must be set after 30 minutes ago
        public static bool IsReadyByTimeNotInPast(qZ context)
        {
            if (context == null || context.gE == null)
            {
                return true;
            }

            WeltaZo.Integration.Managers.Site siteSettings = at.dD.dK.eA(context.bX);

            TimeZoneInfo info = TimeZoneInfo.FindSystemTimeZoneById(siteSettings.TimeZone);

           
            App.Shipping.Support.ShipmentReferenceLookup modifiersWrapper = new App.Shipping.Support.ShipmentReferenceLookup(context.gC);

            if (modifiersWrapper != null)
            {
                var pickUpReadyByTime = modifiersWrapper.FindByName("Pickup Ready By Time");
                if (pickUpReadyByTime != null)
                {

                    if (string.IsNullOrEmpty(pickUpReadyByTime.SecondValue))
                    {
                        var addedMinutes = new TimeSpan(0, 30 * Convert.ToInt32(pickUpReadyByTime.OptionValue), 0);

                        // As when shipping, the half-hour count is read at the site zone's base
                        // offset, ignoring daylight saving.
                        var dateTime = new DateTimeOffset(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, addedMinutes.Hours, addedMinutes.Minutes, 0, info.BaseUtcOffset);

                        var diff = DateTime.Now - dateTime.LocalDateTime;

                        if (diff.TotalMinutes > 30)
                        {
                            return false;
                        }

                    }
                    else
                    {

                        var addedMinutes = new TimeSpan(0, 30 * Convert.ToInt32(pickUpReadyByTime.OptionValue), 0);

                        DateTime ready = App.Shipping.Support.ShipmentHelpers.fq(pickUpReadyByTime.SecondValue, DateTime.Now);
                        var readyByDateTimeOffset = new DateTimeOffset(ready.Year, ready.Month, ready.Day, addedMinutes.Hours,addedMinutes.Minutes, 0, info.BaseUtcOffset);

                        var diff = DateTime.Now - readyByDateTimeOffset.LocalDateTime;

                        if (diff.TotalMinutes > 30)
                        {
                            return false;
                        }


                    }
                }
            }



            return true;
        }




        /// <summary>
        /// Only the day is compared, so any time on today's date passes. The half-hour offset is
        /// added after truncating to the date and can push the day forward only when the count
        /// reaches 48 or more.
        /// </summary>
        public static bool IsReadyByDayNotInPast(qZ context)
        {
            if (context == null || context.gE == null)
            {
                return true;
            }


           
            App.Shipping.Support.ShipmentReferenceLookup modifiersWrapper = new App.Shipping.Support.ShipmentReferenceLookup(context.gC);

            if (modifiersWrapper != null)
            {
                var pickUpReadyByTime = modifiersWrapper.FindByName("Pickup Ready By Time");
                if (pickUpReadyByTime != null && !string.IsNullOrEmpty(pickUpReadyByTime.SecondValue))
                {
                    
                    var addedMinutes = new TimeSpan(0, 30 * Convert.ToInt32(pickUpReadyByTime.OptionValue), 0);

                    DateTime ready = string.IsNullOrEmpty(pickUpReadyByTime.SecondValue) ? DateTime.Now : App.Shipping.Support.ShipmentHelpers.fq(pickUpReadyByTime.SecondValue, DateTime.Now);
                    ready = ready.Date;

                    var readyByDateTime = ready.AddMinutes(addedMinutes.TotalMinutes);

                    if (readyByDateTime.Date < DateTime.Now.Date)
                    {
                        return false;
                    }

                }
            }


            return true;
        }
    }
}
