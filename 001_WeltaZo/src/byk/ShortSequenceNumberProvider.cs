/*
 * Supplies sequence numbers from Ex.IdentifierGenerator.EW(). FormattedNumber calls ER(7) on its
 * own rather than formatting Number, so the two values are produced independently.
 */
namespace byk
{
    internal class ShortSequenceNumberProvider : SequenceNumberProvider
    {
        private const int FormattedLength = 7;

        public override string FormattedNumber
        {
            get
            {
                return Ex.IdentifierGenerator.ER(FormattedLength);
            }
        }

        public override int Number
        {
            get
            {
                return Ex.IdentifierGenerator.EW();
            }
        }
    }
}
