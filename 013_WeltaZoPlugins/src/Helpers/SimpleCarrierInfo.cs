namespace WeltaZo.Plugins.Helpers
{
    /// <summary>
    /// The simple carrier info represents strongly typed information we expect to ship
    /// our own rating operations and to conform to a loosely typed rating operation
    ///  or a plugin host
    /// </summary>
    public class SimpleCarrierInfo
    {
        /// <summary>
         /// <p>determines if we have a known carrier, or whether this is some sort of generic
        ///  carrier
        /// </p>
        /// </summary>
        public bool IsGeneric { get; set; }

        /// <summary>
        /// The name info for this carrier
        /// </summary>
        public SimpleCarrierNameInfo NameInfo { get; set; }
    }
}
