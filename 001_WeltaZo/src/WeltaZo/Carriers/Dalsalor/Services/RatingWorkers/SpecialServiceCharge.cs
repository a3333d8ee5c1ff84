/*
 * Holds the result of pricing one special service: its name plus a public and a negotiated charge.
 * The one-argument constructor gives zero on both sides. Both charges stay settable after
 * construction, which SpecialServiceWorker.Process relies on when it overwrites one side with a
 * value computed from the counterpart base.
 */
namespace WeltaZo.Carriers.Dalsalor.Services.RatingWorkers
{
    internal class SpecialServiceCharge
    {
        protected readonly string ServiceName;

        protected decimal PubCharge;

        protected decimal NegCharge;


        public SpecialServiceCharge(string specialServiceName)
            : this(specialServiceName, decimal.Zero, decimal.Zero)
        {
        }
        public SpecialServiceCharge(string specialServiceName, decimal pubRate, decimal negRate)
        {
            this.ServiceName = specialServiceName;
            this.PubCharge = pubRate;
            this.NegCharge = negRate;
        }

        public string SpecialServiceName
        {
            get { return this.ServiceName; }
        }

        public virtual decimal PublicCharge
        {
            get { return this.PubCharge; }
            set { this.PubCharge = value; }
        }

        public virtual decimal NegotiatedCharge
        {
            get { return this.NegCharge; }
            set { this.NegCharge = value; }
        }

    }
}
