/*
 * Wraps an exception raised during a transaction and classifies it for display and logging. Its
 * strength comes from the inner exception's type or from an error number, and whether it is logged
 * depends on a fixed set of inner types it skips. Title, message, error number and a short stack
 * summary are all derived from the inner exception. The source method can be passed in, or it is
 * filled in lazily from the inner exception's stack trace. The public constructors read
 * innerException.Message, so they need a non-null inner exception.
 */
using WeltaZo.Plugins;
using WeltaZo.Web.Core.Engine;
using WeltaZo.Web.Support;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Reflection;

namespace WeltaZo.Web.Support
{
    [Serializable]
    public class TransactionException : Exception, ISerializable
    {
        public DateTime DateTimeOccured { get; set; }
        /// <summary>
        /// Computed again on every read by GetStrength, so it always follows the current inner
        /// exception and has no setter.
        /// </summary>
        public TransactionExceptionStrengthType StrengthType
        {
            get
            {
                return GetStrength();
            }
        }
        public TransactionExceptionSourceType SourceType { get; set; }

        private string sourceMethod;
        public string SourceMethod
        {
            get
            {
                // A null or empty value, including one passed to the constructor, falls back to
                // the innermost frame of the inner exception's stack trace.
                if (string.IsNullOrEmpty(sourceMethod))
                {   //Default the sourceMethod
                    StackTrace stackTrace = new StackTrace(this.InnerException);
                    if (stackTrace != null && stackTrace.FrameCount > 0 && stackTrace.GetFrame(0).GetMethod() != null)
                    {
                        // Assigning through the setter caches the name, so later reads skip
                        // building the trace. If the inner exception has no frames, nothing is
                        // cached and the getter tries again on each read.
                        this.SourceMethod = stackTrace.GetFrame(0).GetMethod().Name;
                    }
                }

                return sourceMethod ?? string.Empty;
            }
            set
            {
                sourceMethod = value;
            }
        }

        #region Constructors
        /// <summary>
        /// SourceType defaults to Application, and SourceMethod is left empty so the getter can
        /// fill it in lazily.
        /// </summary>
        public TransactionException(Exception innerException)
            : base(innerException.Message, innerException)
        {
            this.SourceType = TransactionExceptionSourceType.Application;
            this.DateTimeOccured = DateTime.Now;
        }
        public TransactionException(TransactionExceptionSourceType sourceType, string sourceMethod, Exception innerException)
            : base(innerException.Message, innerException)
        {
            this.SourceType = sourceType;
            this.SourceMethod = sourceMethod;
            this.DateTimeOccured = DateTime.Now;
        }
        /// <summary>
        /// Restores only the base Exception state. DateTimeOccured, SourceType and sourceMethod
        /// keep their default values after deserialization.
        /// </summary>
        protected TransactionException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
        #endregion Constructors

        /// <summary>
        /// Returns false for the listed inner types, which appear to be expected business or
        /// validation outcomes. Because it uses `is`, derived types count too, so for example an
        /// ArgumentNullException is also not loggable.
        /// </summary>
        public bool IsLoggable()
        {
            if (this.InnerException is OrderNotFoundException) return false;
            if (this.InnerException is StopOrderException) return false;
            if (this.InnerException is FormValidationException) return false;
            if (this.InnerException is AddressBookItemNotFoundException) return false;
            if (this.InnerException is SiteServiceMappingNotFoundException) return false;
            if (this.InnerException is AddressBookItemNotFoundException) return false;
            if (this.InnerException is RuleViolationException) return false;
            if (this.InnerException is ServiceRuleException) return false;
            if (this.InnerException is ArgumentException) return false;
            return true;
        }

        /// <summary>
        /// The order of checks matters. A ShipmentTransactionException delegates to its own
        /// strength first. Any non-empty ErrorNumber then means Strong, and that includes the
        /// "1029" that a NullReferenceException produces. Any inner type not listed ends as Weak.
        /// </summary>
        private TransactionExceptionStrengthType GetStrength()
        {
            if (this.InnerException is ShipmentTransactionException)
                return (this.InnerException as ShipmentTransactionException).GetStrength();

            if (!string.IsNullOrEmpty(this.ErrorNumber))
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is PluginNotFoundException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is RuleViolationException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is PluginException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is AddressBookItemNotFoundException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is OrderNotFoundException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is DoShipOnLookupException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is SiteServiceMappingNotFoundException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is FormValidationException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is AddressValidationException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is NotAuthorizedException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is WeltaZoException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is HostVoidException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is HostHoldException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is HostReleaseException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is StopOrderException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is LoginException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is DataWizardException)
                return TransactionExceptionStrengthType.Strong;
            if (this.InnerException is ServiceCommunicationException)
                return TransactionExceptionStrengthType.Strong;
            return TransactionExceptionStrengthType.Weak;
        }

        public override string Message
        {
            get
            {
                // Hides the raw null-reference text behind a generic message. Any other case
                // returns the base message, which the constructors set from the inner exception's
                // Message.
                if (this.InnerException is NullReferenceException)
                {
                    return "An unexpected error occurred";
                }
                return base.Message;
            }
        }

        public bool IsInstructionMessage
        {
            // Tests the same type that ErrorNumber checks first.
            get { return this.InnerException is ServiceInstructionException ? true : false; }
        }

        public string StackTraceMin
        {
            get
            {
                List<string> stackTracesItems = new List<string>();

                // Takes at most the first five frames of the inner exception's trace. Each frame
                // becomes ReflectedType.FullName plus the method name, and the frames are joined
                // with '#'. For example, three frames give "Ns.A.M1#Ns.A.M2#Ns.B.M3".
                StackTrace st = new StackTrace(InnerException);
                if (st != null)
                {
                    for (int i = 0; i < (st.FrameCount > 5 ? 5 : st.FrameCount); i++)
                    {
                        StackFrame sf = st.GetFrame(i);

                        MethodBase mb = sf.GetMethod();

                        Type declaringType = mb.ReflectedType;

                        stackTracesItems.Add(String.Format("{0}.{1}", declaringType.FullName, mb.Name));
                    }
                }

                // The joined text is cut to 1500 characters so the summary stays bounded.
                return new String(string.Join("#", stackTracesItems).Take(1500).ToArray());
            }
        }

        public string ErrorTitle
        {
            get
            {
                // The two known inner types get fixed titles. Any other title is Message cut to
                // 1500 characters.
                if (this.InnerException is NullReferenceException)
                {
                    return "Unable to perform action";
                }

                if (this.InnerException is ServiceCommunicationException)
                {
                    return "Service communication failed";
                }

                return new String(this.Message.Take(1500).ToArray()); ;
            }
        }

        public string ErrorNumber
        {
            get
            {
                // Service exceptions supply their own ErrorNumber, checked in this order. A
                // NullReferenceException maps to "1029". An empty string means there is no number,
                // and GetStrength relies on that.
                if (this.InnerException is ServiceInstructionException)
                    return (this.InnerException as ServiceInstructionException).ErrorNumber.ToString();

                if (this.InnerException is ServiceRuleException)
                    return (this.InnerException as ServiceRuleException).ErrorNumber.ToString();
                if (this.InnerException is ServiceTransactionException)
                    return (this.InnerException as ServiceTransactionException).ErrorNumber.ToString();
                if (this.InnerException is NullReferenceException)
                    return "1029";
                return string.Empty;
            }
        }
    }
}
