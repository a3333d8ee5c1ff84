/*
 * Checks a requested special service against the definition configured for a site, carrier,
 * service code and accessorial name. The constructor loads that definition once through the cache
 * and copies the parameter list of its first option. Validate then checks the level, the active
 * flag, each supplied parameter's name and length, and that every required parameter is present.
 * It throws on the first failure. A missing definition makes Validate return false instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Core;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;
using System.Linq;
using System.Globalization;
using App.Shipping.Support;

namespace at
{
   internal class ValidatingSpecialService
   {
      private readonly SpecialService specialService;
      private readonly List<SpecialServiceParameter> parameters;

      public ValidatingSpecialService(string siteName, string carrierAbbreviation, string siteServiceCode, string accessorialName)
      {
         // The key combines all four values, so each combination is cached separately.
         var cacheKey = new AccessorialCacheKey(siteName, carrierAbbreviation, siteServiceCode, accessorialName);
         // LoadSpecialService runs only when the key is not cached; the result can be null, which
         // the checks below allow for.
         this.specialService = CacheAccessor.GetOrLoadOrDefault<SpecialService>(cacheKey, new CacheAccessor.Load<SpecialService>(this.LoadSpecialService));

         // A definition with no options or no parameters gets an empty list, so later FindIndex
         // and FindAll calls need no null checks.
         if (!HasParameters(this.specialService))
         {
            this.parameters = new List<SpecialServiceParameter>();
            return;
         }

         // Only the first option's parameters are used; they are copied into a new list rather
         // than used in place.
         this.parameters = new List<SpecialServiceParameter>(this.specialService.SpecialServiceOptions[0].SpecialServiceParameters);
      }

      public bool Validate(SpecialService item, SpecialServiceType level)
      {
         // Wraps the special service in a ReferenceValue so both overloads share one check.
         return Validate(new ReferenceValue(item), level);
      }

      public bool Validate(ReferenceValue item, SpecialServiceType level)
      {
         // No definition loaded means the item cannot be validated; this returns false rather than
         // throwing.
         if (this.specialService == null) return false;

         // The level must match the definition exactly, or an exception naming both levels is
         // thrown.
         if (this.specialService.SpecialServiceType != level)
            throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.SpecialServiceTypeIsNotValid, item.ServiceName, level, this.specialService.SpecialServiceType);

         if (!this.specialService.IsActive)
            throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotActive, "Special Service", item.ServiceName);

         if (HasParameters(item))
         {
            var amountParameter = item.Parameters.FirstOrDefault(x => x.Name == "Amount");
            // An Amount parameter (name matched exactly) that is empty or parses to zero is
            // removed from the item when the definition does not require it; e.g. "0.00" or "" is
            // removed and "5" is kept. This changes the caller's item.
            if (amountParameter != null && IsZeroAmount(amountParameter.Value, true) && !IsParameterRequired(this.specialService, "Amount"))
               item.Parameters.Remove(amountParameter);

            // Rechecked after that removal, so an item whose only parameter was a zero Amount
            // passes even when the definition has no parameters.
            if (HasParameters(item) && !HasParameters(this.specialService))
               throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, item.ServiceName);

            foreach (var parameter in item.Parameters)
            {
               // Names are matched ignoring case; a parameter the definition does not list throws
               // IsNotValid.
               int index = this.parameters.FindIndex(x => string.Compare(x.Name, parameter.Name, true) == 0);
               if (index < 0)
                  throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, string.Format("Special Service field  {0} ({1})", parameter.Description, parameter.Name));

               // The length limit applies only when MaximumLength is non-empty; it is read with
               // Convert.ToInt32, which throws FormatException on non-numeric text.
               if (!string.IsNullOrEmpty(this.parameters[index].MaximumLength) && parameter.Value.Length > Convert.ToInt32(this.parameters[index].MaximumLength))
                  throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.ExceedsMaxLength, string.Format("Special Service field {0} ({1})", parameter.Description, parameter.Name), this.parameters[index].MaximumLength);
            }
         }

         // Runs even when the item has no parameters, so a missing required parameter still
         // throws.
         var requiredParameters = this.parameters.FindAll(x => x.IsRequired);
         if (requiredParameters.Count > 0)
         {
            foreach (var requiredParameter in requiredParameters)
            {
               // A zero-length lookup result counts as a missing parameter.
               if (item.FindParameterByName(requiredParameter.Name).Length == 0)
                  throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, string.Format("Special Service field {0} ({1})", requiredParameter.Description, requiredParameter.Name));
            }
         }

         return true;
      }

      public bool ValidateShipmentLevel(SpecialService item)
      {
         // Passes the enum's default value as the shipment level.
         return Validate(item, default(SpecialServiceType));
      }

      public bool ValidatePackageLevel(SpecialService item)
      {
         return Validate(item, SpecialServiceType.Package);
      }

      public SpecialService GetSpecialService()
      {
         return this.specialService;
      }

      public void SetActive(bool isActive)
      {
         // Changes the active flag on the loaded definition object; does nothing when no
         // definition was loaded.
         if (this.specialService != null) this.specialService.IsActive = isActive;
      }

      private static bool HasParameters(ReferenceValue item)
      {
         // A null item counts as having no parameters.
         return item != null && item.Parameters.Count > 0;
      }

      private static bool HasParameters(SpecialService item)
      {
         return item != null
                && item.SpecialServiceOptions != null
                && item.SpecialServiceOptions.Length != 0
                && item.SpecialServiceOptions[0].SpecialServiceParameters != null
                && item.SpecialServiceOptions[0].SpecialServiceParameters.Length != 0;
      }

      private static bool IsParameterRequired(SpecialService item, string parameterName)
      {
         if (!string.IsNullOrEmpty(parameterName) && HasParameters(item))
         {
            // The name is compared ignoring case; an unknown name, or a definition without
            // parameters, counts as not required.
            var parameter = item.SpecialServiceOptions[0].SpecialServiceParameters.FirstOrDefault(x => string.Compare(x.Name, parameterName, true) == 0);
            if (parameter != null) return parameter.IsRequired;
         }

         return false;
      }

      /// <summary>
      /// Parses with the current culture and allows whitespace, signs, a decimal point, thousands
      /// separators and a currency symbol, e.g. " -0.00 " gives true. Empty or unparsable text
      /// returns the flag.
      /// </summary>
      private static bool IsZeroAmount(string value, bool emptyOrNullIsZero)
      {
         decimal amount;
         var styles = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign
                      | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowCurrencySymbol;

         if (!string.IsNullOrEmpty(value) && decimal.TryParse(value, styles, CultureInfo.CurrentCulture.NumberFormat, out amount))
            return amount == decimal.Zero;

         return emptyOrNullIsZero;
      }

      private SpecialService LoadSpecialService(CacheKey key)
      {
         var cacheKey = key as AccessorialCacheKey;
         // The loader is only meant for AccessorialCacheKey; any other key type throws
         // InvalidCastException.
         if (cacheKey == null) throw new InvalidCastException("CacheKey is not a valid ShippingAccessorialCacheKey");

         // The carrier service is resolved from the site name and site service code; the key's
         // carrier abbreviation is not passed to this load.
         return WeltaZo.Integration.Resources.BusinessLogicLayers.SpecialServiceGateway.GetSpecialService(Fz.CarrierServiceInfo.GetCarrierService(cacheKey.SiteName, cacheKey.SiteServiceCode), cacheKey.SiteName, cacheKey.SiteServiceCode, cacheKey.AccessorialName);
      }
   }
}
