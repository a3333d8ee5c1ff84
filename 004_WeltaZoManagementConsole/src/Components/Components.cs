/*
 * Defines a family of serializable exceptions for package-rate data, all sharing one abstract base
 * so callers can catch PackageRateException to handle any of them. Each concrete type has a
 * parameterless constructor that takes its message from
 * PackageRateErrorMessages.GetFriendlyMessage, keyed by a Type. Constructors that take a message
 * or an inner exception let callers supply their own text or keep the underlying cause. A
 * protected serialization constructor on every type lets instances be rebuilt from
 * SerializationInfo. The last type differs: it takes a row number and passes it, formatted as
 * text, to the message lookup.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.ManagementConsole.Components
{
    /// <summary>
    /// Being abstract, this base cannot be thrown itself, so every throw names one concrete
    /// subclass while a single catch of this type still covers all of them.
    /// </summary>
    [Serializable]
    public abstract class PackageRateException : Exception
    {
        /// <summary>
        /// The base has no parameterless constructor, so each subclass must pass a message up the
        /// chain; that is why their parameterless constructors fetch one from
        /// PackageRateErrorMessages.
        /// </summary>
        public PackageRateException(string message) : base(message) { }

        /// <summary>
        /// Keeps the wrapped exception as InnerException, so the original failure and its stack
        /// trace stay available next to the package-rate message.
        /// </summary>
        public PackageRateException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Protected so only subclasses chain to it; the runtime uses this form to rebuild an
        /// instance from SerializationInfo during deserialization.
        /// </summary>
        protected PackageRateException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Every concrete class below repeats the same four constructors, because C# constructors are
    /// not inherited and each type must declare its own.
    /// </summary>
    [Serializable]
    public class PackageRateMissingCarrierRowException : PackageRateException
    {
        /// <summary>
        /// Passes this class's own Type as the lookup key, so the text comes from whatever
        /// GetFriendlyMessage returns for that Type rather than from a string written here.
        /// </summary>
        public PackageRateMissingCarrierRowException() : base(PackageRateErrorMessages.GetFriendlyMessage(typeof(PackageRateMissingCarrierRowException))) { }

        /// <summary>
        /// Uses the caller's text as it is and skips the friendly-message lookup entirely.
        /// </summary>
        public PackageRateMissingCarrierRowException(string message) : base(message) { }

        public PackageRateMissingCarrierRowException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Needed separately in each subclass, because without it deserialization could not find a
        /// matching constructor for this type.
        /// </summary>
        protected PackageRateMissingCarrierRowException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class PackageRateMissingCarrierAbbreviationException : PackageRateException
    {
        /// <summary>
        /// Same pattern as the class above; the Type given to GetFriendlyMessage matches the class
        /// being constructed, so each exception gets its own message entry.
        /// </summary>
        public PackageRateMissingCarrierAbbreviationException() : base(PackageRateErrorMessages.GetFriendlyMessage(typeof(PackageRateMissingCarrierAbbreviationException))) { }

        public PackageRateMissingCarrierAbbreviationException(string message) : base(message) { }

        public PackageRateMissingCarrierAbbreviationException(string message, Exception innerException) : base(message, innerException) { }

        protected PackageRateMissingCarrierAbbreviationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class PackageRateFileAndSelectedCarrierMismatchException : PackageRateException
    {
        /// <summary>
        /// Again keyed by its own Type, so a throw with no arguments gets the shared friendly text
        /// for this class.
        /// </summary>
        public PackageRateFileAndSelectedCarrierMismatchException() : base(PackageRateErrorMessages.GetFriendlyMessage(typeof(PackageRateFileAndSelectedCarrierMismatchException))) { }

        public PackageRateFileAndSelectedCarrierMismatchException(string message) : base(message) { }

        public PackageRateFileAndSelectedCarrierMismatchException(string message, Exception innerException) : base(message, innerException) { }

        protected PackageRateFileAndSelectedCarrierMismatchException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class PackageRateInvalidCarrierAbbreviationException : PackageRateException
    {
        /// <summary>
        /// Callers that need detail beyond the shared friendly text can use the string constructor
        /// below instead.
        /// </summary>
        public PackageRateInvalidCarrierAbbreviationException() : base(PackageRateErrorMessages.GetFriendlyMessage(typeof(PackageRateInvalidCarrierAbbreviationException))) { }

        public PackageRateInvalidCarrierAbbreviationException(string message) : base(message) { }

        public PackageRateInvalidCarrierAbbreviationException(string message, Exception innerException) : base(message, innerException) { }

        protected PackageRateInvalidCarrierAbbreviationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class PackageRateMissingServiceRowException : PackageRateException
    {
        /// <summary>
        /// Message comes from the lookup keyed by this class's Type, as with the other
        /// parameterless constructors.
        /// </summary>
        public PackageRateMissingServiceRowException() : base(PackageRateErrorMessages.GetFriendlyMessage(typeof(PackageRateMissingServiceRowException))) { }

        public PackageRateMissingServiceRowException(string message) : base(message) { }

        public PackageRateMissingServiceRowException(string message, Exception innerException) : base(message, innerException) { }

        protected PackageRateMissingServiceRowException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class PackageRateMissingServiceCodeException : PackageRateException
    {
        /// <summary>
        /// Same lookup pattern; changing which message appears means changing what
        /// GetFriendlyMessage returns for this Type, not this constructor.
        /// </summary>
        public PackageRateMissingServiceCodeException() : base(PackageRateErrorMessages.GetFriendlyMessage(typeof(PackageRateMissingServiceCodeException))) { }

        public PackageRateMissingServiceCodeException(string message) : base(message) { }

        public PackageRateMissingServiceCodeException(string message, Exception innerException) : base(message, innerException) { }

        protected PackageRateMissingServiceCodeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class PackageRateInvalidServiceCodeException : PackageRateException
    {
        /// <summary>
        /// Keyed by its own Type like the rest; the text is not built from any input value.
        /// </summary>
        public PackageRateInvalidServiceCodeException() : base(PackageRateErrorMessages.GetFriendlyMessage(typeof(PackageRateInvalidServiceCodeException))) { }

        public PackageRateInvalidServiceCodeException(string message) : base(message) { }

        public PackageRateInvalidServiceCodeException(string message, Exception innerException) : base(message, innerException) { }

        protected PackageRateInvalidServiceCodeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class PackageRateMissingZoneRowException : PackageRateException
    {
        /// <summary>
        /// Friendly message looked up by this class's Type.
        /// </summary>
        public PackageRateMissingZoneRowException() : base(PackageRateErrorMessages.GetFriendlyMessage(typeof(PackageRateMissingZoneRowException))) { }

        public PackageRateMissingZoneRowException(string message) : base(message) { }

        public PackageRateMissingZoneRowException(string message, Exception innerException) : base(message, innerException) { }

        protected PackageRateMissingZoneRowException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class PackageRateHeadersLengthMismatchException : PackageRateException
    {
        /// <summary>
        /// Friendly message looked up by this class's Type, with no details about the headers
        /// themselves.
        /// </summary>
        public PackageRateHeadersLengthMismatchException() : base(PackageRateErrorMessages.GetFriendlyMessage(typeof(PackageRateHeadersLengthMismatchException))) { }

        public PackageRateHeadersLengthMismatchException(string message) : base(message) { }

        public PackageRateHeadersLengthMismatchException(string message, Exception innerException) : base(message, innerException) { }

        protected PackageRateHeadersLengthMismatchException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class PackageRateMissingZoneException : PackageRateException
    {
        /// <summary>
        /// Friendly message looked up by this class's Type.
        /// </summary>
        public PackageRateMissingZoneException() : base(PackageRateErrorMessages.GetFriendlyMessage(typeof(PackageRateMissingZoneException))) { }

        public PackageRateMissingZoneException(string message) : base(message) { }

        public PackageRateMissingZoneException(string message, Exception innerException) : base(message, innerException) { }

        protected PackageRateMissingZoneException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class PackageRateInvalidZoneException : PackageRateException
    {
        /// <summary>
        /// Friendly message looked up by this class's Type; the string constructor can carry the
        /// specific zone value if a caller needs it.
        /// </summary>
        public PackageRateInvalidZoneException() : base(PackageRateErrorMessages.GetFriendlyMessage(typeof(PackageRateInvalidZoneException))) { }

        public PackageRateInvalidZoneException(string message) : base(message) { }

        public PackageRateInvalidZoneException(string message, Exception innerException) : base(message, innerException) { }

        protected PackageRateInvalidZoneException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class PackageRateDataLengthMismatchException : PackageRateException
    {
        /// <summary>
        /// Friendly message looked up by this class's Type; the lengths involved are not included
        /// unless the string constructor is used.
        /// </summary>
        public PackageRateDataLengthMismatchException() : base(PackageRateErrorMessages.GetFriendlyMessage(typeof(PackageRateDataLengthMismatchException))) { }

        public PackageRateDataLengthMismatchException(string message) : base(message) { }

        public PackageRateDataLengthMismatchException(string message, Exception innerException) : base(message, innerException) { }

        protected PackageRateDataLengthMismatchException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class PackageRateInvalidWeightException : PackageRateException
    {
        /// <summary>
        /// Friendly message looked up by this class's Type.
        /// </summary>
        public PackageRateInvalidWeightException() : base(PackageRateErrorMessages.GetFriendlyMessage(typeof(PackageRateInvalidWeightException))) { }

        public PackageRateInvalidWeightException(string message) : base(message) { }

        public PackageRateInvalidWeightException(string message, Exception innerException) : base(message, innerException) { }

        protected PackageRateInvalidWeightException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class PackageRateInvalidRateException : PackageRateException
    {
        /// <summary>
        /// Friendly message looked up by this class's Type; for a rate tied to a specific row, the
        /// row-aware class at the end of the file is the one that carries a number.
        /// </summary>
        public PackageRateInvalidRateException() : base(PackageRateErrorMessages.GetFriendlyMessage(typeof(PackageRateInvalidRateException))) { }

        public PackageRateInvalidRateException(string message) : base(message) { }

        public PackageRateInvalidRateException(string message, Exception innerException) : base(message, innerException) { }

        protected PackageRateInvalidRateException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    public class PackageRateMissingDataException : PackageRateException
    {
        /// <summary>
        /// Friendly message looked up by this class's Type.
        /// </summary>
        public PackageRateMissingDataException() : base(PackageRateErrorMessages.GetFriendlyMessage(typeof(PackageRateMissingDataException))) { }

        public PackageRateMissingDataException(string message) : base(message) { }

        public PackageRateMissingDataException(string message, Exception innerException) : base(message, innerException) { }

        protected PackageRateMissingDataException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// This is the only class without a parameterless constructor, so it cannot be thrown with no
    /// arguments; a row number or a message string has to be given.
    /// </summary>
    [Serializable]
    public class PackageRateInvalidRateInRowException : PackageRateException
    {
        /// <summary>
        /// The row is turned into text with int.ToString(), which uses the current culture, and
        /// passed as a second argument to GetFriendlyMessage so the resulting message can refer to
        /// that row; for example, row 7 is passed as "7".
        /// </summary>
        public PackageRateInvalidRateInRowException(int row) : base(PackageRateErrorMessages.GetFriendlyMessage(typeof(PackageRateMissingDataException), row.ToString())) { }

        /// <summary>
        /// Lets a caller bypass the row-based lookup and supply complete text, for example when the
        /// row is not known.
        /// </summary>
        public PackageRateInvalidRateInRowException(string message) : base(message) { }

        public PackageRateInvalidRateInRowException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Serialization constructor, repeated here for the same reason as in every other subclass.
        /// </summary>
        protected PackageRateInvalidRateInRowException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
