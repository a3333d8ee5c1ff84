/*
 * Data contract holding charge and value amounts for a package, attached as the shippingCost
 * member of PackageDetail. Currency and the two paid flags are always written, while each of the
 * five amounts is left out when it equals 0.0. Nothing here relates the amounts to one another,
 * totals them or checks their signs.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request
{
    [DataContract]
    public class ShippingCost
    {
        private string currency;
        private double tax;
        private double freight;
        private double duty;
        private double declaredValue;
        private double insuredValue;
        private bool dutiesPaid;
        private bool taxesPaid;

        /// <summary>
        /// Always emitted, so an unset currency is written as an explicit null.
        /// </summary>
        [DataMember(Name = "currency")]
        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }

        /// <summary>
        /// Tax = 0.0 is omitted; Tax = 3.2 writes tax with the value 3.2. The same holds for the
        /// four amounts below.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "tax")]
        public double Tax
        {
            get { return tax; }
            set { tax = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "freight")]
        public double Freight
        {
            get { return freight; }
            set { freight = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "duty")]
        public double Duty
        {
            get { return duty; }
            set { duty = value; }
        }

        /// <summary>
        /// DeclaredValue and InsuredValue are independent, and a zero value for either one is
        /// omitted.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "declaredValue")]
        public double DeclaredValue
        {
            get { return declaredValue; }
            set { declaredValue = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "insuredValue")]
        public double InsuredValue
        {
            get { return insuredValue; }
            set { insuredValue = value; }
        }

        /// <summary>
        /// Both flags are always written, so false goes out explicitly instead of being left
        /// absent.
        /// </summary>
        [DataMember(Name = "dutiesPaid")]
        public bool DutiesPaid
        {
            get { return dutiesPaid; }
            set { dutiesPaid = value; }
        }

        [DataMember(Name = "taxesPaid")]
        public bool TaxesPaid
        {
            get { return taxesPaid; }
            set { taxesPaid = value; }
        }
    }
}
