namespace WeltaZo.Integration.Exceptions
{
    /// <summary>
    /// Representation of each numeric area of the framework.
    /// </summary>
    public sealed class Numbers
    {
        /// <summary>
        /// Private constructor stops instances; Numbers only groups constant ranges.
        /// </summary>
        private Numbers()
        {
        }

        static Numbers()
        {
        }

        /// <summary>
        /// Represents numbers in the Faults range.
        /// </summary>
        public static class Faults
        {
            /// <summary>
            /// Fault code for an unsupported operation.
            /// </summary>
            public const int NotSupported = 950;
        }
    }
}
