/*
 * Holds the total and net charge of one freight rate; both start at zero.
 */
namespace aDE {
internal class FreightRateResult {

    decimal totalCharge;
    decimal netCharge;
    public decimal TotalCharge {
        get { return totalCharge; }
        set { totalCharge = value; }
    }
    public decimal NetCharge {
        get { return netCharge; }
        set { netCharge = value; }
    }

}
}
