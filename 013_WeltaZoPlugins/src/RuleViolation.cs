/*
 * An immutable record of one failed rule: the property name, the rejected value and a message. The
 * setters are private, so only the constructor assigns them.
 */
namespace WeltaZo.Plugins {
    public class RuleViolation {
        public RuleViolation(string propertyName, object propertyValue, string errorMessage) {
            PropertyName = propertyName;
            PropertyValue = propertyValue;
            ErrorMessage = errorMessage;
        }
        
        public string PropertyName {
            get;
            private set;
        }
        
        public object PropertyValue {
            get;
            private set;
        }

        public string ErrorMessage {
            get;
            private set;
        }
    }
}
