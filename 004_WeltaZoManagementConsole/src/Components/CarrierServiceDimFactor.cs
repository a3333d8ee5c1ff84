/*
 * Property bag for one carrier service's dimensional-weight settings; the factor and expression
 * are kept as strings, unparsed and unvalidated.
 */
namespace WeltaZo.ManagementConsole.Components
{
    public class CarrierServiceDimFactor
    {
        public string CarrierAbbreviation { get; set; }
        public string CarrierServiceCode { get; set; }
        public string CarrierServiceName { get; set; }
        public string CarrierServiceDimWeightFactor { get; set; }
        public string CarrierServiceDimWeightExpression { get; set; }
        public string ServiceDescription { get; set; }

        public CarrierServiceDimFactor() { }
    }
}
