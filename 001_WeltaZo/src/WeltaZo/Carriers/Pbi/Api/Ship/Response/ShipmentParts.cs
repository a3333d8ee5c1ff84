using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pbi.Api.Ship.Response
{
    /// <summary>
    /// The parts of a shipment response that the carrier classes read: the rated parcel, the label
    /// documents and their pages, the rate's commitment and dimensional weight, the sender and the
    /// special services' input parameters.
    /// </summary>
    [DataContract]
    public class Parcel
    {
        [DataMember(Name = "weight")]
        public Weight Weight { get; set; }
    }

    [DataContract]
    public class Document
    {
        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "contentType")]
        public string ContentType { get; set; }

        [DataMember(Name = "fileFormat")]
        public string FileFormat { get; set; }

        [DataMember(Name = "pages")]
        public List<Page> Pages { get; set; }
    }

    [DataContract]
    public class Page
    {
        [DataMember(Name = "pageNumber")]
        public int PageNumber { get; set; }

        [DataMember(Name = "contents")]
        public string Contents { get; set; }
    }

    [DataContract]
    public class DeliveryCommitment
    {
        [DataMember(Name = "minEstimatedNumberOfDays")]
        public string MinEstimatedNumberOfDays { get; set; }

        [DataMember(Name = "maxEstimatedNumberOfDays")]
        public string MaxEstimatedNumberOfDays { get; set; }

        [DataMember(Name = "estimatedDeliveryDateTime")]
        public string EstimatedDeliveryDateTime { get; set; }
    }

    [DataContract]
    public class DimensionalWeight
    {
        [DataMember(Name = "unitOfMeasurement")]
        public string UnitOfMeasurement { get; set; }

        [DataMember(Name = "weight")]
        public double Weight { get; set; }
    }

    [DataContract]
    public class FromAddress
    {
        [DataMember(Name = "addressLines")]
        public List<string> AddressLines { get; set; }

        [DataMember(Name = "cityTown")]
        public string CityTown { get; set; }

        [DataMember(Name = "stateProvince")]
        public string StateProvince { get; set; }

        [DataMember(Name = "postalCode")]
        public string PostalCode { get; set; }

        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }
    }

    [DataContract]
    public class InputParameter
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "value")]
        public string Value { get; set; }
    }
}
