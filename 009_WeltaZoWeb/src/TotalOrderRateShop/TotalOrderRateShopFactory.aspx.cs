/*
 * Answers the client's polling for a total-order rate shop as JSON. Each poll carries a request id
 * (RID) that keys a TORSState in the message-state store, with a 20-minute expiry. The first poll
 * for an id stores a state with HasMore true. It then rates the RateShopRequest or RateRequest in
 * session synchronously, and on a successful result overwrites that state with HasMore false plus
 * the rates. Later polls for the same id only echo the stored HasMore.
 */
using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Plugins.MessageState;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Core;
using WeltaZo.Integration.Resources;
using WeltaZo.Plugins;

namespace WeltaZo.Web.TotalOrderRateShop
{
    public class TotalOrderRateShopFactory : BasePage
    {
        #region Web control event handlers

        /// <summary>
        /// The response is cleared and unbuffered before writing. A request without an action
        /// writes nothing but still carries the JSON content type.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Clear();
            Response.Buffer = false;
            Response.ClearContent();
            Response.ClearHeaders();
            Response.ContentType = "application/json";
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action))
            {
                switch (action)
                {
                    case "RateShop":
                        Response.Write(RateShopOrder());
                        break;
                    default:
                        Response.Write(UnknowActionResult());
                        break;
                }

            }
        }

        #endregion Web Control Event Handlers


        public string RateShopOrder()
        {
            // Success stays true on every path. The outcome is carried only by HasMore.
            TotalOrderRateShopRatesResult rtnValue = new TotalOrderRateShopRatesResult()
            {
                Action = "RateShop",
                Success = true,
                Message = string.Empty
            };

            string stateID = Request.QueryString["RID"];
            // No usable id means there is nothing to track, so the answer is HasMore false and no
            // state is stored.
            if (stateID == null || stateID == "0" || stateID == "undefined")
            {
                rtnValue.HasMore = false;
                return JsonHelper.Serialize<TotalOrderRateShopActionResult>(rtnValue);
            }

            MessageStateController mscontroller = new MessageStateController();
            TORSState state = ByteArrayConverter.ConvertByteArrayToObj<TORSState>(mscontroller.Get(stateID));

            // No stored state for this id means this is the first poll. The HasMore true marker is
            // written before rating starts.
            if (state == null)
            {
                TORSState newState = new TORSState
                {
                    HasMore = true
                };
                mscontroller.Add(stateID, "object", "TORS", DateTime.Now.AddMinutes(20), ByteArrayConverter.ConvertObjToByteArray(newState));
            }
            else
            {
                // A repeat poll returns the stored flag. It is false once a rating has stored its
                // rates, and still true while the first marker stands, including after a rating
                // whose result was unsuccessful.
                if (state.HasMore)
                {
                    rtnValue.HasMore = state.HasMore;
                    return JsonHelper.Serialize<TotalOrderRateShopActionResult>(rtnValue);
                }
                else
                {
                    rtnValue.HasMore = false;
                    return JsonHelper.Serialize<TotalOrderRateShopActionResult>(rtnValue);
                }
            }

            RateShopRequest shopRequest = Session["RateShopRequest"] as RateShopRequest;
            if (null != shopRequest)
            {
                try
                {
                    // The shop request is tried first. After a successful call the client is told
                    // HasMore true, so it polls again and then reads the stored HasMore false.
                    // Whether the rating succeeded is not checked here.
                    RateShop(shopRequest, stateID);
                    rtnValue.HasMore = true;
                    return JsonHelper.Serialize<TotalOrderRateShopActionResult>(rtnValue);
                }
                catch (Exception ex)
                {
                    // A failed rate-shop call is logged, and the single-service RateRequest is
                    // tried next.
                    LogHelper.Log(ex);
                }
            }

            RateRequest request = Session["RateRequest"] as RateRequest;
            if (null != request)
            {
                try
                {
                    RateShop(request, stateID);
                    rtnValue.HasMore = true;
                    return JsonHelper.Serialize<TotalOrderRateShopActionResult>(rtnValue);
                }
                catch (Exception ex)
                {
                    LogHelper.Log(ex);
                }
            }

            // Reached when neither request is in session or both calls threw. The marker with
            // HasMore true stays stored.
            rtnValue.HasMore = false;
            return JsonHelper.Serialize<TotalOrderRateShopActionResult>(rtnValue);
        }

        /// <summary>
        /// The rating proxy is disposed when the using block ends. Only a non-null response whose
        /// RatingResponse.Result is true replaces the stored state, so other responses leave the
        /// earlier marker in place.
        /// </summary>
        protected void RateShop(RateRequest request, string stateID)
        {
            using (var proxy = ServiceLocator.GetRatingService())
            {
                RateResponse response = proxy.Rate(request);

                if (response != null && response.RatingResponse.Result)
                {
                    TORSState newState = new TORSState
                    {
                        HasMore = false,
                        Rates = response.Rates
                    };
                    MessageStateController mscontroller = new MessageStateController();
                    mscontroller.Add(stateID, "object", "TORS", DateTime.Now.AddMinutes(20), ByteArrayConverter.ConvertObjToByteArray(newState));
                }

            }

        }
        /// <summary>
        /// Same flow as the RateRequest overload but calls RateShopExtended and stores
        /// RateShopRates.
        /// </summary>
        protected void RateShop(RateShopRequest request, string stateID)
        {
            using (var proxy = ServiceLocator.GetRatingService())
            {
                RateShopExtendedResponse response = proxy.RateShopExtended(request);

                if (response != null && response.RatingResponse.Result)
                {
                    TORSState newState = new TORSState
                    {
                        HasMore = false,
                        Rates = response.RateShopRates
                    };
                    MessageStateController mscontroller = new MessageStateController();
                    mscontroller.Add(stateID, "object", "TORS", DateTime.Now.AddMinutes(20), ByteArrayConverter.ConvertObjToByteArray(newState));
                }

            }
        }

        /// <summary>
        /// Reply for any action other than "RateShop", with Success false.
        /// </summary>
        public string UnknowActionResult()
        {
            return JsonHelper.Serialize<TotalOrderRateShopActionResult>(new TotalOrderRateShopActionResult()
            {
                Action = "Unknown",
                Success = false,
                Message = "Unknown Action"
            });
        }
    }

    /// <summary>
    /// Poll reply. HasMore true tells the client to poll again with the same id.
    /// </summary>
    public class TotalOrderRateShopRatesResult : TotalOrderRateShopActionResult
    {
        public bool HasMore { get; set; }
    }

    public class TotalOrderRateShopActionResult
    {
        public string Action { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Marked Serializable because it is stored as a byte array through ByteArrayConverter and read
    /// back on later polls.
    /// </summary>
    [Serializable]
    public class TORSState
    {
        public bool HasMore { get; set; }
        /// <summary>
        /// Null in the first marker state; set only after a successful rating.
        /// </summary>
        public PackageRate[] Rates { get; set; }
    }
}
