namespace DalsalorLinkExport {
    internal class DalsalorLinkControlSet : RecordControlSet {

        public DalsalorLinkControlSet() {
        }

        /// <summary>
        /// Gets the text that follows each field of a record.
        /// </summary>
        /// <value>The text that follows each field of a record.</value>
        public override string FieldSeparator {
            get {
                // The separator and terminators are written as literal text tokens, not as control
                // characters.
                return "_09";
            }
        }

        /// <summary>
        /// Gets the end data text for the record.
        /// </summary>
        /// <value>The end of data text for the record.</value>
        public override string RecordTerminator {
            get {
                return "_0D";
            }
        }
        /// <summary>
        /// Gets the end text for the last record.
        /// </summary>
        /// <value>The end text for the last record.</value>
        public override string LastRecordTerminator {
            get {
                // The last record ends the same way as every other record.
                return "_0D";
            }
        }
    }
}
