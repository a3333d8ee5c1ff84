/*
 * Turns a ship-operation reply into a success flag with a message, plus a flattened ShipmentInfo
 * record with a ship-to customer. The constructor always fills ShipResponse first, so a null reply
 * still yields Result false with a fixed message. Only a non-null reply gets a ShipmentInfo;
 * otherwise that field stays null. Text fields copy the reply's values, with null or empty ones
 * replaced by an empty string, and the three name parts are joined into one contact string.
 */
using System;

namespace WeltaZo.EvsaDex
{
    public class ShipResponseData
    {
        public ShipmentInfo ShipmentInfo;

        public ShipResponse ShipResponse;

        /// <summary>
        /// Leaves both ShipmentInfo and ShipResponse null.
        /// </summary>
        public ShipResponseData()
        {
        }

        public ShipResponseData(ShipResponseType response)
        {
            CreateShipResponse(response);

            if (response != null)
            {
                CreateShipmentInfo(response);
            }
        }

        /// <summary>
        /// Expects ShipResponseBody, its ShipCustomer and that customer's ShipAddress to be
        /// non-null, since each is dereferenced directly.
        /// </summary>
        private void CreateShipmentInfo(ShipResponseType response)
        {
            ShipmentInfo = new ShipmentInfo();
            // Keeps the whole reply body next to the copied fields, so callers can still read
            // values that are not flattened here.
            ShipmentInfo.RawResponse = response.ShipResponseBody;
            ShipmentInfo.Carrier = !string.IsNullOrEmpty(response.ShipResponseBody.ShipCourier) ? response.ShipResponseBody.ShipCourier : string.Empty;
            ShipmentInfo.CarrierShipInstructions = !string.IsNullOrEmpty(response.ShipResponseBody.ShipCourierInstructions) ? response.ShipResponseBody.ShipCourierInstructions : string.Empty;
            ShipmentInfo.DeaClass = !string.IsNullOrEmpty(response.ShipResponseBody.DeaClass) ? response.ShipResponseBody.DeaClass : string.Empty;

            // An empty date leaves DeliveryDate at DateTime's default value. A non-empty one goes
            // through DateTime.Parse with the current culture and throws FormatException if it
            // cannot be read.
            if (!string.IsNullOrEmpty(response.ShipResponseBody.ExpectedDeliveryDate))
            {
                ShipmentInfo.DeliveryDate = DateTime.Parse(response.ShipResponseBody.ExpectedDeliveryDate);
            }

            // Zero or negative package counts become 0; positive ones are converted to int.
            ShipmentInfo.PackageCount = response.ShipResponseBody.NumberOfPackages > 0
                                      ? Convert.ToInt32(response.ShipResponseBody.NumberOfPackages)
                                      : 0;
            ShipmentInfo.RequestedService = !string.IsNullOrEmpty(response.ShipResponseBody.ShipCourierMethod) ? response.ShipResponseBody.ShipCourierMethod : string.Empty;
            ShipmentInfo.SignatureRequired = !string.IsNullOrEmpty(response.ShipResponseBody.SignatureRequired) ? response.ShipResponseBody.SignatureRequired : string.Empty;
            ShipmentInfo.SpecialShipInstructions = !string.IsNullOrEmpty(response.ShipResponseBody.ShipSpecialInstructions) ? response.ShipResponseBody.ShipSpecialInstructions : string.Empty;

            ShipmentInfo.ShipToCustomer = new ShipToCustomer();
            ShipmentInfo.ShipToCustomer.ShipToAddress1 = !string.IsNullOrEmpty(response.ShipResponseBody.ShipCustomer.ShipAddress.ShipAddress1) ? response.ShipResponseBody.ShipCustomer.ShipAddress.ShipAddress1 : string.Empty;
            ShipmentInfo.ShipToCustomer.ShipToAddress2 = !string.IsNullOrEmpty(response.ShipResponseBody.ShipCustomer.ShipAddress.ShipAddress2) ? response.ShipResponseBody.ShipCustomer.ShipAddress.ShipAddress2 : string.Empty;
            ShipmentInfo.ShipToCustomer.ShipToCity = !string.IsNullOrEmpty(response.ShipResponseBody.ShipCustomer.ShipAddress.ShipCity) ? response.ShipResponseBody.ShipCustomer.ShipAddress.ShipCity : string.Empty;
            // The middle name is kept only when present, e.g. "John", empty, "Doe" gives "John
            // Doe".
            ShipmentInfo.ShipToCustomer.ShipToContact = GetContact(response.ShipResponseBody.ShipCustomer.ShipFirstName,
                                                            response.ShipResponseBody.ShipCustomer.ShipMiddleName,
                                                            response.ShipResponseBody.ShipCustomer.ShipLastName);
            ShipmentInfo.ShipToCustomer.ShipToEmail = !string.IsNullOrEmpty(response.ShipResponseBody.ShipCustomer.PriEmail) ? response.ShipResponseBody.ShipCustomer.PriEmail : string.Empty;
            ShipmentInfo.ShipToCustomer.ShipToPhone = !string.IsNullOrEmpty(response.ShipResponseBody.ShipCustomer.PriPhone) ? response.ShipResponseBody.ShipCustomer.PriPhone : string.Empty;
            ShipmentInfo.ShipToCustomer.ShipToReferences = !string.IsNullOrEmpty(response.ShipResponseBody.ShipCustomer.AdditionalNames) ? response.ShipResponseBody.ShipCustomer.AdditionalNames : string.Empty;
            ShipmentInfo.ShipToCustomer.ShipToState = !string.IsNullOrEmpty(response.ShipResponseBody.ShipCustomer.ShipAddress.ShipState) ? response.ShipResponseBody.ShipCustomer.ShipAddress.ShipState : string.Empty;
            ShipmentInfo.ShipToCustomer.ShipToZip = !string.IsNullOrEmpty(response.ShipResponseBody.ShipCustomer.ShipAddress.ShipZip) ? response.ShipResponseBody.ShipCustomer.ShipAddress.ShipZip : string.Empty;
        }

