/*
 * Decides whether two report identifiers name the same report. It compares name (ignoring case),
 * type, group and carrier, where a missing carrier counts as AnyCarrier. ReportHelper.Find relies
 * on it to locate plugins.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Components
{
    public class ReportIdentifierComparer : IEqualityComparer<ReportIdentifier>
    {
        public bool Equals(ReportIdentifier x, ReportIdentifier y)
        {
            if (x == null || y == null) { return false; }

            // A null on either side counts as unequal, even when both are null.
            if (x.Name.Equals(y.Name, StringComparison.InvariantCultureIgnoreCase) &&
                x.ReportType.Equals(y.ReportType) &&
                x.ReportGroup.Equals(y.ReportGroup) &&
                ReportHelper.CarrierAbbreviationOrAny(x).Equals(ReportHelper.CarrierAbbreviationOrAny(y))) { return true; }

            return false;
        }

        public int GetHashCode(ReportIdentifier obj)
        {
            if (obj == null) { throw new ArgumentNullException(); }
            return obj.Name.GetHashCode() ^
                   obj.ReportType.GetHashCode() ^
                   obj.ReportGroup.GetHashCode() ^
                   ReportHelper.CarrierAbbreviationOrAny(obj).GetHashCode();
        }
    }
}
