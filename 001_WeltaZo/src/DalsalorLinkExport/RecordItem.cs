/*
 * Stores two integers and two strings in plain read-write properties, each backed by a private
 * field, with no validation.
 */
namespace DalsalorLinkExport {
    internal class RecordItem {
        public int Number1 {
            get {
                return this.number1;
            }
            set {
                this.number1 = value;
            }
        }

        public int Number2 {
            get {
                return this.number2;
            }
            set {
                this.number2 = value;
            }
        }

        public string Text1 {
            get {
                return this.text1;
            }
            set {
                this.text1 = value;
            }
        }

        public string Text2 {
            get {
                return this.text2;
            }
            set {
                this.text2 = value;
            }
        }
        /// <summary>
        /// The numbers default to 0 and the texts to null until set.
        /// </summary>
        private int number1;
        private int number2;
        private string text1;
        private string text2;
    }
}
