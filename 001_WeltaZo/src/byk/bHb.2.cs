namespace byk
{
    internal sealed partial class bHb
    {
        /// <summary>
        /// Empty constructor for this partial class; it sets no state.
        /// </summary>
        public bHb() { }
    }
}
