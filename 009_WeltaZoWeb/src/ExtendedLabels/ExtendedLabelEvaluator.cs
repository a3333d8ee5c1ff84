/*
 * Picks the first ExtendedLabel whose condition matches a record, for either a dsBaseClass or a
 * BatchOrderRow. Each GetLabel overload walks the labels in order and hands each one to the
 * matching IsLabelConditionMet overload. That overload maps ConditionWhen to one record field by
 * case-insensitive name and compares ConditionValue to that field, also ignoring case. The
 * BatchOrderRow path trims field values through FormatValue first, while the dsBaseClass path
 * compares them as stored.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Web.Batch;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Web.ExtendedLabels
{
    public sealed class ExtendedLabelEvaluator
    {
        static ExtendedLabelEvaluator() { }

        /// <summary>
        /// Private so that no instance is made; everything is reached through the static members.
        /// </summary>
        private ExtendedLabelEvaluator() { }

        /// <summary>
        /// List order sets priority: the first label that matches wins even if later ones match
        /// too, and null comes back when none matches or the list is empty.
        /// </summary>
        public static ExtendedLabel GetLabel(List<ExtendedLabel> labels, dsBaseClass dsBase)
        {
            foreach (var label in labels)
            {
                if (IsLabelConditionMet(label, dsBase))
                    return label;
            }

            return null;
        }

        public static ExtendedLabel GetLabel(IEnumerable<ExtendedLabel> labels, BatchOrderRow batchRow)
        {
            // A null label sequence or a null row yields null rather than an exception, the same
            // result as no match.
            if (labels == null) return null;
            if (batchRow == null) return null;

            foreach (var label in labels)
            {
                if (IsLabelConditionMet(label, batchRow))
                    return label;
            }

            return null;
        }

        /// <summary>
        /// ConditionWhen is tested against nine fixed field names in turn. The first name that
        /// equals it decides the result, and a name outside the set gives false. Field values are
        /// compared untrimmed, so ConditionValue "SOLMEREN" does not match a FromCompany of "
        /// SOLMEREN". A null field never matches, since Equals with a null argument returns false.
        /// </summary>
        static bool IsLabelConditionMet(ExtendedLabel label, dsBaseClass dsBase)
        {           
            if (label.ConditionWhen.Equals("From Company", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(dsBase.FromCompany, StringComparison.OrdinalIgnoreCase);

            if (label.ConditionWhen.Equals("From Reference", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(dsBase.FromReference, StringComparison.OrdinalIgnoreCase);

            if (label.ConditionWhen.Equals("Ship To Reference", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(dsBase.ShipToReference, StringComparison.OrdinalIgnoreCase);
            
            if (label.ConditionWhen.Equals("Reference S1", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(dsBase.ReferenceS1, StringComparison.OrdinalIgnoreCase);
            
            if (label.ConditionWhen.Equals("Reference S2", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(dsBase.ReferenceS2, StringComparison.OrdinalIgnoreCase);
            
            if (label.ConditionWhen.Equals("Reference S3", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(dsBase.ReferenceS3, StringComparison.OrdinalIgnoreCase);
            
            if (label.ConditionWhen.Equals("Reference S4", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(dsBase.ReferenceS4, StringComparison.OrdinalIgnoreCase);
            
            if (label.ConditionWhen.Equals("Product Code", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(dsBase.ProductCode, StringComparison.OrdinalIgnoreCase);
            
            // The name "Customer Preference Code" reads the CustomerPreference field here and
            // PreferenceCode in the BatchOrderRow overload.
            if (label.ConditionWhen.Equals("Customer Preference Code", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(dsBase.CustomerPreference, StringComparison.OrdinalIgnoreCase);

            return false;

        }

        /// <summary>
        /// Uses the same name-to-field mapping as the dsBaseClass overload, but each field passes
        /// through FormatValue first. ConditionValue "solmeren" matches a FromCompany of "
        /// SOLMEREN " because trimming gives "SOLMEREN" and the comparison ignores case. A null or
        /// blank field becomes empty, so it matches only a label whose ConditionValue is empty.
        /// </summary>
        static bool IsLabelConditionMet(ExtendedLabel label, BatchOrderRow batchRow)
        {
            if (label.ConditionWhen.Equals("From Company", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(FormatValue(batchRow.FromCompany), StringComparison.OrdinalIgnoreCase);

            if (label.ConditionWhen.Equals("From Reference", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(FormatValue(batchRow.FromReference), StringComparison.OrdinalIgnoreCase);

            if (label.ConditionWhen.Equals("Ship To Reference", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(FormatValue(batchRow.ShipToReference), StringComparison.OrdinalIgnoreCase);

            if (label.ConditionWhen.Equals("Reference S1", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(FormatValue(batchRow.ReferenceS1), StringComparison.OrdinalIgnoreCase);

            if (label.ConditionWhen.Equals("Reference S2", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(FormatValue(batchRow.ReferenceS2), StringComparison.OrdinalIgnoreCase);

            if (label.ConditionWhen.Equals("Reference S3", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(FormatValue(batchRow.ReferenceS3), StringComparison.OrdinalIgnoreCase);
            
            if (label.ConditionWhen.Equals("Reference S4", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(FormatValue(batchRow.ReferenceS4), StringComparison.OrdinalIgnoreCase);
            
            if (label.ConditionWhen.Equals("Product Code", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(FormatValue(batchRow.ProductCode), StringComparison.OrdinalIgnoreCase);
            
            if (label.ConditionWhen.Equals("Customer Preference Code", StringComparison.OrdinalIgnoreCase))
                return label.ConditionValue.Equals(FormatValue(batchRow.PreferenceCode), StringComparison.OrdinalIgnoreCase);

            return false;

        }

        /// <summary>
        /// Null or whitespace-only input becomes empty; anything else is trimmed, e.g. "  SOLMEREN "
        /// becomes "SOLMEREN".
        /// </summary>
        static string FormatValue(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return string.Empty;            

            return value.Trim();
        }
    }
}
