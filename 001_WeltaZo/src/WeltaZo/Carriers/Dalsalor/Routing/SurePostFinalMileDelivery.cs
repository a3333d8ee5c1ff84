/*
 * A mutable data holder that pairs a SurePostFinalMileDeliveryCarrier value with six string
 * details. Each property reads and writes its own backing field with no validation or conversion,
 * so a null or empty value is kept exactly as it was set.
 */
namespace WeltaZo.Carriers.Dalsalor.Routing
{
    using WeltaZo.Carriers.Dalsalor.Gateways;

    /// <summary>
    /// Only holds values. Nothing in the class assigns meaning to the six detail slots, and nothing
    /// checks that they are filled.
    /// </summary>
    internal class SurePostFinalMileDelivery
    {
        public SurePostFinalMileDeliveryCarrier Carrier
        {
            get
            {
                return this.carrier;
            }

            set
            {
                this.carrier = value;
            }
        }

        public string Detail1
        {
            get
            {
                return this.detail1;
            }

            set
            {
                this.detail1 = value;
            }
        }

        public string Detail2
        {
            get
            {
                return this.detail2;
            }

            set
            {
                this.detail2 = value;
            }
        }

        public string Detail3
        {
            get
            {
                return this.detail3;
            }

            set
            {
                this.detail3 = value;
            }
        }

        public string Detail4
        {
            get
            {
                return this.detail4;
            }

            set
            {
                this.detail4 = value;
            }
        }

        public string Detail5
        {
            get
            {
                return this.detail5;
            }

            set
            {
                this.detail5 = value;
            }
        }

        public string Detail6
        {
            get
            {
                return this.detail6;
            }

            set
            {
                this.detail6 = value;
            }
        }

        /// <summary>
        /// Fields start as null or the default carrier value until a setter runs.
        /// </summary>
        private SurePostFinalMileDeliveryCarrier carrier;
        private string detail1;
        private string detail2;
        private string detail3;
        private string detail4;
        private string detail5;
        private string detail6;
    }
}
