/*
 * Builds the input control for a ShipmentPageInputItem by switching on its FieldType. It passes
 * the item's field name and its required, read-only and bold flags to the chosen class. Each
 * length-limited alphanumeric and numeric type maps to one class, with the limit given as a
 * number. Any FieldType without a case gets a plain text control.
 */
using System;
using WeltaZo.Web.Management;

namespace WeltaZo.Web.Components.DomainControls
{
    public class DomainControlFactory
    {
        /// <summary>
        /// item is dereferenced with no null check.
        /// </summary>
        public static IDomainControl Create(ShipmentPageInputItem item)
        {
            switch (item.FieldType)
            {
                    // Text has its own case, although the default case builds the same control.
                    case DomainType.Text:
                    {
                        return new DomainControlText(item.Field, item.Required, item.Readonly, item.Bold);
                    }
                    // Address and money controls apply only the required check. Phone and email
                    // controls also check the format of the text.
                    case DomainType.TextAddress:
                    {
                        return new DomainControlTextAddress(item.Field, item.Required, item.Readonly, item.Bold);
                    }
                    case DomainType.TextPhone:
                    {
                        return new DomainControlTextPhone(item.Field, item.Required, item.Readonly, item.Bold);
                    }
                    case DomainType.TextEmail:
                    {
                        return new DomainControlTextEmail(item.Field, item.Required, item.Readonly, item.Bold);
                    }
                    case DomainType.TextMoney:
                    {
                        return new DomainControlTextMoney(item.Field, item.Required, item.Readonly, item.Bold);
                    }
                    // The AlphaNumeric types fix an exact length. AlphaNumeric4 accepts only
                    // values of exactly four letters or digits.
                    case DomainType.AlphaNumeric1:
                    {
                        return new DomainControlAlphaNumeric(item.Field, item.Required, item.Readonly, item.Bold, 1);
                    }
                    case DomainType.AlphaNumeric2:
                    {
                        return new DomainControlAlphaNumeric(item.Field, item.Required, item.Readonly, item.Bold, 2);
                    }
                    case DomainType.AlphaNumeric3:
                    {
                        return new DomainControlAlphaNumeric(item.Field, item.Required, item.Readonly, item.Bold, 3);
                    }
                    case DomainType.AlphaNumeric4:
                    {
                        return new DomainControlAlphaNumeric(item.Field, item.Required, item.Readonly, item.Bold, 4);
                    }
                    case DomainType.AlphaNumeric8:
                    {
                        return new DomainControlAlphaNumeric(item.Field, item.Required, item.Readonly, item.Bold, 8);
                    }
                    // Plain Numeric passes Int32.MaxValue. The numeric control treats its limit as
                    // a maximum, so any digit string passes here.
                    case DomainType.Numeric:
                    {
                        return new DomainControlNumeric(item.Field, item.Required, item.Readonly, item.Bold, Int32.MaxValue);
                    }
                    // Numeric1 to Numeric8 cap the number of digits. Shorter values pass, so
                    // Numeric4 accepts "12" as well as "1234". This differs from the alphanumeric
                    // types, which need an exact length.
                    case DomainType.Numeric1:
                    {
                        return new DomainControlNumeric(item.Field, item.Required, item.Readonly, item.Bold, 1);
                    }
                    case DomainType.Numeric2:
                    {
                        return new DomainControlNumeric(item.Field, item.Required, item.Readonly, item.Bold, 2);
                    }
                    case DomainType.Numeric3:
                    {
                        return new DomainControlNumeric(item.Field, item.Required, item.Readonly, item.Bold, 3);
                    }
                    case DomainType.Numeric4:
                    {
                        return new DomainControlNumeric(item.Field, item.Required, item.Readonly, item.Bold, 4);
                    }
                    case DomainType.Numeric8:
                    {
                        return new DomainControlNumeric(item.Field, item.Required, item.Readonly, item.Bold, 8);
                    }
                    // The date control accepts any text that DateTime.TryParse can read.
                    case DomainType.Date:
                    {
                        return new DomainControlDate(item.Field, item.Required, item.Readonly, item.Bold);
                    }
                    // Indicator gives a check box whose validation always passes.
                    case DomainType.Indicator:
                    {
                        return new DomainControlIndicator(item.Field, item.Required, item.Readonly, item.Bold);
                    }
                    // CustomList returns an empty drop-down that the caller has to fill.
                    case DomainType.CustomList:
                    {
                        return new DomainControlCustomList(item.Field, item.Required, item.Readonly, item.Bold);
                    }
                    // CountryList comes already filled with country names.
                    case DomainType.CountryList:
                    {
                        return new DomainControlCountryList(item.Field, item.Required, item.Readonly, item.Bold);
                    }
                // Any FieldType value without a case here falls back to free text rather than
                // throwing. A new DomainType added without a case therefore renders as a text box.
                default:
                    {
                        return new DomainControlText(item.Field, item.Required, item.Readonly, item.Bold);
                    }

            }
        }
    }
}
