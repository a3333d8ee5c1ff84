/*
 * Defines the data carriers for delivery and fetch operations. Request classes hold the inputs for
 * getting, listing, updating and cancelling, and response classes hold what comes back. Each
 * response class with a payload tags that property with ResponseDataAttribute, and the list
 * request tags each property that becomes a named argument with RequestArgumentAttribute and a
 * DataArgument value. Untagged properties, such as Id and the Update objects, carry no argument
 * name. The list request keeps its date bounds as round-trip text, so the DateTime? properties are
 * views over the tagged text properties.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Runtime.Serialization.Json;
using System.Collections.Concurrent;
using System.Net.Cache;
using WeltaZo.Carriers.Dlv.Proxy;
namespace WeltaZo.Carriers.Dlv.Api
{
    using Delivery = WeltaZo.Carriers.Dlv.Proxy.Delivery;
    /// <summary>
    /// Only Delivery is tagged as the payload; Price sits beside it as a plain value.
    /// </summary>
    class CreateDeliveryResponse
    {
        private Delivery delivery;
        private double price;
        [ResponseData]
        public Delivery Delivery
        {
            get { return delivery; }
            set { delivery = value; }
        }
        public double Price
        {
            get { return price; }
            set { price = value; }
        }
    }//CreateDeliveryResponse
    class GetDeliveryResponse
    {
        private Delivery delivery;
        [ResponseData]
        public Delivery Delivery
        {
            get { return delivery; }
            set { delivery = value; }
        }
    }//GetDeliveryResponse
    class ListDeliveriesResponse
    {
        private List<Delivery> deliveries;
        [ResponseData]
        public List<Delivery> Deliveries
        {
            get { return deliveries; }
            set { deliveries = value; }
        }
    }//ListDeliveriesResponse
    /// <summary>
    /// Neither Id nor Update is tagged, so neither is marked as a named request argument.
    /// </summary>
    class UpdateDeliveryRequest
    {
        private string id;
        private DeliveryUpdate update;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        public DeliveryUpdate Update
        {
            get { return update; }
            set { update = value; }
        }
    }//UpdateDeliveryRequest
    class UpdateDeliveryResponse
    {
        private Delivery delivery;
        [ResponseData]
        public Delivery Delivery
        {
            get { return delivery; }
            set { delivery = value; }
        }
    }//UpdateDeliveryResponse
    class CancelDeliveryRequest
    {
        private string id;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
    }//CancelDeliveryRequest
    /// <summary>
    /// Has no members; it only gives the cancel call a response type.
    /// </summary>
    class CancelDeliveryResponse
    {
    }//CancelDeliveryResponse
    /// <summary>
    /// Wraps a FetchEstimate as its tagged payload, the same shape as GetFetchEstimateResponse.
    /// </summary>
    class CreateFetchEstimateResponse
    {
        private FetchEstimate estimate;
        [ResponseData]
        public FetchEstimate Estimate
        {
            get { return estimate; }
            set { estimate = value; }
        }
    }//CreateFetchEstimateResponse
    class GetFetchEstimateRequest
    {
        private string id;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
    }//GetFetchEstimateRequest
    class GetFetchEstimateResponse
    {
        private FetchEstimate estimate;
        [ResponseData]
        public FetchEstimate Estimate
        {
            get { return estimate; }
            set { estimate = value; }
        }
    }//GetFetchEstimateResponse
    class CreateFetchResponse
    {
        private Fetch fetch;
        [ResponseData]
        public Fetch Fetch
        {
            get { return fetch; }
            set { fetch = value; }
        }
    }//CreateFetchResponse
    class GetFetchRequest
    {
        private string id;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
    }//GetFetchRequest
    class GetFetchResponse
    {
        private Fetch fetch;
        [ResponseData]
        public Fetch Fetch
        {
            get { return fetch; }
            set { fetch = value; }
        }
    }//GetFetchResponse
    /// <summary>
    /// Page and PerPage are nullable, so they stay null when not set.
    /// </summary>
    class ListFetchesRequest
    {
        private int? page;
        private int? perPage;
        private string storeId;
        private FetchStatus status;
        private string since;
        private string until;
        [RequestArgument(DataArgument.page)]
        public int? Page
        {
            get { return page; }
            set { page = value; }
        }
        [RequestArgument(DataArgument.per_page)]
        public int? PerPage
        {
            get { return perPage; }
            set { perPage = value; }
        }
        [RequestArgument(DataArgument.store_id)]
        public string StoreId
        {
            get { return storeId; }
            set { storeId = value; }
        }
        [RequestArgument(DataArgument.status)]
        public FetchStatus Status
        {
            get { return status; }
            set { status = value; }
        }
        /// <summary>
        /// Parses SinceText back, giving null when the text is null (never set) or empty (set to
        /// null); the result is a fresh parsed value and may differ in Kind from the DateTime that
        /// was assigned.
        /// </summary>
        public DateTime? Since
        {
            get
            {
                if (string.IsNullOrEmpty(SinceText)) return null;
                return DateTime.Parse(SinceText);
            }
            // Null stores an empty string; otherwise the time is moved to UTC (a Local value at
            // +02:00 goes back two hours, and ToUniversalTime treats Unspecified as local) and
            // written in the "o" round-trip format. FindSystemTimeZoneById throws
            // TimeZoneNotFoundException if the system has no zone with the id "UTC".
            set
            {
                this.SinceText = value == null
                                ? String.Empty
                                : TimeZoneInfo.ConvertTime(((DateTime)value).ToUniversalTime(), TimeZoneInfo.Utc,
                                                           TimeZoneInfo.FindSystemTimeZoneById("UTC")).ToString("o");
            }
        }
        /// <summary>
        /// Same conversions as Since, applied to UntilText.
        /// </summary>
        public DateTime? Until
        {
            get
            {
                if (string.IsNullOrEmpty(UntilText)) return null;
                return DateTime.Parse(UntilText);
            }
            set
            {
                this.UntilText = value == null
                                ? String.Empty
                                : TimeZoneInfo.ConvertTime(((DateTime)value).ToUniversalTime(), TimeZoneInfo.Utc,
                                                           TimeZoneInfo.FindSystemTimeZoneById("UTC")).ToString("o");
            }
        }
        /// <summary>
        /// The private setter means this text changes only through Since, so it is null, empty, or
        /// the formatted UTC time.
        /// </summary>
        [RequestArgument(DataArgument.since)]
        public string SinceText
        {
            get { return since; }
            private set { since = value; }
        }
        [RequestArgument(DataArgument.until)]
        public string UntilText
        {
            get { return until; }
            private set { until = value; }
        }
    }//ListFetchesRequest
    class ListFetchesResponse
    {
        private List<Fetch> fetches;
        [ResponseData]
        public List<Fetch> Fetches
        {
            get { return fetches; }
            set { fetches = value; }
        }
    }//ListFetchesResponse
    class UpdateFetchRequest
    {
        private string id;
        private FetchUpdate update;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        public FetchUpdate Update
        {
            get { return update; }
            set { update = value; }
        }
    }//UpdateFetchRequest
    class UpdateFetchResponse
    {
        private Fetch fetch;
        [ResponseData]
        public Fetch Fetch
        {
            get { return fetch; }
            set { fetch = value; }
        }
    }//UpdateFetchResponse
    class CancelFetchRequest
    {
        private string id;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
    }//CancelFetchRequest
    class CancelFetchResponse
    {
    }//CancelFetchResponse
    /// <summary>
    /// Marker with no members; it tags the payload property of a response class.
    /// </summary>
    class ResponseDataAttribute : Attribute { }//ResponseDataAttribute
    /// <summary>
    /// Names, through a DataArgument value, the argument that a tagged request property stands for.
    /// </summary>
    class RequestArgumentAttribute : Attribute
    {
        private DataArgument argument;
        public RequestArgumentAttribute(DataArgument argument)
        {
            Argument = argument;
        }

        public DataArgument Argument
        {
            get { return argument; }
            set { argument = value; }
        }
    }//RequestArgumentAttribute
}
