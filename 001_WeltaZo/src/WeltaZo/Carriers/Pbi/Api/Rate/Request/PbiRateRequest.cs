/*
 * Models the rate request body: sender and recipient addresses, one parcel with weight and
 * dimensions, the list of carrier services to price, and options for the whole shipment.
 * DataMember binds each part to its JSON key, and nested lists of name/value classes carry special
 * service inputs and shipment options.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pbi.Api.Rate.Request
{
    [DataContract]
    public class RateRequest
    {
        [DataMember(Name = "fromAddress")]
        public FromAddress FromAddress { get; set; }

        [DataMember(Name = "toAddress")]
        public ToAddress ToAddress { get; set; }

        [DataMember(Name = "parcel")]
        public Parcel Parcel { get; set; }

        /// <summary>
        /// Each Rate entry names one carrier, service and parcel type combination, so pricing
        /// several services needs several entries.
        /// </summary>
        [DataMember(Name = "rates")]
        public List<Rate> Rates { get; set; }

        [DataMember(Name = "shipmentOptions")]
        public List<ShipmentOption> ShipmentOptions { get; set; }
    }

    [DataContract]
    public class FromAddress
    {
        /// <summary>
        /// The Order values fix the sequence of address fields in the serialized output.
        /// FromAddress has no name, city or state, unlike ToAddress.
        /// </summary>
        [DataMember(Name = "addressLines", Order = 1)]
        public List<string> AddressLines { get; set; }

        [DataMember(Name = "postalCode", Order = 2)]
        public string PostalCode { get; set; }

        [DataMember(Name = "countryCode", Order = 3)]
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

    [DataContract]
    public class Parcel
    {
        [DataMember(Name = "weight")]
        public Weight Weight { get; set; }

        [DataMember(Name = "dimension")]
        public Dimension Dimension { get; set; }
    }

    [DataContract]
    public class Rate
    {
        [DataMember(Name = "carrier")]
        public string Carrier { get; set; }

        [DataMember(Name = "serviceId")]
        public string ServiceId { get; set; }

        [DataMember(Name = "parcelType")]
        public string ParcelType { get; set; }

        [DataMember(Name = "specialServices")]
        public List<SpecialService> SpecialServices { get; set; }

        [DataMember(Name = "inductionPostalCode")]
        public string InductionPostalCode { get; set; }
    }

    [DataContract]
    public class ShipmentOption
    {
        /// <summary>
        /// Shipment options are name/value string pairs that apply to the whole request, not to a
        /// single Rate.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "value")]
        public string Value { get; set; }
    }

    [DataContract]
    public class ToAddress
    {
        [DataMember(Name = "name", Order = 1)]
        public string Name { get; set; }

        [DataMember(Name = "addressLines", Order = 2)]
        public List<string> AddressLines { get; set; }

        [DataMember(Name = "cityTown", Order = 3)]
        public string CityTown { get; set; }

        [DataMember(Name = "stateProvince", Order = 4)]
        public string StateProvince { get; set; }

        [DataMember(Name = "postalCode", Order = 5)]
        public string PostalCode { get; set; }

        [DataMember(Name = "countryCode", Order = 6)]
        public string CountryCode { get; set; }
    }

    [DataContract]
    public class Dimension
    {
        [DataMember(Name = "unitOfMeasurement")]
        public string UnitOfMeasurement { get; set; }

        /// <summary>
        /// Dimensions are decimals in the unit named by UnitOfMeasurement; nothing here converts
        /// them, so they must already be in that unit.
        /// </summary>
        [DataMember(Name = "length")]
        public decimal Length { get; set; }

        [DataMember(Name = "width")]
        public decimal Width { get; set; }

        [DataMember(Name = "height")]
        public decimal Height { get; set; }
    }

    [DataContract]
    public class Weight
    {
        [DataMember(Name = "unitOfMeasurement")]
        public string UnitOfMeasurement { get; set; }

        /// <summary>
        /// Amount is serialized under the key weight, so the JSON nests as parcel.weight.weight;
        /// the decimal is read in the unit given by UnitOfMeasurement.
        /// </summary>
        [DataMember(Name = "weight")]
        public decimal Amount { get; set; }
    }

    [DataContract]
    public class SpecialService
    {
        [DataMember(Name = "specialServiceId")]
        public string SpecialServiceId { get; set; }

        /// <summary>
        /// Input parameters are name/value strings attached to one special service, so a service
        /// that needs several inputs lists several entries.
        /// </summary>
        [DataMember(Name = "inputParameters")]
        public List<InputParameter> InputParameters { get; set; }
    }
}
