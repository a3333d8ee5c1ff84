/*
 * Supplies sequence numbers from Ex.IdentifierGenerator.EW(). Each one is formatted as decimal
 * text left-padded with zeros to ten characters, so 42 becomes 0000000042; PadLeft does not
 * truncate longer values.
 */
namespace byk
{
    internal class PaddedSequenceNumberProvider : SequenceNumberProvider
    {
        private const int PaddedLength = 10;

        public override string FormattedNumber
        {
            get
            {
                return Number.ToString().PadLeft(PaddedLength, '0');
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
