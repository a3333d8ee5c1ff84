/*
 * A label whose ToZpl returns an empty string, so it produces no printer commands.
 */
namespace WeltaZo.Carriers.Umi.Label
{
    internal class UmiBlankLabel : UmiDalsalorReadyLabel
    {
        public UmiBlankLabel()
        {
        }

        public override string ToZpl()
        {
            return string.Empty;
        }
    }
}
