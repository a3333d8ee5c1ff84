/*
 * Carries one requested special service: its name, an amount string and three extra values, all
 * fixed at construction. The getters turn null into an empty string, so callers can parse or
 * compare them without null checks. SpecialServiceWorker reads Amount with decimal.TryParse, so a
 * missing amount counts as 0, and it reads int.TryParse for the package count entry. MoneyApplies
 * and OriginalAmount are the only members that can change after construction.
 */
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Common;

namespace WeltaZo.Carriers.Dalsalor.Services.RatingWorkers
{
    internal class SpecialServiceInfo
    {
        #region Private Members

        protected readonly string ServiceName;

        protected readonly string SpecialService;

        protected readonly string StaticValue1;

        protected readonly string StaticValue2;

        protected readonly string StaticValue3;

        protected string S_MoneyApplies;

        private decimal? S_OriginalAmount;

        #endregion

        #region ... Constructor ...
        /// <summary>
        /// Constructor
        /// </summary>
        public SpecialServiceInfo(string specialServiceName, string amount, string value1, string value2, string value3)
        {
            this.ServiceName = specialServiceName;
            // The amount argument is kept in SpecialService and read back through Amount.
            this.SpecialService = amount;
            this.StaticValue1 = value1;
            this.StaticValue2 = value2;
            this.StaticValue3 = value3;
        }

        #endregion

        #region -- Fields --
        
        public string SpecialServiceName
        {
            get { return this.ServiceName; }
        }
                
        public string Amount
        {
            get { return this.SpecialService ?? string.Empty; }
        }

        public string Value1
        {
            get { return this.StaticValue1 ?? string.Empty; }
        }

        public string Value2
        {
            get { return this.StaticValue2 ?? string.Empty; }
        }

        public string Value3
        {
            get { return this.StaticValue3 ?? string.Empty; }
        }

        public string MoneyApplies
        {
            // Reads as "P" until a non-null value is assigned.
            get { return this.S_MoneyApplies ?? "P"; }
            set { this.S_MoneyApplies = value; }
        }

        public decimal? OriginalAmount
        {
            get { return this.S_OriginalAmount; }
            set { this.S_OriginalAmount = value; }
        }

        #endregion
    }
}
