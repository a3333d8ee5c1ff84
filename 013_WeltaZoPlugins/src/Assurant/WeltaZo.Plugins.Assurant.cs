/*
 * Enumerations for the Assurant plugin: its run mode, comparison operators for conditions, and
 * which rate, if any, is added to a declared value.
 */
using WeltaZo.Plugins.Helpers;

namespace WeltaZo.Plugins.Assurant {
    public enum AssurantMode {
        Production, Test
    }

    public enum ConditionOperators {
        HasValue, GreaterThan, LessThan, Equals, BeginsWith, EndsWith, IsTrue,
        Has = HasValue, More = GreaterThan, Less = LessThan, Begins = BeginsWith, Ends = EndsWith, True = IsTrue
    }

    public enum DeclaredValueType {
        DeclaredValue,
        DeclaredValuePlusPubRate,
        DeclaredValuePlusNegRate,
    }

}
