/*
 * Stores seven integers in plain read-write properties, each backed by its own private field, with
 * no checks or side effects on get or set.
 */
namespace DalsalorLinkExport {
    internal class NumericFields {
        /// <summary>
        /// Each property reads and writes its numbered field directly, so any integer, negative
        /// ones included, is accepted.
        /// </summary>
        public int Value1 {
            get {
                return this.value1;
            }
            set {
                this.value1 = value;
            }
        }

        public int Value2 {
            get {
                return this.value2;
            }
            set {
                this.value2 = value;
            }
        }

        public int Value3 {
            get {
                return this.value3;
            }
            set {
                this.value3 = value;
            }
        }

        public int Value4 {
            get {
                return this.value4;
            }
            set {
                this.value4 = value;
            }
        }

        public int Value5 {
            get {
                return this.value5;
            }
            set {
                this.value5 = value;
            }
        }

        public int Value6 {
            get {
                return this.value6;
            }
            set {
                this.value6 = value;
            }
        }

        public int Value7 {
            get {
                return this.value7;
            }
            set {
                this.value7 = value;
            }
        }
        /// <summary>
        /// The backing fields start at zero, so a property never set reads 0.
        /// </summary>
        private int value1;
        private int value2;
        private int value3;
        private int value4;
        private int value5;
        private int value6;
        private int value7;
    }
}
