/*
 * Abstract contract pairing an integer sequence number with its string form.
 */
namespace byk
{
    internal abstract class SequenceNumberProvider
    {
        public abstract int Number { get; }

        public abstract string FormattedNumber { get; }
    }
}
