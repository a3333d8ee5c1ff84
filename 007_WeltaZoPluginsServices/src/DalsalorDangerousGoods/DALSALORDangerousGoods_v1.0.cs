/*
 * Plain data classes with public get/set properties that hold a dangerous-goods service response:
 * a status code and description, alerts with optional element-level detail, a transaction
 * reference, and per-package chemical record results. There is no logic here; other code fills and
 * reads the nested objects.
 */
namespace WeltaZo.Plugins.Services.DalsalorDangerousGoods
{
    using System.Xml.Serialization;

    /// <summary>
    /// Both alert arrays stay null unless something sets them, so readers should check before
    /// indexing.
    /// </summary>
    public class Response
    {

        public Responsestatus ResponseStatus { get; set; }

        public Alert[] Alert { get; set; }

        public Alertdetail[] AlertDetail { get; set; }

        public Transactionreference TransactionReference { get; set; }

    }

    public class Responsestatus
    {

        public string Code { get; set; }

        public string Description { get; set; }

    }

    public class Transactionreference2
    {

        public string CustomerContext { get; set; }

    }

    public class Alert
    {

        public string Code { get; set; }

        public string Description { get; set; }
    }

    public class Alertdetail
    {

        public string Code { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Level and the nested identifier's Code and Value point to the element that the alert
        /// concerns.
        /// </summary>
        public Elementlevelinformation ElementLevelInformation { get; set; }
    }

    public class Elementlevelinformation
    {

        public string Level { get; set; }

        public Elementidentifier ElementIdentifier { get; set; }
    }

    public class Elementidentifier
    {
        public string Code { get; set; }

        public string Value { get; set; }
    }

    public class Service2
    {
        public string Code { get; set; }
    }

    public class Packageresult
    {

        public string PackageIdentifier { get; set; }

        public string AccessibleIndicator { get; set; }

        public string EuropeBUIndicator { get; set; }

        /// <summary>
        /// Despite the plural name, this holds one Chemicalrecordresult, not an array.
        /// </summary>
        public Chemicalrecordresult ChemicalRecordResults { get; set; }
    }

    /// <summary>
    /// All ADR fields are strings, so any numeric points or units must be parsed by the caller.
    /// </summary>
    public class Chemicalrecordresult
    {

        public string ChemicalRecordIdentifier { get; set; }

        public string ADRPoints { get; set; }

        public string TransportCategory { get; set; }

        public string TunnelRestrictionCode { get; set; }

        public string ADRUnits { get; set; }
    }

}
