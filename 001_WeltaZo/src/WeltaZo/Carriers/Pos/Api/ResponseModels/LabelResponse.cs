/*
 * Maps the JSON body returned when a label is printed, with RootResponse as the top-level object.
 * RootResponse holds LabelAddress, ExtraService, Commitment and Fee for its nested objects and
 * arrays, so reading RootResponse builds the whole tree at once. Each JSON key comes from the
 * DataMember Name, so mixed casing such as "LabelImage" beside "labelAddress" is copied exactly
 * here.
 */
#region Usings
using System.Collections.Generic;
using System.Runtime.Serialization;
#endregion

namespace WeltaZo.Carriers.Pos.Api.ResponseModels
{
    /// <summary>
    /// Has no DataContract and no members of its own, so the response body is read into the nested
    /// RootResponse; this class only groups the nested types.
    /// </summary>
    class LabelResponse
    {
        /// <summary>
        /// Empty parameterless constructor; there is no state to set up.
        /// </summary>
        public LabelResponse() { }

        /// <summary>
        /// Represents the entire response from USPS when printing a label.
        /// Example:
        /// 
        ///   {
        ///		  "LabelImage": "JVBERi0xLjUNCiW1tbW1DQoxMCAwIG9iag0KPDwvRmlyc3QgMTkgMC...",
        ///		  "labelAddress": {
        ///			  "streetAddress": "...",
        ///			  "secondaryAddress": null,
        ///			  "city": "...",
        ///			  "state": "...",
        ///			  "ZIPCode": "...",
        ///			  "ZIPPlus4": "...",
        ///			  "firstName": null,
        ///			  "lastName": null,
        ///			  "ignoreBadAddress": true
        ///		  },
        ///		  "routingInformation": "...",
        ///		  "trackingNumber": "...",
        ///		  "postage": 7.70,
        ///	      "extraServices": [
        ///          {
        ///            "name": "Certified Mail®",
        ///            "price": 4.15,
        ///            "SKU": "997800887"
        ///          }
        ///        ],
        ///	      "zone": "04",
        ///	      "commitment": {
        ///		      "name": "Ground Advantage",
        ///		      "scheduleDeliveryDate": "2024-02-09"
        ///	      },
        ///		  "weightUOM": "lb",
        ///		  "weight": 10.0000,
        ///		  "fees": [
        ///			  {
        ///				  "name": "Electronic Rate Discount",
        ///				  "SKU": "EleRatDis",
        ///				  "price": -0.21
        ///			  },
        ///			  {
        ///				  "name": "Single Piece Parcel Post Rate Discount",
        ///				  "SKU": "SinPieParPosRatDis",
        ///				  "price": -0.06
        ///			  },
        ///			  {
        ///				  "name": "Commercial Base Pricing",
        ///				  "SKU": "ComBasPri",
        ///				  "price": -0.61
        ///			  }
        ///		  ],
        ///		  "SKU": "990880042"
        ///	  }
        /// </summary>
        [DataContract]
        internal class RootResponse
        {
            #region Properties

            /// <summary>
            /// The label image as the encoded text sent by the service; it is left undecoded here.
            /// </summary>
            [DataMember(Name = "LabelImage")]
            internal string LabelImage { get; set; }

            /// <summary>
            /// Null when the response has no labelAddress object.
            /// </summary>
            [DataMember(Name = "labelAddress")]
            internal LabelAddress LabelAddress { get; set; }

            [DataMember(Name = "routingInformation")]
            internal string RoutingInformation { get; set; }

            [DataMember(Name = "trackingNumber")]
            internal string TrackingNumber { get; set; }

            /// <summary>
            /// A decimal keeps amounts such as 7.70 exact; a missing key leaves 0, which cannot be
            /// told apart from zero postage.
            /// </summary>
            [DataMember(Name = "postage")]
            internal decimal Postage { get; set; }

            /// <summary>
            /// An array of priced extra services; it stays null, not empty, when the key is absent.
            /// </summary>
            [DataMember(Name = "extraServices")]
            internal ExtraService[] ExtraServices { get; set; }

