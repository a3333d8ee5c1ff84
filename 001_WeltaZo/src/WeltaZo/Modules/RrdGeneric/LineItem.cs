/*
 * Plain data holder for one numbered line item: a description, a decimal quantity with a separate
 * unit text, and an amount. The properties set and return their fields with no checks or
 * conversions.
 */
namespace WeltaZo.Modules.RrdGeneric
{
    class LineItem
    {
        private int number;
        private string description;
        private decimal quantity;
        private string unit;
        private decimal amount;

        public int Number
        {
            get { return number; }
            set { number = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        public decimal Amount 
        {
            get { return amount; }
            set { amount = value; }
        }
    }
}
