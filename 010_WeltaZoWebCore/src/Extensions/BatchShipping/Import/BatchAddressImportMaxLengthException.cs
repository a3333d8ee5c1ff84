/*
 * Raised when an imported address field is longer than allowed. It carries the field name, the
 * limit and the row number both in its message and as settable properties, and it is marked
 * serializable.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Web.Core.Extensions.BatchShipping.Import
{
    [Serializable]
    public class BatchAddressImportMaxLengthException : Exception, ISerializable
    {
        public BatchAddressImportMaxLengthException(string forField, int max, int row) : base(string.Format(messageFormat, forField, max, row))
        {
            Field = forField;
            MaxLength = max;
            RowNumber = row;
        }

        public BatchAddressImportMaxLengthException(string forField, int max, int row, System.Exception innerException) :
            base(string.Format(messageFormat, forField, max, row), innerException)
        {
            Field = forField;
            MaxLength = max;
            RowNumber = row;
        }

  
        /// <summary>
        /// Restores only the base Exception data, since Field, MaxLength and RowNumber are neither
        /// written nor read here. After deserialization they come back as null and 0.
        /// </summary>
        protected BatchAddressImportMaxLengthException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// For example, field "Zip" with max 10 on row 4 gives "Address field Zip exceeds max
        /// length 10 row number: 4".
        /// </summary>
        protected static readonly string messageFormat = "Address field {0} exceeds max length {1} row number: {2}";
        
        public string Field { get; set; }

        public int MaxLength { get; set; }

        public int RowNumber { get; set; }
    }
}
