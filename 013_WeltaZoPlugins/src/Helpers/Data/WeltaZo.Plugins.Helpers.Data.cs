using System;

namespace WeltaZo.Plugins.Helpers.Data {
    /// <summary>
    /// Each format lists its CLR type. The Nullable variants allow null, and Money shares the
    /// decimal type with Decimal.
    /// </summary>
    public enum DataFormat {
        Boolean,         //bool
        BooleanNullable,   //bool?
        DateString,      //string
        DateTime,        //datetime
        DateTimeNullable,  //DateTime?
        Decimal,         //decimal
        DecimalNullable,   //decimal?
        Integer,         //int
        IntegerNullable,   //int?
        Money,           //decimal
        MoneyNullable,     //decimal?
        String,          //string
        /// <summary>
        /// Like String, except a missing value becomes an empty string instead of null.
        /// </summary>
        StringDefaultEmpty //string
    }
}
