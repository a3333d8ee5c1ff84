/*
 * A serializable note whose identity comes from its Title, Message and ShippingNoteType. IsChecked
 * is left out, so notes that differ only in that flag are equal and have the same ID.
 */
using System;

namespace WeltaZo.Plugins {
    [Serializable]
    public class ShippingNote {
        public string ID { get { return this.GetHashCode().ToString(); } }

        public override int GetHashCode() {
            // A null Title or Message hashes as an empty string. Arithmetic that overflows int
            // wraps around rather than throwing. String hash codes are not guaranteed to be the
            // same across processes, so an ID is only meaningful within one running process.
            return (((43*61) + (Title ?? string.Empty).GetHashCode())*61 +
                    (Message ?? string.Empty).GetHashCode())*61 +
                    ShippingNoteType.ToString().GetHashCode();
        }

        /// <summary>
        /// Equality compares hash codes only, so any two notes whose hashes match count as equal.
        /// </summary>
        public override bool Equals(object obj) {
            if(obj != null &&
               (obj as ShippingNote) != null &&
               (obj as ShippingNote).GetHashCode() == this.GetHashCode()) {
                return true;
            }
            return false;
        }

        public string Title { get; set; }
        public string Message { get; set; }
        public ShippingNoteType ShippingNoteType { get; set; }
        public bool IsChecked { get; set; }
    }
}
