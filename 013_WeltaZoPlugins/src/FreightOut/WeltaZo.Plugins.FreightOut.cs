/*
 * Freight-out rule enumerations: the action taken, an order- or carrier-based condition, and its
 * operator, whose aliases share the values of the members they name.
 */
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Plugins.FreightOut {
    public enum FreightOutAction {
        NoAction, AddPercentage, AddFixedAmount, SetAmount,
        None = NoAction, Percentage = AddPercentage, FixedAmount = AddFixedAmount
    }
    public enum FreightOutConditionType {
        OrderBase, CarrierBase
    }
    public enum FreightOutOperator {
        HasValue, GreaterThan, LessThan, Equals, BeginsWith, EndsWith, IsTrue,
        NoOperator = HasValue
    }
}
