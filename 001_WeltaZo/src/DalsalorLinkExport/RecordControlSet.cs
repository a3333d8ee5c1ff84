namespace DalsalorLinkExport {
    /// <summary>
    /// Supplies the separator and terminator text that RecordWriter puts between fields and at the
    /// end of records.
    /// </summary>
    internal abstract class RecordControlSet {
        protected RecordControlSet() {
        }

        /// <summary>
        /// Gets the text that follows each field of a record.
        /// </summary>
        /// <value>The text that follows each field of a record.</value>
        public abstract string FieldSeparator {get;}

        /// <summary>
        /// Gets the end data text for the record.
        /// </summary>
        /// <value>The end of data text for the record.</value>
        public abstract string RecordTerminator {get;}

        /// <summary>
        /// Gets the end text for the last record.
        /// </summary>
        /// <value>The end text for the last record.</value>
        public abstract string LastRecordTerminator {get;}
    }
}
