/*
 * Defines the carrier exceptions in two branches: rule exceptions derived from
 * WeltaZoRuleException and fault exceptions derived from WeltaZoFaultException. Both branch roots
 * append a fixed carrier suffix to the caller's text and pass error code 903 to their base, so
 * every type below shares that code. The no-argument fault types supply fixed messages. The four
 * transaction types take the matching proxy's Notification and use its Message, falling back to a
 * default when the notification is null.
 */
using System;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Carriers.Fxf.Exceptions
{
    /// <summary>
    /// Root of the rule branch; FxfMessageException and the four transaction exceptions derive from
    /// it, so catching it covers all five.
    /// </summary>
    class FxfRuleException : WeltaZoRuleException
    {
        #region Fields
        /// <summary>
        /// Passed to the base by both constructors; the fault root declares its own field with the
        /// same value.
        /// </summary>
        static int ErrorCode = 903;
        #endregion

        #region Constructor
        /// <summary>
        /// The suffix follows with no separating space, so "Rate failed." becomes "Rate failed."
        /// immediately followed by the parenthesised suffix.
        /// </summary>
        public FxfRuleException(string errorMessage) : base(string.Format("{0}(FedEx WebServices)", errorMessage), ErrorCode) { }

        public FxfRuleException(string errorMessage, Exception innerException) : base(string.Format("{0}(FedEx WebServices)", errorMessage), ErrorCode, innerException) { }
        #endregion
    }

    /// <summary>
    /// Root of the fault branch; UnspecifiedErrorException, NoResponseException and
    /// FxfCommunicationException derive from it.
    /// </summary>
    class FxfFaultException : WeltaZoFaultException
    {
        #region Fields
        static int ErrorCode = 903;
        #endregion

        #region Constructor
        public FxfFaultException(string errorMessage) : base(string.Format("{0}(FedEx WebServices)", errorMessage), ErrorCode) { }

        public FxfFaultException(string errorMessage, Exception innerException) : base(string.Format("{0}(FedEx WebServices)", errorMessage), ErrorCode, innerException) { }
        #endregion
    }

    class UnspecifiedErrorException : FxfFaultException
    {
        #region Field
        private const string DefaultMessage = "Transation failed. Unspecified error returned from the server.";

        #endregion
        #region Constructor

        /// <summary>
        /// Takes no arguments, so the message is always DefaultMessage plus the suffix and there is
        /// no inner exception.
        /// </summary>
        public UnspecifiedErrorException() : base(DefaultMessage) { }

        #endregion
    }

    class FxfMessageException : FxfRuleException
    {
        public FxfMessageException(string message) : base(message)
        {

        }
    }

    class NoResponseException : FxfFaultException
    {
        #region Field
        private const string DefaultMessage = "Transation failed. No response from server.";

        #endregion
        #region Constructor

        public NoResponseException() : base(DefaultMessage) { }

        #endregion
    }

    class FxfCommunicationException : FxfFaultException
    {
        #region Field
        private const string DefaultMessage = "Transation failed an unexpected communication error occurred.";

        #endregion
        #region Constructor

        public FxfCommunicationException() : base(DefaultMessage) { }
        /// <summary>
        /// Keeps the underlying error as InnerException while still reporting the fixed message.
        /// </summary>
        public FxfCommunicationException(Exception innerException) : base(DefaultMessage, innerException) { }
        #endregion
    }

    internal class RateTransactionException : FxfRuleException
    {
        #region Field
        private const string DefaultMessage = "FXF Rate transation failed.";

        #endregion

        /// <summary>
        /// A null notification yields DefaultMessage. A non-null one whose Message is null reaches
        /// string.Format as a null argument, which formats as empty and leaves only the suffix.
        /// </summary>
        public RateTransactionException(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Notification notification) : base(notification == null ? DefaultMessage : notification.Message) { }
        public RateTransactionException(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Notification notification, Exception innerException) : base(notification == null ? DefaultMessage : notification.Message, innerException) { }

    }

    internal class ShipTransactionException : FxfRuleException
    {
        #region Field
        private const string DefaultMessage = "FXF Ship transation failed.";

        #endregion

        /// <summary>
        /// Same pattern as RateTransactionException, but typed on the Ship proxy's Notification, so
        /// a Rate notification cannot be passed here.
        /// </summary>
        public ShipTransactionException(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Notification notification) : base(notification == null ? DefaultMessage : notification.Message) { }
        public ShipTransactionException(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Notification notification, Exception innerException) : base(notification == null ? DefaultMessage : notification.Message, innerException) { }

    }


    internal class CloseTransactionException : FxfRuleException
    {
        #region Field
        private const string DefaultMessage = "FXF Close transation failed.";

        #endregion

        public CloseTransactionException(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.Notification notification) : base(notification == null ? DefaultMessage : notification.Message) { }
        public CloseTransactionException(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.Notification notification, Exception innerException) : base(notification == null ? DefaultMessage : notification.Message, innerException) { }

    }

    internal class UploadImageTransactionException : FxfRuleException
    {
        #region Field
        private const string DefaultMessage = "FXF Upload Image transation failed.";

        #endregion

        /// <summary>
        /// Typed on the UploadDocument proxy's Notification.
        /// </summary>
        public UploadImageTransactionException(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.Notification notification) : base(notification == null ? DefaultMessage : notification.Message) { }
        public UploadImageTransactionException(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.Notification notification, Exception innerException) : base(notification == null ? DefaultMessage : notification.Message, innerException) { }

    }
}
