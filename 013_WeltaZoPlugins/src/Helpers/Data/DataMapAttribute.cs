/*
 * Attribute that maps a DTO property to the names it is written to by Fill (TargetFields) and read
 * from by Load (SourceField). Format selects the conversion used when writing the property out.
 */
using System;

namespace WeltaZo.Plugins.Helpers.Data
{
    public class DataMapAttribute : Attribute
    {
        public DataMapAttribute(string targetField, DataFormat dataFormat, string sourceField)
        {
            // Wraps a single target name in a one-element array, so the Fill paths always loop
            // over TargetFields.
            this.TargetFields = new string[] { targetField };
            this.Format = dataFormat;
            this.SourceField = sourceField;
        }

        public DataMapAttribute(string[] targetFields, DataFormat dataFormat, string sourceField)
        {
            this.TargetFields = targetFields;
            this.Format = dataFormat;
            this.SourceField = sourceField;
        }

        public string[] TargetFields { get; private set; }
        public DataFormat Format { get; private set; }
        public string SourceField { get; private set; }
    }
}