        /// <summary>
        /// Returns empty when all three parts are null or whitespace. Otherwise each part is
        /// trimmed, with blank parts becoming empty, and the parts are joined with single spaces.
        /// One Replace pass turns the double space left by a blank part into one, and Trim drops
        /// spaces at the ends: empty, empty, "Smith" gives "  Smith", then " Smith", then "Smith".
        /// </summary>
        private string GetContact(string first, string middle, string last)
        {
            if (string.IsNullOrEmpty(first) || string.IsNullOrEmpty(first.Trim()))
            {
                if (string.IsNullOrEmpty(middle) || string.IsNullOrEmpty(middle.Trim()))
                {
                    if (string.IsNullOrEmpty(last) || string.IsNullOrEmpty(last.Trim()))
                    {
                        return string.Empty;
                    }
                }
            }

            return (GetNonNullString(first) + " " + GetNonNullString(middle) + " " + GetNonNullString(last)).Replace("  ", " ").Trim();
        }

        /// <summary>
        /// Collapses null, empty and whitespace-only input to an empty string and trims anything
        /// else, e.g. "  Ann " gives "Ann".
        /// </summary>
        private string GetNonNullString(string part)
        {
            if (string.IsNullOrEmpty(part) || string.IsNullOrEmpty(part.Trim()))
            {
                return string.Empty;
            }

            return part.Trim();
        }

        /// <summary>
        /// Result starts true and is cleared by any one of three cases: no reply at all, status
        /// code 100300, or a ResponseNum of 0. When a reply exists, Message always comes from its
        /// status text, even when Result ends up false.
        /// </summary>
        private void CreateShipResponse(ShipResponseType response)
        {
            ShipResponse = new ShipResponse();
            ShipResponse.Result = true;

            if (response == null)
            {
                ShipResponse.Message = "Failed to retrieve order";
                ShipResponse.Result = false;
                return;
            }

            // Expects StatusMsg to be present in the reply body.
            ShipResponse.Message = response.ShipResponseBody.StatusMsg.MessageText;

            if (response.ShipResponseBody.StatusMsg.StatusCode == 100300)
            {
                ShipResponse.Result = false;
            }

            if (response.ShipResponseBody.ResponseNum == 0)
            {
                ShipResponse.Result = false;
            }
        }
    }
    /// <summary>
    /// Flattened shipment fields filled by ShipResponseData from the reply body, with RawResponse
    /// keeping that body unflattened.
    /// </summary>
    public class ShipmentInfo
    {
        public string Carrier { get; set; }

        public string RequestedService { get; set; }

        public string CarrierShipInstructions { get; set; }

        public string SpecialShipInstructions { get; set; }

        public string SignatureRequired { get; set; }

        public int PackageCount { get; set; }

        public DateTime DeliveryDate { get; set; }

        public string DeaClass { get; set; }

        public GetShipResponse RawResponse { get; set; }

        public ShipToCustomer ShipToCustomer;
    }

    public class ShipToCustomer
    {
        public string ShipToContact { get; set; }

        public string ShipToAddress1 { get; set; }

        public string ShipToAddress2 { get; set; }

        public string ShipToCity { get; set; }

        public string ShipToState { get; set; }

        public string ShipToZip { get; set; }

        public string ShipToCountry { get; set; }

        public string ShipToEmail { get; set; }

        public string ShipToPhone { get; set; }

        public string ShipToReferences { get; set; }
    }

    /// <summary>
    /// Outcome of a ship request: Result false marks a failed or rejected lookup, and Message
    /// carries the reply's status text or the fixed failure text.
    /// </summary>
    public class ShipResponse
    {
        public bool Result { get; set; }

        public string Message { get; set; }
    }
}
