/*
 * Data-access exceptions that carry a numeric code in WeltaZoException.Number. DataAccessException
 * is the base, and three subclasses each fix their own code and default message. Callers can tell
 * a connection failure (901), a failed transaction (902) and an external carrier timeout (905)
 * apart by type or by Number. Only the parameterless and serialization constructors leave the code
 * unset.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Integration.Exceptions
{
    /// <summary>
    /// Unlike WeltaZoException, every constructor that takes a message also needs an explicit code,
    /// so a data-access error built with a message always states its number.
    /// </summary>
    public class DataAccessException : WeltaZoException, ISerializable
    {
        public DataAccessException() : base()
        {
            
        }

        public DataAccessException(string message, int number) 
            : base(message, number)
        {
            
        }

        public DataAccessException(string message, int number, Exception innerException) 
            : base(message, number, innerException)
        {
        }

        protected DataAccessException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            
        }
    }

    /// <summary>
    /// Wrapping only a cause, as in new ConnectionFailedDataAccessException(ex), gives Message
    /// "Database connection failed" and Number 901, with ex as InnerException.
    /// </summary>
    public class ConnectionFailedDataAccessException : DataAccessException, ISerializable
    {
        /// <summary>
        /// This is static readonly, not const, so it is read at run time. Callers compare against
        /// it instead of copying 901 into their own code.
        /// </summary>
        public static readonly int CONNECTION_FAILED_NUMBER = 901;

        public static readonly String CONNECTION_FAILED_MESSAGE
            = "Database connection failed";

        public ConnectionFailedDataAccessException()
            : base()
        {
        }

        public ConnectionFailedDataAccessException(Exception innerException) 
            : this(CONNECTION_FAILED_MESSAGE, innerException)
        {
        }

        public ConnectionFailedDataAccessException(string message, Exception innerException) 
            : base(message, CONNECTION_FAILED_NUMBER, innerException)
        {
        }

        protected ConnectionFailedDataAccessException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// This is the transaction counterpart of the connection class. The inner-exception constructor
    /// gives Number 902 and the message "Database transaction failed".
    /// </summary>
    public class TransactionFailedDataAccessException : DataAccessException, ISerializable
    {
        public static readonly int TRANSACTION_FAILED_NUMBER = 902;

        public static readonly String TRANSACTION_FAILED_MESSAGE
            = "Database transaction failed";

        public TransactionFailedDataAccessException()
            : base()
        {
        }

        public TransactionFailedDataAccessException(Exception innerException)
            : this(TRANSACTION_FAILED_MESSAGE, innerException)
        {
        }

        public TransactionFailedDataAccessException(string message, Exception innerException)
            : base(message, TRANSACTION_FAILED_NUMBER, innerException)
        {
        }

        protected TransactionFailedDataAccessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// This type has no inner-exception constructor; the cause is always null. The parameterless
    /// form chains to the message constructor, so new ExternalCarrierTimeoutDataAccessException()
    /// still gives Number 905 and the message "External carrier timeout".
    /// </summary>
    public class ExternalCarrierTimeoutDataAccessException : DataAccessException, ISerializable
    {
        public static readonly int EXTERNAL_CONNECTION_FAILED_NUMBER = 905;

        public static readonly string
        CONNECTION_FAILED_MESSAGE = "External carrier timeout";

        public ExternalCarrierTimeoutDataAccessException() : this(CONNECTION_FAILED_MESSAGE)
        {
        }

        public ExternalCarrierTimeoutDataAccessException(string message) : base(message, EXTERNAL_CONNECTION_FAILED_NUMBER, null)
        {
        }
        
        protected ExternalCarrierTimeoutDataAccessException(SerializationInfo info, StreamingContext context) : base(
            info, context)
        {
        }
    }
}
