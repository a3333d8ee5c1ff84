/*
 * Defines the input parameters, each identified by a Key, plus a comparer that treats two
 * parameters as equal when their keys match. The date and boolean subclasses check text in the
 * Value setter and throw ArgumentException if it does not parse. The stored value stays the
 * original string.
 */
using System;
using System.Collections.Generic;

namespace WeltaZo.Plugins {
    public class InputParameterEqualityComparer : IEqualityComparer<InputParameter> {
        public bool Equals(InputParameter x, InputParameter y) {
            // Null arguments throw instead of being compared. A null Key on x throws
            // NullReferenceException.
            if (x == null) {
                throw new ArgumentNullException("x");
            }

            if (y == null) {
                throw new ArgumentNullException("y");
            }

            // String equality here is ordinal and case-sensitive, so "SiteName" and "sitename"
            // differ. Value, Label and subclass are ignored, so a text parameter and a date
            // parameter with the same key count as equal.
            return x.Key.Equals(y.Key);
        }

        public int GetHashCode(InputParameter obj) {
            return obj.Key.GetHashCode();
        }
    }

    public class InputParameter : IInputParameter {
        public InputParameter() {
            // New parameters default to Prompt. Object initializers can override this, as the
            // SiteName entries do with Auto.
            SetValueType = SetValueType.Prompt;
        }

        public virtual string Key { get; set; }
        public virtual string Value { get; set; }
        public virtual string Label { get; set; }
        public virtual SetValueType SetValueType { get; set; }
    }

    public class TextInputParameter : InputParameter {

    }

    public class DateTimeInputParameter : InputParameter {

        public override string Value {
            get {
                return base.Value;
            }
            set {
                DateTime dt;
                // Parsing uses the current culture, so the accepted date formats depend on the
                // machine. A null value also fails and throws.
                if(!DateTime.TryParse(value, out dt)) {
                    throw new ArgumentException("Value must be a DateTime");
                }
                base.Value = value;
            }
        }
    }

    public class BooleanInputParameter : InputParameter {
        public override string Value {
            get {
                return base.Value;
            }
            set {
                bool b;
                // Accepts "true" or "false" in any letter case. Text such as "1" or "yes" throws.
                if(!bool.TryParse(value, out b)) {
                    throw new ArgumentException("Value must be boolean");
                }
                base.Value = value;
            }
        } 
   }

    public class ListOfOptionsInputParameter : InputParameter {
        public virtual IEnumerable<KeyValuePair<string, string>> Options { get; set; }
    }
}
