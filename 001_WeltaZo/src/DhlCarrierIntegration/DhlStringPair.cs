/*
 * Holds two strings, FirstValue and SecondValue, as a mutable pair with no checks on either value.
 */
using System.Xml.Serialization;

namespace DhlCarrierIntegration
{
    internal class DhlStringPair
    {
        private string firstValue;
        public string FirstValue
        {
            get { return firstValue; }
            set { firstValue = value; }
        }

        private string secondValue;
        public string SecondValue
        {
            get { return secondValue; }
            set { secondValue = value; }
        }
    }
}
