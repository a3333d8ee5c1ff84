/*
 * Holds the remaining delivery and fetch request types and two JSON helpers. GetDeliveryRequest
 * and ListDeliveriesRequest keep an Expand list and derive a comma-joined ExpandText tagged as the
 * expand argument. JsonRequestWriter serializes an object to a caller's stream and also captures
 * the same JSON as a string, reusing one DataContractJsonSerializer per type from a static cache
 * shared by all instances. JsonResponse keeps raw JSON text and turns it into a typed object on
 * demand, and TryParse records any exception instead of throwing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Collections.Concurrent;
using System.Net.Cache;
using WeltaZo.Carriers.Dlv.Proxy;
namespace WeltaZo.Carriers.Dlv.Api
{
    class GetDeliveryRequest
    {
        private string id;
        private List<AdditionalData> expand;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        public List<AdditionalData> Expand
        {
            get { return expand; }
            set { expand = value; }
        }
        /// <summary>
        /// Joins each Expand element's ToString with ", ", so two values a and b give "a, b"; a
        /// null or empty list gives an empty string. With no setter, it always follows the current
        /// Expand list.
        /// </summary>
        [RequestArgument(DataArgument.expand)]
        public string ExpandText
        {
            get
            {
                if (Expand == null) return string.Empty;
                return string.Join(", ", Expand);
            }
        }

    }//GetDeliveryRequest
    class ListDeliveriesRequest
    {
        private int? page;
        private int? perPage;
        private string storeId;
        private DeliveryStatus status;
        private string orderReference;
        private List<AdditionalData> expand;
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
        public DeliveryStatus Status
        {
            get { return status; }
            set { status = value; }
        }
        public DateTime? Since
        {
            get
            {
                if (string.IsNullOrEmpty(SinceText)) return null;
                return DateTime.Parse(SinceText);
            }
            set
            {
                // Null stores an empty string; other values go to UTC and are written in the "o"
                // round-trip format, so the tagged SinceText carries the bound.
                this.SinceText = value == null
                                ? String.Empty
                                : TimeZoneInfo.ConvertTime(((DateTime)value).ToUniversalTime(), TimeZoneInfo.Utc,
                                                           TimeZoneInfo.FindSystemTimeZoneById("UTC")).ToString("o");
            }
        }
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
        [RequestArgument(DataArgument.order_reference)]
        public string OrderReference
        {
            get { return orderReference; }
            set { orderReference = value; }
        }
        public List<AdditionalData> Expand
        {
            get { return expand; }
            set { expand = value; }
        }
        /// <summary>
        /// Derived from Expand in the same way as in GetDeliveryRequest.
        /// </summary>
        [RequestArgument(DataArgument.expand)]
        public string ExpandText
        {
            get
            {
                if (Expand == null) return string.Empty;
                return string.Join(", ", Expand);
            }
        }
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
    }//ListDeliveriesRequest
    /// <summary>
    /// No property is tagged with RequestArgumentAttribute.
    /// </summary>
    class CreateFetchEstimateRequest
    {
        private StoreIdType storeIdType;
        private string storeId;
        private FetchEstimateOrder order;
        public StoreIdType StoreIdType
        {
            get { return storeIdType; }
            set { storeIdType = value; }
        }
        public string StoreId
        {
            get { return storeId; }
            set { storeId = value; }
        }
        public FetchEstimateOrder Order
        {
            get { return order; }
            set { order = value; }
        }
    }//CreateFetchEstimateRequest
    class CreateFetchRequest
    {
        private StoreIdType storeIdType;
        private string storeId;
        private FetchOrder order;
        public StoreIdType StoreIdType
        {
            get { return storeIdType; }
            set { storeIdType = value; }
        }
        public string StoreId
        {
            get { return storeId; }
            set { storeId = value; }
        }
        public FetchOrder Order
        {
            get { return order; }
            set { order = value; }
        }
    }//CreateFetchRequest
    /// <summary>
    /// Error holds the exception from the last failed TryParse, and a later success does not clear
    /// it.
    /// </summary>
    class JsonResponse
    {
        private string rawJson;
        private Exception error;
        //constructor
        public JsonResponse(string raw)
        {
            Raw = raw;
        }

        //properties

        public string Raw
        {
            get { return rawJson; }
            private set { rawJson = value; }
        }
        /// <summary>
        /// Returns true only when Parse gives a non-null object. A thrown exception is stored in
        /// Error and yields false. A null result also yields false but leaves Error unchanged. The
        /// parsed object is discarded, so a caller who needs it calls Parse again.
        /// </summary>
        public bool TryParse<T>()
        {
            try
            {
                if (Parse<T>() != null) return true;
            }
            catch (Exception ex)
            {
                Error = ex;
                return false;
            }
            return false;
        }
        //public methods

        public T Parse<T>()
        {
            // A new serializer is built on every call; nothing is cached here, unlike in
            // JsonRequestWriter.
            DataContractJsonSerializer parser = new DataContractJsonSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream())
            using (StreamWriter writer = new StreamWriter(stream))
            {
                // Flush pushes the buffered text into the stream, and the rewind lets ReadObject
                // start at the first byte; without either, the reader would find no data.
                writer.Write(Raw);
                writer.Flush();
                stream.Position = 0;

                // Malformed JSON or a mismatched shape makes ReadObject throw; Parse lets that
                // escape, and TryParse catches it.
                return (T)parser.ReadObject(stream);
            }
        }
        public Exception Error
        {
            get { return error; }
            private set { error = value; }
        }
    }
    class JsonRequestWriter
    {
        //properties
        private static ConcurrentDictionary<Type, DataContractJsonSerializer> serializers = new ConcurrentDictionary<Type, DataContractJsonSerializer>();

        /// <summary>
        /// Comes from the static per-type cache, so writers for the same type share one serializer.
        /// </summary>
        private readonly DataContractJsonSerializer jsonSerializer;
        private bool succeeded;
        private string errorMessage;
        private string json;


        //constructor
        public JsonRequestWriter(Type objectType)
        {
            //create the serializer object for the specific type passed in
            jsonSerializer = GetSerializer(objectType);
        }

        //public methods

        public void Write(Stream targetStream, object obj)
        {
            //write the object to the target stream, and also to the string
            jsonSerializer.WriteObject(targetStream, obj);
            // The object is serialized a second time, into memory, only to capture its text. The
            // earlier write to targetStream sits outside this try, so its exceptions reach the
            // caller; only failures here are caught, setting ErrorMessage and Succeeded to false
            // while Json keeps any earlier value.
            try
            {
                using (MemoryStream mem = new MemoryStream())
                {
                    jsonSerializer.WriteObject(mem, obj);
                    mem.Position = 0;
                    using (StreamReader stream = new StreamReader(mem))
                    {
                        Json = stream.ReadToEnd();
                        Succeeded = true;
                    }
                }

            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                Succeeded = false;
            }

        }
        /// <summary>
        /// TryGetValue skips building a serializer when the type is already cached. On a miss, the
        /// serializer is constructed before GetOrAdd runs, so two threads racing on one type may
        /// each build one, but both get back the single stored instance.
        /// </summary>
        private static DataContractJsonSerializer GetSerializer(Type specificSerializer)
        {
            DataContractJsonSerializer serializer;
            if (!serializers.TryGetValue(specificSerializer, out serializer))
            {
                serializer = serializers.GetOrAdd(specificSerializer, new DataContractJsonSerializer(specificSerializer));
            }
            return serializer;
        }
        /// <summary>
        /// Stays false until a Write captures JSON text; it reflects only that capture, not the
        /// write to the target stream.
        /// </summary>
        public bool Succeeded
        {
            get { return succeeded; }
            private set { succeeded = value; }
        }
        public string ErrorMessage
        {
            get { return errorMessage; }
            private set { errorMessage = value; }
        }
        public string Json
        {
            get { return json; }
            private set { json = value; }
        }
    }
}
