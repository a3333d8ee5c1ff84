/*
 * Defines three parallel exception types, each carrying one public boolean flag alongside the
 * message. Constructors that take no flag chain to the flagged ones with false, so each flag is
 * false unless the thrower sets it. All three flags have public setters and can be changed after
 * construction.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins
{
	[Serializable]
	public class HostVoidException : Exception
	{
		/// <summary>
		/// Chains to the two-argument constructor with false, so AbortVoid stays false unless
		/// requested.
		/// </summary>
		public HostVoidException(string message) : this(message, false) { }

		public HostVoidException(string message, bool abortVoid) : base(message) { this.AbortVoid = abortVoid; }

		public HostVoidException(string message, Exception innerException) : this(message, false, innerException) { }

		public HostVoidException(string message, bool abortVoid, Exception innerException)
			: base(message, innerException) { this.AbortVoid = abortVoid; }

		protected HostVoidException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public bool AbortVoid { get; set; }
	}

    [Serializable]
    public class HostHoldException : Exception
    {
        /// <summary>
        /// As with HostVoidException, the flagless constructors pass false through to AbortHold.
        /// </summary>
        public HostHoldException(string message) : this(message, false) { }

        /// <summary>
        /// The boolean parameter sets AbortHold.
        /// </summary>
        public HostHoldException(string message, bool abortVoid) : base(message) { this.AbortHold = abortVoid; }

        public HostHoldException(string message, Exception innerException) : this(message, false, innerException) { }

        public HostHoldException(string message, bool abortHold, Exception innerException)
            : base(message, innerException) { this.AbortHold = abortHold; }

        protected HostHoldException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public bool AbortHold { get; set; }
    }

    [Serializable]
    public class HostReleaseException : Exception
    {
        public HostReleaseException(string message) : this(message, false) { }

        /// <summary>
        /// The boolean parameter sets AbortRelease.
        /// </summary>
        public HostReleaseException(string message, bool abortVoid) : base(message) { this.AbortRelease = abortVoid; }

        public HostReleaseException(string message, Exception innerException) : this(message, false, innerException) { }

        public HostReleaseException(string message, bool abortRelease, Exception innerException)
            : base(message, innerException) { this.AbortRelease = abortRelease; }

        protected HostReleaseException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public bool AbortRelease { get; set; }
    }
}