            /// <summary>
            /// Kept as text so a zone such as "04" keeps its leading zero.
            /// </summary>
            [DataMember(Name = "zone")]
            internal string Zone { get; set; }

            [DataMember(Name = "commitment")]
            internal Commitment Commitment { get; set; }

            /// <summary>
            /// The unit for Weight, such as "lb"; Weight means nothing without it.
            /// </summary>
            [DataMember(Name = "weightUOM")]
            internal string WeightUOM { get; set; }

            /// <summary>
            /// In the unit named by WeightUOM, so 10.0000 with "lb" is ten pounds; 0 when absent.
            /// </summary>
            [DataMember(Name = "weight")]
            internal decimal Weight { get; set; }

            /// <summary>
            /// Fee lines can carry negative prices for discounts; the sample's -0.21, -0.06 and
            /// -0.61 sum to -0.88. Null when absent.
            /// </summary>
            [DataMember(Name = "fees")]
            internal List<Fee> Fees { get; set; }

            /// <summary>
            /// The SKU of the mail service itself, separate from the SKUs on each fee and extra
            /// service.
            /// </summary>
            [DataMember(Name = "SKU")]
            internal string SKU { get; set; }
            #endregion
        }

        /// <summary>
        /// Represents the address sent to printer
        /// </summary>
        [DataContract]
        internal class LabelAddress
        {
            #region Properties

            [DataMember(Name = "streetAddress")]
            internal string StreetAddress { get; set; }

            [DataMember(Name = "secondaryAddress")]
            internal string SecondaryAddress { get; set; }

            [DataMember(Name = "city")]
            internal string City { get; set; }

            [DataMember(Name = "state")]
            internal string State { get; set; }

            /// <summary>
            /// ZIPCode and ZIPPlus4 stay strings so leading zeros are not lost.
            /// </summary>
            [DataMember(Name = "ZIPCode")]
            internal string ZIPCode { get; set; }

            [DataMember(Name = "ZIPPlus4")]
            internal string ZIPPlus4 { get; set; }

            [DataMember(Name = "firstName")]
            internal string FirstName { get; set; }

            [DataMember(Name = "lastName")]
            internal string LastName { get; set; }

            /// <summary>
            /// The only non-string member; a bool cannot be null, so a missing key leaves false.
            /// </summary>
            [DataMember(Name = "ignoreBadAddress")]
            internal bool IgnoreBadAddress { get; set; }
            #endregion
        }

        /// <summary>
        /// Represents the Extra Services Fee.
        /// </summary>
        [DataContract]
        internal class ExtraService
        {
            #region Properties

            [DataMember(Name = "name")]
            internal string Name { get; set; }

            /// <summary>
            /// The price of one extra service, such as 4.15; 0 when absent.
            /// </summary>
            [DataMember(Name = "price")]
            internal decimal Price { get; set; }

            [DataMember(Name = "SKU")]
            internal string SKU { get; set; }
            #endregion
        }

        /// <summary>
        /// Represents the delivery commitment.
        /// </summary>
        [DataContract]
        internal class Commitment
        {
            #region Properties

            [DataMember(Name = "name")]
            internal string Name { get; set; }

            /// <summary>
            /// Kept as the raw string from the response; no date format is checked or parsed.
            /// </summary>
            [DataMember(Name = "scheduleDeliveryDate")]
            internal string ScheduleDeliveryDate { get; set; }
            #endregion
        }

        /// <summary>
        /// Represents a specific postage fee, ex: "Parcel Select Ground Fee"
        /// </summary>
        [DataContract]
        internal class Fee
        {
            #region Properties

            [DataMember(Name = "name")]
            internal string Name { get; set; }

            [DataMember(Name = "SKU")]
            internal string SKU { get; set; }

            /// <summary>
            /// A signed amount: discounts arrive as negative values and lower the total.
            /// </summary>
            [DataMember(Name = "price")]
            internal decimal Price { get; set; }
            #endregion
        }
    }
}
