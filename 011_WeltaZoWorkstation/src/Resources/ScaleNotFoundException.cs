namespace WeltaZo.Workstation.Resources
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The scale not found exception. used for a custom exception
    /// thrown when the scale is not present or not usable.
    /// </summary>
    [Serializable]
    internal class ScaleNotFoundException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScaleNotFoundException"/> class.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        public ScaleNotFoundException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScaleNotFoundException"/> class.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <param name="innerException">
        /// The inner exception.
        /// </param>
        public ScaleNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScaleNotFoundException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected ScaleNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
