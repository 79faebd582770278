/*
 * Defines the bus messages for uploading a package into the repository and for querying, fetching
 * and replicating store items. Each request and response class is a thin wrapper around a
 * JSON-mapped body class. Its public properties read and write a body object that is parsed lazily
 * from BodyString and cached. That cached object is serialized back to UTF-8 JSON when the message
 * body bytes are produced. The upload request is the one exception: it carries raw file bytes as
 * its body and keeps its scalar fields as string header properties. Static ToLv/FromLv pairs
 * rewrite a generic message's body between the default JSON converters and the LabVIEW converter.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.MessageBus.JsonConverters;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// The attribute and the constructor both use the Name constant, so the registered message name
    /// and the name sent on the wire cannot drift apart.
    /// </summary>
    [Message(Name = RepositoryUploadPackageRequest.Name)]
    public class RepositoryUploadPackageRequest : RequestMessage
    {
        public const string Name = "RepositoryUploadPackageRequest";
        /// <summary>
        /// For requests this value goes in the base-constructor slot where responses pass
        /// routingSource.ReplyTo.
        /// </summary>
        private const string RoutingParam = "Repository";

        /// <summary>
        /// Rebuilds a received message from its header and raw body bytes. The scalar properties
        /// are then read from the header through the Get*Property calls, not from the body.
        /// </summary>
        [JsonConstructorAttribute]
        public RepositoryUploadPackageRequest(
        MessageHeader header, byte[] body)
        : base(header, body)
        {
        }
        /// <summary>
        /// The content type is application/octet-stream because the body is the package file
        /// itself. The four scalar arguments become header properties through the property setters.
        /// </summary>
        public RepositoryUploadPackageRequest(bool shouldOverwrite, string fileName, string uploadId, bool deferJob, byte[] body)
        : base(Name, "application/octet-stream", RoutingParam)
        {
            ShouldOverwrite = shouldOverwrite;
            FileName = fileName;
            UploadId = uploadId;
            DeferJob = deferJob;
            // A null body becomes an empty array, so BodyBytes is never left null by this
            // constructor.
            Body = body ?? new byte[0];
        }

		// The Body property is called implicitly from JToken deserialization if we don't mark it as ignore and deserializing the file bytes again on the message bus service overloads its memory (bad)
        [JsonIgnore]
        public byte[] Body
        {
            get
            {
                return BodyBytes;
            }
            set
            {
                BodyBytes = value;
            }
        }

        /// <summary>
        /// The flag is kept as a header property string rather than in the body. The setter writes
        /// "True" or "False", and GetBoolProperty reads that string back.
        /// </summary>
        [JsonIgnore]
		public bool ShouldOverwrite
        {
            get
            {
                return GetBoolProperty("ShouldOverwrite");
            }
            set
            {
                // Convert.ToString with InvariantCulture gives "True"/"False" whatever the machine
                // locale is.
                SetProperty("ShouldOverwrite", Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// FileName goes through the same header-property path as the flags. A null value is passed
        /// on as whatever Convert.ToString returns for a null string.
        /// </summary>
        [JsonIgnore]
		public string FileName
        {
            get
            {
                return GetStringProperty("FileName");
            }
            set
            {
                SetProperty("FileName", Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// UploadId is also returned by RepositoryUploadPackageResponse, so a caller can pair the
        /// response with the file it sent.
        /// </summary>
        [JsonIgnore]
        public string UploadId
        {
            get
            {
                return GetStringProperty("UploadId");
            }
            set
            {
                SetProperty("UploadId", Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// DeferJob follows the same string round trip as ShouldOverwrite, through GetBoolProperty
        /// and the invariant-culture setter.
        /// </summary>
        [JsonIgnore]
        public bool DeferJob
        {
            get
            {
                return GetBoolProperty("DeferJob");
            }
            set
            {
                SetProperty("DeferJob", Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

		/// <summary>
		/// Returns an empty array instead of serializing an object. The actual payload is whatever
		/// Body has placed in BodyBytes.
		/// </summary>
		protected override byte[] GetMessageBodyAsBytes()
		{
			return new byte[] {};
		}

    }

    /// <summary>
    /// JSON shape of the upload response body. The JsonProperty names give camelCase keys, for
    /// example {"jobId":"j1","uploadId":"u1"}.
    /// </summary>
    public class RepositoryUploadPackageResponseBody
    {
        [JsonProperty("jobId")]
        public string JobId { get; set; }
        [JsonProperty("uploadId")]
        public string UploadId { get; set; }
    }
    /// <summary>
    /// Response to the upload request. Its body is JSON, unlike the request's raw bytes.
    /// </summary>
    [Message(Name = RepositoryUploadPackageResponse.Name)]
    public class RepositoryUploadPackageResponse : ResponseMessage
    {
        public const string Name = "RepositoryUploadPackageResponse";
        /// <summary>
        /// Caches the parsed body. It stays null until MessageBody is first read, and all property
        /// reads and writes then share this one instance.
        /// </summary>
        private RepositoryUploadPackageResponseBody _body;

        [JsonConstructorAttribute]
        public RepositoryUploadPackageResponse(
            MessageHeader header, byte[] body)
            : base(header, body)
        {
        }
        /// <summary>
        /// Success constructor. It addresses the reply to routingSource.ReplyTo and fills the JSON
        /// body through the property setters.
        /// </summary>
        public RepositoryUploadPackageResponse(IRoutingSource routingSource, string jobId, string uploadId)
            : base(Name, "application/json", routingSource.ReplyTo)
        {
            // Copies the request's correlation id onto the response, so the response carries the
            // same id as the request it answers.
            CorrelationId = routingSource.CorrelationId;

            JobId = jobId;
            UploadId = uploadId;
        }
        /// <summary>
        /// Error constructor. It sets no body fields, so serializing the message produces an empty
        /// body object with default values.
        /// </summary>
        public RepositoryUploadPackageResponse(IRoutingSource routingSource, Error error)
            : base(Name, "application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;
            Error = error;
        }

        /// <summary>
        /// Reading JobId forces MessageBody to parse BodyString on first use. Writing it changes
        /// the cached object that GetMessageBodyAsBytes later serializes.
        /// </summary>
        [JsonIgnore]
        public string JobId
        {
            get
            {
                return MessageBody.JobId;
            }
            set
            {
                MessageBody.JobId = value;
            }
        }

        [JsonIgnore]
        public string UploadId
        {
            get
            {
                return MessageBody.UploadId;
            }
            set
            {
                MessageBody.UploadId = value;
            }
        }

        /// <summary>
        /// Lazy accessor shared by every body property of this class. It runs the parse at most
        /// once per instance.
        /// </summary>
        [JsonIgnore]
        private RepositoryUploadPackageResponseBody MessageBody
        {
            get
            {
                // After the first access _body is non-null, so later changes to BodyString are not
                // re-read.
                if (_body == null)
                {
                    string existingBody = BodyString;
                    // A message built through the non-JSON constructors has no body string yet, so
                    // it starts from a fresh object instead of parsing.
                    if (string.IsNullOrEmpty(existingBody))
                    {
                        _body = new RepositoryUploadPackageResponseBody();
                    }
                    else
                    {
                        // Parses the received JSON with the default converters, the same set
                        // GetMessageBodyAsBytes uses when writing.
                        _body = JsonConvert.DeserializeObject<RepositoryUploadPackageResponseBody>(existingBody, MessageBase.DefaultConverters);
                    }
                }
                return _body;
            }
        }

        /// <summary>
        /// Serializes the cached body, including any property changes made after the message was
        /// received, as UTF-8 JSON.
        /// </summary>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// Decodes the generic body with the default converters and re-encodes it with
        /// LabviewJsonConverter. Only fields mapped on the body class survive this round trip, and
        /// the generic message's BodyBytes are replaced in place.
        /// </summary>
        public static void ToLv(GenericMessage generic)
        {
            var messageBody = JsonConvert.DeserializeObject<RepositoryUploadPackageResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// The reverse of ToLv: it parses LabVIEW-format JSON and writes it back with the default
        /// converters.
        /// </summary>
        public static void FromLv(GenericMessage generic)
        {
            var messageBody = JsonConvert.DeserializeObject<RepositoryUploadPackageResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// Builds a pipe-separated summary. For example, JobId "j1" and UploadId "u1" give
        /// "JobId=j1 | UploadId=u1 | ", including the trailing separator.
        /// </summary>
        public string GetBodyLogString()
        {
            string builder = "";
            builder += string.Format(CultureInfo.InvariantCulture, "JobId={0} | ", JobId);
            builder += string.Format(CultureInfo.InvariantCulture, "UploadId={0} | ", UploadId);
            return builder;
        }
    }

    /// <summary>
    /// Query text plus paging values. Missing pageSize or pageNumber keys deserialize to 0.
    /// </summary>
    public class RepositoryQueryStoreItemsRequestBody
    {
        [JsonProperty("query")]
        public string Query { get; set; }
        [JsonProperty("pageSize")]
        public int PageSize { get; set; }
        [JsonProperty("pageNumber")]
        public int PageNumber { get; set; }
    }
    /// <summary>
    /// Paged query request. It is routed like the upload request but carries a JSON body instead of
    /// header properties.
    /// </summary>
    [Message(Name = RepositoryQueryStoreItemsRequest.Name)]
    public class RepositoryQueryStoreItemsRequest : RequestMessage
    {
        public const string Name = "RepositoryQueryStoreItemsRequest";
        private const string RoutingParam = "Repository";
        private RepositoryQueryStoreItemsRequestBody _body;

        [JsonConstructorAttribute]
        public RepositoryQueryStoreItemsRequest(
            MessageHeader header, byte[] body)
            : base(header, body)
        {
        }
        /// <summary>
        /// The values are written into a freshly created body object, because BodyString is empty
        /// for a newly built request.
        /// </summary>
        public RepositoryQueryStoreItemsRequest(string query, int pageSize, int pageNumber)
            : base(Name, "application/json", RoutingParam)
        {
            Query = query;
            PageSize = pageSize;
            PageNumber = pageNumber;
        }

        [JsonIgnore]
        public string Query
        {
            get
            {
                return MessageBody.Query;
            }
            set
            {
                MessageBody.Query = value;
            }
        }

        /// <summary>
        /// PageSize is an int with no range check here, so 0 or negative values pass through as
        /// given.
        /// </summary>
        [JsonIgnore]
        public int PageSize
        {
            get
            {
                return MessageBody.PageSize;
            }
            set
            {
                MessageBody.PageSize = value;
            }
        }

        [JsonIgnore]
        public int PageNumber
        {
            get
            {
                return MessageBody.PageNumber;
            }
            set
            {
                MessageBody.PageNumber = value;
            }
        }

        /// <summary>
        /// Same lazy parse-and-cache pattern as in the upload response, but with
        /// RepositoryQueryStoreItemsRequestBody as the target type.
        /// </summary>
        [JsonIgnore]
        private RepositoryQueryStoreItemsRequestBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    string existingBody = BodyString;
                    if (string.IsNullOrEmpty(existingBody))
                    {
                        _body = new RepositoryQueryStoreItemsRequestBody();
                    }
                    else
                    {
                        _body = JsonConvert.DeserializeObject<RepositoryQueryStoreItemsRequestBody>(existingBody, MessageBase.DefaultConverters);
                    }
                }
                return _body;
            }
        }

        protected override byte[] GetMessageBodyAsBytes()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// Converts the request body into the LabVIEW JSON form. Keys not mapped on the body class
        /// are dropped.
        /// </summary>
        public static void ToLv(GenericMessage generic)
        {
            var messageBody = JsonConvert.DeserializeObject<RepositoryQueryStoreItemsRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, LabviewJsonConverter.Instance));
        }

        public static void FromLv(GenericMessage generic)
        {
            var messageBody = JsonConvert.DeserializeObject<RepositoryQueryStoreItemsRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// Example: Query "x", PageSize 10 and PageNumber 2 give "Query=x | PageSize=10 |
        /// PageNumber=2 | ".
        /// </summary>
        public string GetBodyLogString()
        {
            string builder = "";
            builder += string.Format(CultureInfo.InvariantCulture, "Query={0} | ", Query);
            builder += string.Format(CultureInfo.InvariantCulture, "PageSize={0} | ", PageSize);
            builder += string.Format(CultureInfo.InvariantCulture, "PageNumber={0} | ", PageNumber);
            return builder;
        }
    }

    /// <summary>
    /// One page of results plus the paging totals. Items is null when the "items" key is absent.
    /// </summary>
    public class RepositoryQueryStoreItemsResponseBody
    {
        [JsonProperty("items")]
        public List<StoreItem> Items { get; set; }
        [JsonProperty("pageSize")]
        public int PageSize { get; set; }
        [JsonProperty("pageNumber")]
        public int PageNumber { get; set; }
        [JsonProperty("totalPages")]
        public int TotalPages { get; set; }
        [JsonProperty("totalItems")]
        public int TotalItems { get; set; }
    }
    /// <summary>
    /// Response carrying a page of store items. Its CorrelationId is taken from the request's
    /// routing source.
    /// </summary>
    [Message(Name = RepositoryQueryStoreItemsResponse.Name)]
    public class RepositoryQueryStoreItemsResponse : ResponseMessage
    {
        public const string Name = "RepositoryQueryStoreItemsResponse";
        private RepositoryQueryStoreItemsResponseBody _body;

        [JsonConstructorAttribute]
        public RepositoryQueryStoreItemsResponse(
            MessageHeader header, byte[] body)
            : base(header, body)
        {
        }
        /// <summary>
        /// The values are stored as given, and nothing here checks that pageNumber is within
        /// totalPages or that items.Count matches pageSize.
        /// </summary>
        public RepositoryQueryStoreItemsResponse(IRoutingSource routingSource, List<StoreItem> items, int pageSize, int pageNumber, int totalPages, int totalItems)
            : base(Name, "application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;

            Items = items;
            PageSize = pageSize;
            PageNumber = pageNumber;
            TotalPages = totalPages;
            TotalItems = totalItems;
        }
        /// <summary>
        /// The error variant leaves Items null and all counts 0 in the serialized body.
        /// </summary>
        public RepositoryQueryStoreItemsResponse(IRoutingSource routingSource, Error error)
            : base(Name, "application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;
            Error = error;
        }

        /// <summary>
        /// The getter returns the list reference held in the cached body. Changing that list
        /// therefore changes what GetMessageBodyAsBytes will serialize.
        /// </summary>
        [JsonIgnore]
        public List<StoreItem> Items
        {
            get
            {
                return MessageBody.Items;
            }
            set
            {
                MessageBody.Items = value;
            }
        }

        [JsonIgnore]
        public int PageSize
        {
            get
            {
                return MessageBody.PageSize;
            }
            set
            {
                MessageBody.PageSize = value;
            }
        }

        [JsonIgnore]
        public int PageNumber
        {
            get
            {
                return MessageBody.PageNumber;
            }
            set
            {
                MessageBody.PageNumber = value;
            }
        }

        [JsonIgnore]
        public int TotalPages
        {
            get
            {
                return MessageBody.TotalPages;
            }
            set
            {
                MessageBody.TotalPages = value;
            }
        }

        [JsonIgnore]
        public int TotalItems
        {
            get
            {
                return MessageBody.TotalItems;
            }
            set
            {
                MessageBody.TotalItems = value;
            }
        }

        /// <summary>
        /// Parses BodyString on first access with the default converters and caches the result,
        /// like the other MessageBody accessors.
        /// </summary>
        [JsonIgnore]
        private RepositoryQueryStoreItemsResponseBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    string existingBody = BodyString;
                    if (string.IsNullOrEmpty(existingBody))
                    {
                        _body = new RepositoryQueryStoreItemsResponseBody();
                    }
                    else
                    {
                        _body = JsonConvert.DeserializeObject<RepositoryQueryStoreItemsResponseBody>(existingBody, MessageBase.DefaultConverters);
                    }
                }
                return _body;
            }
        }

        protected override byte[] GetMessageBodyAsBytes()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// Re-serializes the whole page, including each StoreItem, through LabviewJsonConverter.
        /// </summary>
        public static void ToLv(GenericMessage generic)
        {
            var messageBody = JsonConvert.DeserializeObject<RepositoryQueryStoreItemsResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, LabviewJsonConverter.Instance));
        }

        public static void FromLv(GenericMessage generic)
        {
            var messageBody = JsonConvert.DeserializeObject<RepositoryQueryStoreItemsResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// Each field becomes a "Name=value | " segment, in the same order as the response body
        /// class.
        /// </summary>
        public string GetBodyLogString()
        {
            string builder = "";
            builder += string.Format(CultureInfo.InvariantCulture, "Items={0} | ", Items);
            builder += string.Format(CultureInfo.InvariantCulture, "PageSize={0} | ", PageSize);
            builder += string.Format(CultureInfo.InvariantCulture, "PageNumber={0} | ", PageNumber);
            builder += string.Format(CultureInfo.InvariantCulture, "TotalPages={0} | ", TotalPages);
            builder += string.Format(CultureInfo.InvariantCulture, "TotalItems={0} | ", TotalItems);
            return builder;
        }
    }

    /// <summary>
    /// Body holding only the id of the store item to fetch.
    /// </summary>
    public class RepositoryGetStoreItemRequestBody
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }
    /// <summary>
    /// Request for a single store item by id. It is routed with the same "Repository" value as the
    /// other requests.
    /// </summary>
    [Message(Name = RepositoryGetStoreItemRequest.Name)]
    public class RepositoryGetStoreItemRequest : RequestMessage
    {
        public const string Name = "RepositoryGetStoreItemRequest";
        private const string RoutingParam = "Repository";
        private RepositoryGetStoreItemRequestBody _body;

        [JsonConstructorAttribute]
        public RepositoryGetStoreItemRequest(
            MessageHeader header, byte[] body)
            : base(header, body)
        {
        }
        /// <summary>
        /// The id goes into the JSON body, not into a header property.
        /// </summary>
        public RepositoryGetStoreItemRequest(string id)
            : base(Name, "application/json", RoutingParam)
        {
            Id = id;
        }

        [JsonIgnore]
        public string Id
        {
            get
            {
                return MessageBody.Id;
            }
            set
            {
                MessageBody.Id = value;
            }
        }

        /// <summary>
        /// Same lazy parse-and-cache accessor, typed to RepositoryGetStoreItemRequestBody.
        /// </summary>
        [JsonIgnore]
        private RepositoryGetStoreItemRequestBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    string existingBody = BodyString;
                    if (string.IsNullOrEmpty(existingBody))
                    {
                        _body = new RepositoryGetStoreItemRequestBody();
                    }
                    else
                    {
                        _body = JsonConvert.DeserializeObject<RepositoryGetStoreItemRequestBody>(existingBody, MessageBase.DefaultConverters);
                    }
                }
                return _body;
            }
        }

        protected override byte[] GetMessageBodyAsBytes()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
        }

        public static void ToLv(GenericMessage generic)
        {
            var messageBody = JsonConvert.DeserializeObject<RepositoryGetStoreItemRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, LabviewJsonConverter.Instance));
        }

        public static void FromLv(GenericMessage generic)
        {
            var messageBody = JsonConvert.DeserializeObject<RepositoryGetStoreItemRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// string.Format renders a null Id as empty, which gives "Id= | ".
        /// </summary>
        public string GetBodyLogString()
        {
            string builder = "";
            builder += string.Format(CultureInfo.InvariantCulture, "Id={0} | ", Id);
            return builder;
        }
    }

    /// <summary>
    /// Wraps the returned item under the "storeItem" JSON key.
    /// </summary>
    public class RepositoryGetStoreItemResponseBody
    {
        [JsonProperty("storeItem")]
        public StoreItem StoreItem { get; set; }
    }
    /// <summary>
    /// Response carrying one store item, or an Error when the error constructor is used.
    /// </summary>
    [Message(Name = RepositoryGetStoreItemResponse.Name)]
    public class RepositoryGetStoreItemResponse : ResponseMessage
    {
        public const string Name = "RepositoryGetStoreItemResponse";
        private RepositoryGetStoreItemResponseBody _body;

        [JsonConstructorAttribute]
        public RepositoryGetStoreItemResponse(
            MessageHeader header, byte[] body)
            : base(header, body)
        {
        }
        /// <summary>
        /// Success constructor. It routes the reply to routingSource.ReplyTo and stores the item in
        /// the JSON body.
        /// </summary>
        public RepositoryGetStoreItemResponse(IRoutingSource routingSource, StoreItem storeItem)
            : base(Name, "application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;

            // Goes through the StoreItem setter, which creates the cached body object on first
            // use.
            this.StoreItem = storeItem;
        }
        public RepositoryGetStoreItemResponse(IRoutingSource routingSource, Error error)
            : base(Name, "application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;
            Error = error;
        }

        [JsonIgnore]
        public StoreItem StoreItem
        {
            get
            {
                return MessageBody.StoreItem;
            }
            set
            {
                MessageBody.StoreItem = value;
            }
        }

        /// <summary>
        /// On the error path nothing is set, so the first read creates an empty body and StoreItem
        /// is null.
        /// </summary>
        [JsonIgnore]
        private RepositoryGetStoreItemResponseBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    string existingBody = BodyString;
                    if (string.IsNullOrEmpty(existingBody))
                    {
                        _body = new RepositoryGetStoreItemResponseBody();
                    }
                    else
                    {
                        _body = JsonConvert.DeserializeObject<RepositoryGetStoreItemResponseBody>(existingBody, MessageBase.DefaultConverters);
                    }
                }
                return _body;
            }
        }

        protected override byte[] GetMessageBodyAsBytes()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// Converts the body, including the nested StoreItem, to the LabVIEW JSON form in place.
        /// </summary>
        public static void ToLv(GenericMessage generic)
        {
            var messageBody = JsonConvert.DeserializeObject<RepositoryGetStoreItemResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, LabviewJsonConverter.Instance));
        }

        public static void FromLv(GenericMessage generic)
        {
            var messageBody = JsonConvert.DeserializeObject<RepositoryGetStoreItemResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// StoreItem is formatted through its ToString, so the logged text depends on that type.
        /// </summary>
        public string GetBodyLogString()
        {
            string builder = "";
            builder += string.Format(CultureInfo.InvariantCulture, "StoreItem={0} | ", StoreItem);
            return builder;
        }
    }

    /// <summary>
    /// Body fields for replicating a store item into a feed. The JSON keys are the camelCase names
    /// given in the JsonProperty attributes, and missing booleans read as false.
    /// </summary>
    public class RepositoryReplicateStoreItemRequestBody
    {
        [JsonProperty("storeItemId")]
        public string StoreItemId { get; set; }
        [JsonProperty("downloadItemVersion")]
        public string DownloadItemVersion { get; set; }
        [JsonProperty("storeItemInstallerGuid")]
        public string StoreItemInstallerGuid { get; set; }
        [JsonProperty("feedName")]
        public string FeedName { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
        [JsonProperty("split")]
        public bool Split { get; set; }
        [JsonProperty("shouldOverwrite")]
        public bool ShouldOverwrite { get; set; }
    }
}
