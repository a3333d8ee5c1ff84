/*
 * Declares the exception types used by the plugins. Three derive from WeltaZoException, and three
 * Service exceptions derive from Exception and carry an ErrorNumber. Each type has the usual
 * message, inner-exception and protected serialization constructors.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins {
    /// <summary>
    /// Derives from WeltaZoException, so callers catching that base type also catch this one.
    /// </summary>
    [Serializable]
    public class StopOrderException : WeltaZoException {
        /// <summary>
        /// With no message, the base class supplies its default text.
        /// </summary>
        public StopOrderException() { }
        public StopOrderException(string message) : base(message) { }
        public StopOrderException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Called by the runtime when an instance is deserialized.
        /// </summary>
        protected StopOrderException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Has the same constructor set as StopOrderException and can also be caught as
    /// WeltaZoException.
    /// </summary>
    [Serializable]
    public class LoginException : WeltaZoException {
        public LoginException() { }
        public LoginException(string message) : base(message) { }
        public LoginException(string message, Exception innerException) : base(message, innerException) { }
        protected LoginException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Has the same constructor set as the two types above and can also be caught as
    /// WeltaZoException.
    /// </summary>
    [Serializable]
    public class DataWizardException : WeltaZoException {
        public DataWizardException() { }
        public DataWizardException(string message) : base(message) { }
        public DataWizardException(string message, Exception innerException) : base(message, innerException) { }
        protected DataWizardException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Unlike the plugin exceptions above, the three Service exceptions derive straight from
    /// Exception, so a catch on WeltaZoException does not see them.
    /// </summary>
    [Serializable]
    public class ServiceRuleException : Exception, ISerializable {
        public ServiceRuleException() { }
        public ServiceRuleException(string message) : base(message) { }
        public ServiceRuleException(string message, Exception innerException) : base(message, innerException) { }
        protected ServiceRuleException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// No constructor sets this, so it is 0 unless the thrower assigns it after construction.
        /// </summary>
        public int ErrorNumber { get; set; }
    }

    [Serializable]
    public class ServiceTransactionException : Exception, ISerializable {
        public ServiceTransactionException() { }
        public ServiceTransactionException(string message) : base(message) { }
        public ServiceTransactionException(string message, Exception innerException) : base(message, innerException) { }
        protected ServiceTransactionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Works the same way as ServiceRuleException.ErrorNumber: it stays 0 unless it is set
        /// after construction.
        /// </summary>
        public int ErrorNumber { get; set; }
    }

    [Serializable]
    public class ServiceInstructionException : Exception, ISerializable {
        public ServiceInstructionException() { }
        public ServiceInstructionException(string message) : base(message) { }
        public ServiceInstructionException(string message, Exception innerException) : base(message, innerException) { }
        protected ServiceInstructionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Works the same way as the other two ErrorNumber properties.
        /// </summary>
        public int ErrorNumber { get; set; }
    }
}
