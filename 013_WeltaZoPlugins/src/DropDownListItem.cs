/*
 * Pairs the text shown for a list entry with the value it stands for. The one-argument constructor
 * uses the same string for both.
 */
namespace WeltaZo.Plugins {
    [System.Serializable()]
    public class DropDownListItem {
        /// <summary>
        /// Leaves Text and Value null.
        /// </summary>
        public DropDownListItem() { }

        public DropDownListItem(string text) : this(text, text) { }

        public DropDownListItem(string text, string value) {
            Text = text;
            Value = value;
        }
        
        public string Text {
            get;
            set;
        }

        public string Value {
            get;
            set;
        }
    }
}
