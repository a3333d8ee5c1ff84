using System;

namespace WeltaZo.Web.Core.Extensions.BatchShipping
{
    /// <summary>
    /// Describes how fields in a batch address import file are located. Instances sort by
    /// FormatName.
    /// </summary>
    public class BatchAddressFormat: IComparable
    {
        public int ID { get; set; }

        public string FormatName { get; set; }

        public FormatType FormatType { get; set; }

        public bool HasHeader { get; set; }

        public BatchMode BatchMode { get; set; }

        public ShipToCustomer ShipToCustomer { get; set; }

        public ShipToCompany ShipToCompany { get; set; }

        public ShipToContact ShipToContact { get; set; }

        public ShipToAddress1 ShipToAddress1 { get; set; }

        public ShipToAddress2 ShipToAddress2 { get; set; }

        public ShipToAddress3 ShipToAddress3 { get; set; }

        public ShipToCity ShipToCity { get; set; }

        public ShipToState ShipToState { get; set; }

        public ShipToZip ShipToZip { get; set; }

        public ShipToPhone ShipToPhone { get; set; }

        public ShipToReference ShipToReference { get; set; }

        public ShipToCountry ShipToCountry { get; set; }

        public ShipToEmail ShipToEmail { get; set; }

        public InternalShipmentNumber InternalShipmentNumber { get; set; }

        public ProductCode ProductCode { get; set; }

        public ReferenceS1 ReferenceS1 { get; set; }

        public ReferenceS2 ReferenceS2 { get; set; }

        public ReferenceS3 ReferenceS3 { get; set; }

        public ReferenceS4 ReferenceS4 { get; set; }

        #region Implementation of IComparable

        /// <summary>
        /// Compares the current object with another object of the same type.
        /// </summary>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has the following meanings: Value Meaning Less than zero This object is less than the <paramref name="other"/> parameter.Zero This object is equal to <paramref name="other"/>. Greater than zero This object is greater than <paramref name="other"/>. 
        /// </returns>
        public int CompareTo(object obj)
        {
            // Throws ArgumentException for null or for a non-BatchAddressFormat argument. A null
            // FormatName on this instance throws NullReferenceException. String.CompareTo is
            // culture-sensitive.
            BatchAddressFormat customValue = obj as BatchAddressFormat;
            if (customValue == null)
                throw new ArgumentException("obj is not a BatchShippingFormater");
            else
                return this.FormatName.CompareTo(customValue.FormatName);
        }

        #endregion
    }
}
