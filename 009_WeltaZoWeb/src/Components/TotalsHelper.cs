/*
 * Rounds money amounts up to whole cents.
 */
namespace WeltaZo.Web.Components
{
    public class TotalsHelper
    {
        public static decimal AmountAsTotalMoney(decimal amount)
        {
            // 12.341 becomes 12.35, and -12.349 becomes -12.34, because Ceiling moves toward
            // positive infinity.
            return decimal.Ceiling(amount * 100) / 100;
        }
    }
}
