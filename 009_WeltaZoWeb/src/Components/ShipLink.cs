/*
 * Converts ship link requests between a parameter form with two-letter keys and a Base64 message
 * of that query string. ShipLinkRequestHelper builds a ShipLinkRequest from a raw query string, a
 * parsed collection or a Base64 message. ShipLinkRequest turns itself back into a query string or
 * a msg= message. Empty input and undecodable Base64 yield a request with default values whose
 * IsValid is false.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Extensions;
using RecallOption = WeltaZo.Plugins.dsBaseClass.RecallOption;

namespace WeltaZo.Web.Components
{
    internal class ShipLink
    {
        public sealed class ShipLinkRequestHelper
        {
            public static ShipLinkRequest FromQueryString(string queryString)
            {
                // The empty request from this path leaves the string properties null, unlike the
                // parsed path, which uses empty strings.
                if (string.IsNullOrEmpty(queryString))
                    return new ShipLinkRequest();

                return FromQueryString(System.Web.HttpUtility.ParseQueryString(queryString));
            }
            public static ShipLinkRequest FromQueryString(NameValueCollection parameters)
            {
                var verifier = new ShipLinkRequest();
                if (parameters == null)
                    return verifier;

                verifier.SiteName = parameters["si"] ?? string.Empty;
                verifier.OrderNumber = parameters["or"] ?? string.Empty;
                verifier.ShipmentNumber = parameters["sh"] ?? string.Empty;
                // Only the exact text "1" sets a flag, so "true" or "yes" read as false. For
                // example, or=123&re=1 gives OrderNumber 123, IsRecall true and an empty SiteName.
                verifier.IsRecall = (parameters["re"] ?? string.Empty) == "1";
                verifier.IsAutoShip = (parameters["au"] ?? string.Empty) == "1";
                verifier.ViewCode = parameters["vi"] ?? string.Empty;
                verifier.RecallOption = (RecallOption)StringsAndNumbers.GetNumberOrZero(parameters["ro"]); // DS-6541

                return verifier;
            }
            public static ShipLinkRequest FromMessage(string data)
            {
                var verifier = new ShipLinkRequest();
                if (string.IsNullOrEmpty(data))
                    return verifier;

                var content = DecodeMessage(data);
                // DecodeMessage returns null for text that is not valid Base64, so a corrupted
                // message produces an invalid request instead of an exception.
                if (string.IsNullOrEmpty(content)) return verifier;

                return FromQueryString(content);
            }
                       
            /// <summary>
            /// Plain UTF-8 then Base64, without the msg= prefix that ToMessage adds.
            /// </summary>
            public static string EncodeMessage(string content)
            {
                var rawBytes = Encoding.UTF8.GetBytes(content);
                return Convert.ToBase64String(rawBytes);
            }
            public static string DecodeMessage(string content)
            {
                try
                {
                    var rawBytes = Convert.FromBase64String(content);
                    return Encoding.UTF8.GetString(rawBytes);
                }
                catch
                {
                    return null;
                }
            }
        }

        public sealed class ShipLinkRequest
        {
            /// <summary>
            /// Only the order number decides validity; the site and shipment may be empty.
            /// </summary>
            public bool IsValid
            { get { return !string.IsNullOrWhiteSpace(OrderNumber); } }

            public string SiteName
            { get; set; }
            public string OrderNumber
            { get; set; }
            public string ShipmentNumber
            { get; set; }
            public bool IsRecall
            { get; set; }
            public bool IsAutoShip
            { get; set; }
            public string ViewCode
            { get; set; }
            public RecallOption RecallOption // DS-6541
            { get; set; }
                      
            /// <summary>
            /// The part after msg= is the Base64 of ToQueryString and decodes back through
            /// DecodeMessage.
            /// </summary>
            public string ToMessage()
            {
                var rawBytes = Encoding.UTF8.GetBytes(ToQueryString());
                return "msg=" + Convert.ToBase64String(rawBytes);
            }
            public string ToQueryString()
            {
                // Booleans are written as 1 or 0 and RecallOption as its integer value, matching
                // what FromQueryString reads back. For example, IsRecall true with a RecallOption
                // value of 2 gives re=1 and ro=2.
                var nv = new NameValueCollection
                    {
                        {"si", SiteName},//SITE NAME
                        {"or", OrderNumber},//ORDER NUMBER
                        {"sh", ShipmentNumber},//can be NULL or EMPTY
                        {"re", IsRecall ? "1" : "0"},//recall?
                        {"ro", ((int)RecallOption).ToString()}, // DS-6541
                        {"au", IsAutoShip ? "1" : "0"},//auto ship?
                        {"vi", ViewCode}//view code
                    };

                return Util.ToQueryStringValues(nv);
            }
        }       
    }
}
