using Newtonsoft.Json;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.MessageBus.JsonConverters;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// This request asynchronously updates the name and description of a Repository feed.
    /// </summary>
    [Message(Name = Name)]
    public class RepositoryUpdateFeedRequest : RequestMessage
    {
        /// <summary>
        /// Name of this message
        /// </summary>
        public const string Name = "RepositoryUpdateFeedRequest";

        private const string RoutingParam = "Repository";
        private RepositoryUpdateFeedRequestBody _body;

        /// <summary>
        /// Constructor
        /// </summary>
        [JsonConstructor]
        public RepositoryUpdateFeedRequest(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">Repository's ID</param>
        /// <param name="setName">Set feed name</param>
        /// <param name="feedName">Repository's feed name</param>
        /// <param name="setDescription">Set description</param>
        /// <param name="description">Repository's description</param>
        public RepositoryUpdateFeedRequest(string id, bool setName, string feedName, bool setDescription, string description)
            : base(Name, "application/json", RoutingParam)
        {
            Id = id;
            SetName = setName;
            FeedName = feedName;
            SetDescription = setDescription;
            Description = description;
        }

        /// <summary>
        /// Repository's ID
        /// </summary>
        [JsonIgnore]
        public string Id
        {
            get { return MessageBody.Id; }
            set { MessageBody.Id = value; }
        }

        /// <summary>
        /// Set feed name
        /// </summary>
        [JsonIgnore]
        public bool SetName
        {
            get { return MessageBody.SetName; }
            set { MessageBody.SetName = value; }
        }

        /// <summary>
        /// Repository's feed name
        /// </summary>
        [JsonIgnore]
        public string FeedName
        {
            get { return MessageBody.FeedName; }
            set { MessageBody.FeedName = value; }
        }

        /// <summary>
        /// Set description
        /// </summary>
        [JsonIgnore]
        public bool SetDescription
        {
            get { return MessageBody.SetDescription; }
            set { MessageBody.SetDescription = value; }
        }

        /// <summary>
        /// Repository's description
        /// </summary>
        [JsonIgnore]
        public string Description
        {
            get { return MessageBody.Description; }
            set { MessageBody.Description = value; }
        }
        
        [JsonIgnore]
        private RepositoryUpdateFeedRequestBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    var body = this.BodyString;
                    _body = string.IsNullOrEmpty(body) ? new RepositoryUpdateFeedRequestBody() : JsonConvert.DeserializeObject<RepositoryUpdateFeedRequestBody>(body, MessageBase.DefaultConverters);
                }
                return _body;
            }
        }

        /// <summary>
        /// Serializes the message body
        /// </summary>
        /// <returns>Serialized bytes for the message body</returns>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// This method takes a generic message and converts it to LV format
        /// </summary>
        /// <param name="generic">The generic message body</param>
        public static void ToLv(GenericMessage generic)
        {
            var deserialized = JsonConvert.DeserializeObject<RepositoryUpdateFeedRequestBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(deserialized, LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// This method takes a LV message and converts it to the C# format
        /// </summary>
        /// <param name="generic">The generic message body</param>
        public static void FromLv(GenericMessage generic)
        {
            var deserialized = JsonConvert.DeserializeObject<RepositoryUpdateFeedRequestBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(deserialized, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// This method returns a string version of the message body.
        /// </summary>
        public string GetBodyLogString()
        {
            string str = String.Empty;
            str += string.Format(CultureInfo.InvariantCulture, "Id={0} | ", this.Id);
            str += string.Format(CultureInfo.InvariantCulture, "SetName={0} | ", this.SetName);
            str += string.Format(CultureInfo.InvariantCulture, "FeedName={0} | ", this.FeedName);
            str += string.Format(CultureInfo.InvariantCulture, "SetDescription={0} | ", this.SetDescription);
            str += string.Format(CultureInfo.InvariantCulture, "Description={0} | ", this.Description);
            return str;
        }
    }
    /// <summary>
    /// This body holds response data from RepositoryUpdateFeed
    /// </summary>
    public class RepositoryUpdateFeedResponseBody
    {
        /// <summary>
        /// Gets or sets the JobId of the asynchronous job created to process this request. The Id can be used to correlate RepositoryFeedsJobCompleteBroadcast's job.Id to mark when the Repository's operation succeeded or failed. Post item = application/json
        /// </summary>
        [JsonPropertyAttribute("jobId")]
        public string JobId { get; set; }
    }

    /// <summary>
    /// This response returns the job created to update a Repository feed.
    /// </summary>
    [Message(Name = Name)]
    public class RepositoryUpdateFeedResponse : ResponseMessage
    {
        /// <summary>
        /// Name of this message
        /// </summary>
        public const string Name = "RepositoryUpdateFeedResponse";

    
        private RepositoryUpdateFeedResponseBody _body;

        /// <summary>
        /// Constructor
        /// </summary>
        [JsonConstructor]
        public RepositoryUpdateFeedResponse(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="routingSource">The routing source, must implement IRoutingSource</param>
        /// <param name="jobId">JobId of the asynchronous job created to process this request. The Id can be used to correlate RepositoryFeedsJobCompleteBroadcast's job.Id to mark when the Repository's operation succeeded or failed.</param>
        public RepositoryUpdateFeedResponse(IRoutingSource routingSource, string jobId)
            : base(Name, "application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;
            JobId = jobId;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="routingSource">The routing source, must implement IRoutingSource</param>
        /// <param name="error">An error with a code, message, and optionally additional details</param>
        public RepositoryUpdateFeedResponse(IRoutingSource routingSource, Error error)
            : base(Name, "application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;
            Error = error;
        }

        /// <summary>
        /// JobId of the asynchronous job created to process this request. The Id can be used to correlate RepositoryFeedsJobCompleteBroadcast's job.Id to mark when the Repository's operation succeeded or failed.
        /// </summary>
        [JsonIgnore]
        public string JobId
        {
            get { return MessageBody.JobId; }
            set { MessageBody.JobId = value; }
        }

        [JsonIgnore]
        private RepositoryUpdateFeedResponseBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    var body = this.BodyString;
                    _body = string.IsNullOrEmpty(body) ? new RepositoryUpdateFeedResponseBody() : JsonConvert.DeserializeObject<RepositoryUpdateFeedResponseBody>(body, MessageBase.DefaultConverters);
                }
                return _body;
            }
        }

        /// <summary>
        /// Serializes the message body
        /// </summary>
        /// <returns>Serialized bytes for the message body</returns>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// This method takes a generic message and converts it to LV format
        /// </summary>
        /// <param name="generic">The generic message body</param>
        public static void ToLv(GenericMessage generic)
        {
            var deserialized = JsonConvert.DeserializeObject<RepositoryUpdateFeedResponseBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(deserialized, LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// This method takes a LV message and converts it to the C# format
        /// </summary>
        /// <param name="generic">The generic message body</param>
        public static void FromLv(GenericMessage generic)
        {
            var deserialized = JsonConvert.DeserializeObject<RepositoryUpdateFeedResponseBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(deserialized, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// This method returns a string version of the message body.
        /// </summary>
        public string GetBodyLogString()
        {
            string str = String.Empty;
            str += string.Format(CultureInfo.InvariantCulture, "JobId={0} | ", this.JobId);
            return str;
        }
    }
    /// <summary>
    /// This body holds broadcast data from RepositoryJobCompleteBroadcast
    /// </summary>
    public class RepositoryJobCompleteBroadcastBody
    {
        /// <summary>
        /// Gets or sets the job. Post item = job
        /// </summary>
        [JsonPropertyAttribute("job")]
        public Job Job { get; set; }
        
    }

    /// <summary>
    /// This broadcast Completion message for Repository operations
    /// </summary>
    [Message(Name = Name)]
    public class RepositoryJobCompleteBroadcast : BroadcastMessage
    {
        /// <summary>
        /// Name of this message
        /// </summary>
        public const string Name = "RepositoryJobCompleteBroadcast";

        private const string RoutingParam = "";
        private RepositoryJobCompleteBroadcastBody _body;

        /// <summary>
        /// Constructor
        /// </summary>
        [JsonConstructor]
        public RepositoryJobCompleteBroadcast(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="job">job</param>
        public RepositoryJobCompleteBroadcast(Job job)
            : base(Name, "application/json", RoutingParam)
        {
            Job = job;
        }

        /// <summary>
        /// job
        /// </summary>
        [JsonIgnore]
        public Job Job
        {
            get { return MessageBody.Job; }
            set { MessageBody.Job = value; }
        }
        
        [JsonIgnore]
        private RepositoryJobCompleteBroadcastBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    var body = this.BodyString;
                    _body = string.IsNullOrEmpty(body) ? new RepositoryJobCompleteBroadcastBody() : JsonConvert.DeserializeObject<RepositoryJobCompleteBroadcastBody>(body, MessageBase.DefaultConverters);
                }
                return _body;
            }
        }

        /// <summary>
        /// Serializes the message body
        /// </summary>
        /// <returns>Serialized bytes for the message body</returns>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// This method takes a generic message and converts it to LV format
        /// </summary>
        /// <param name="generic">The generic message body</param>
        public static void ToLv(GenericMessage generic)
        {
            var deserialized = JsonConvert.DeserializeObject<RepositoryJobCompleteBroadcastBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(deserialized, LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// This method takes a LV message and converts it to the C# format
        /// </summary>
        /// <param name="generic">The generic message body</param>
        public static void FromLv(GenericMessage generic)
        {
            var deserialized = JsonConvert.DeserializeObject<RepositoryJobCompleteBroadcastBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(deserialized, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// This method returns a string version of the message body.
        /// </summary>
        public string GetBodyLogString()
        {
            string str = String.Empty;
            str += string.Format(CultureInfo.InvariantCulture, "Job={0} | ", this.Job);
            return str;
        }
    }
    /// <summary>
    /// This body holds broadcast data from RepositoryFeedJobCompleteBroadcast
    /// </summary>
    public class RepositoryFeedJobCompleteBroadcastBody
    {
        /// <summary>
        /// Gets or sets the job. Post item = job
        /// </summary>
        [JsonPropertyAttribute("job")]
        public Job Job { get; set; }

        /// <summary>
        /// Gets or sets the feed. Post item = feed
        /// </summary>
        [JsonPropertyAttribute("feed")]
        public FeedEntry Feed { get; set; }
    }

    /// <summary>
    /// This broadcast Completion message for Repository operations returning a Feed.
    /// </summary>
    [Message(Name = Name)]
    public class RepositoryFeedJobCompleteBroadcast : BroadcastMessage
    {
        /// <summary>
        /// Name of this message
        /// </summary>
        public const string Name = "RepositoryFeedJobCompleteBroadcast";

        private const string RoutingParam = "";
        private RepositoryFeedJobCompleteBroadcastBody _body;

        /// <summary>
        /// Constructor
        /// </summary>
        [JsonConstructor]
        public RepositoryFeedJobCompleteBroadcast(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="job">Provides the IsFinished and HasErrors properties</param>
        /// <param name="feed">The feed.</param>
        public RepositoryFeedJobCompleteBroadcast(Job job, FeedEntry feed)
            : base(Name, "application/json", RoutingParam)
        {
            Job = job;
            Feed = feed;
        }

        /// <summary>
        /// Provides the IsFinished and HasErrors properties
        /// </summary>
        [JsonIgnore]
        public Job Job
        {
            get { return MessageBody.Job; }
            set { MessageBody.Job = value; }
        }

        /// <summary>
        /// The feed.
        /// </summary>
        [JsonIgnore]
        public FeedEntry Feed
        {
            get { return MessageBody.Feed; }
            set { MessageBody.Feed = value; }
        }
        
        [JsonIgnore]
        private RepositoryFeedJobCompleteBroadcastBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    var body = this.BodyString;
                    _body = string.IsNullOrEmpty(body) ? new RepositoryFeedJobCompleteBroadcastBody() : JsonConvert.DeserializeObject<RepositoryFeedJobCompleteBroadcastBody>(body, MessageBase.DefaultConverters);
                }
                return _body;
            }
        }

        /// <summary>
        /// Serializes the message body
        /// </summary>
        /// <returns>Serialized bytes for the message body</returns>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// This method takes a generic message and converts it to LV format
        /// </summary>
        /// <param name="generic">The generic message body</param>
        public static void ToLv(GenericMessage generic)
        {
            var deserialized = JsonConvert.DeserializeObject<RepositoryFeedJobCompleteBroadcastBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(deserialized, LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// This method takes a LV message and converts it to the C# format
        /// </summary>
        /// <param name="generic">The generic message body</param>
        public static void FromLv(GenericMessage generic)
        {
            var deserialized = JsonConvert.DeserializeObject<RepositoryFeedJobCompleteBroadcastBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(deserialized, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// This method returns a string version of the message body.
        /// </summary>
        public string GetBodyLogString()
        {
            string str = String.Empty;
            str += string.Format(CultureInfo.InvariantCulture, "Job={0} | ", this.Job);
            str += string.Format(CultureInfo.InvariantCulture, "Feed={0} | ", this.Feed);
            return str;
        }
    }
    /// <summary>
    /// This body holds broadcast data from RepositoryFeedsJobCompleteBroadcast
    /// </summary>
    public class RepositoryFeedsJobCompleteBroadcastBody
    {
        /// <summary>
        /// Gets or sets the job. Post item = job
        /// </summary>
        [JsonPropertyAttribute("job")]
        public Job Job { get; set; }

        /// <summary>
        /// Gets or sets the feeds. Post item = feeds
        /// </summary>
        [JsonPropertyAttribute("feeds")]
        public List<FeedEntry> Feeds { get; set; }
    }

    /// <summary>
    /// This broadcast Completion message for Repository operations returning a list of Feeds
    /// </summary>
    [Message(Name = Name)]
    public class RepositoryFeedsJobCompleteBroadcast : BroadcastMessage
    {
        /// <summary>
        /// Name of this message
        /// </summary>
        public const string Name = "RepositoryFeedsJobCompleteBroadcast";

        private const string RoutingParam = "";
        private RepositoryFeedsJobCompleteBroadcastBody _body;

        /// <summary>
        /// Constructor
        /// </summary>
        [JsonConstructor]
        public RepositoryFeedsJobCompleteBroadcast(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="job">Provides the IsFinished and HasErrors properties</param>
        /// <param name="feeds">List of feeds.</param>
        public RepositoryFeedsJobCompleteBroadcast(Job job, List<FeedEntry> feeds)
            : base(Name, "application/json", RoutingParam)
        {
            Job = job;
            Feeds = feeds;
        }

        /// <summary>
        /// Provides the IsFinished and HasErrors properties
        /// </summary>
        [JsonIgnore]
        public Job Job
        {
            get { return MessageBody.Job; }
            set { MessageBody.Job = value; }
        }

        /// <summary>
        /// List of feeds.
        /// </summary>
        [JsonIgnore]
        public List<FeedEntry> Feeds
        {
            get { return MessageBody.Feeds; }
            set { MessageBody.Feeds = value; }
        }
        
        [JsonIgnore]
        private RepositoryFeedsJobCompleteBroadcastBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    var body = this.BodyString;
                    _body = string.IsNullOrEmpty(body) ? new RepositoryFeedsJobCompleteBroadcastBody() : JsonConvert.DeserializeObject<RepositoryFeedsJobCompleteBroadcastBody>(body, MessageBase.DefaultConverters);
                }
                return _body;
            }
        }

        /// <summary>
        /// Serializes the message body
        /// </summary>
        /// <returns>Serialized bytes for the message body</returns>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// This method takes a generic message and converts it to LV format
        /// </summary>
        /// <param name="generic">The generic message body</param>
        public static void ToLv(GenericMessage generic)
        {
            var deserialized = JsonConvert.DeserializeObject<RepositoryFeedsJobCompleteBroadcastBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(deserialized, LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// This method takes a LV message and converts it to the C# format
        /// </summary>
        /// <param name="generic">The generic message body</param>
        public static void FromLv(GenericMessage generic)
        {
            var deserialized = JsonConvert.DeserializeObject<RepositoryFeedsJobCompleteBroadcastBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(deserialized, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// This method returns a string version of the message body.
        /// </summary>
        public string GetBodyLogString()
        {
            string str = String.Empty;
            str += string.Format(CultureInfo.InvariantCulture, "Job={0} | ", this.Job);
            str += string.Format(CultureInfo.InvariantCulture, "Feeds={0} | ", this.Feeds);
            return str;
        }
    }
    /// <summary>
    /// This body holds broadcast data from RepositoryPackageJobCompleteBroadcast
    /// </summary>
    public class RepositoryPackageJobCompleteBroadcastBody
    {
        /// <summary>
        /// Gets or sets the job. Post item = job
        /// </summary>
        [JsonPropertyAttribute("job")]
        public Job Job { get; set; }

        /// <summary>
        /// Gets or sets the package. Post item = package
        /// </summary>
        [JsonPropertyAttribute("package")]
        public PackageEntry Package { get; set; }
    }

    /// <summary>
    /// This broadcast Completion message for Repository operations returning a package.
    /// </summary>
    [Message(Name = Name)]
    public class RepositoryPackageJobCompleteBroadcast : BroadcastMessage
    {
        /// <summary>
        /// Name of this message
        /// </summary>
        public const string Name = "RepositoryPackageJobCompleteBroadcast";

        private const string RoutingParam = "";
        private RepositoryPackageJobCompleteBroadcastBody _body;

        /// <summary>
        /// Constructor
        /// </summary>
        [JsonConstructor]
        public RepositoryPackageJobCompleteBroadcast(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="job">Provides the IsFinished and HasErrors properties</param>
        /// <param name="package">The package</param>
        public RepositoryPackageJobCompleteBroadcast(Job job, PackageEntry package)
            : base(Name, "application/json", RoutingParam)
        {
            Job = job;
            Package = package;
        }

        /// <summary>
        /// Provides the IsFinished and HasErrors properties
        /// </summary>
        [JsonIgnore]
        public Job Job
        {
            get { return MessageBody.Job; }
            set { MessageBody.Job = value; }
        }

        /// <summary>
        /// The package
        /// </summary>
        [JsonIgnore]
        public PackageEntry Package
        {
            get { return MessageBody.Package; }
            set { MessageBody.Package = value; }
        }
        
        [JsonIgnore]
        private RepositoryPackageJobCompleteBroadcastBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    var body = this.BodyString;
                    _body = string.IsNullOrEmpty(body) ? new RepositoryPackageJobCompleteBroadcastBody() : JsonConvert.DeserializeObject<RepositoryPackageJobCompleteBroadcastBody>(body, MessageBase.DefaultConverters);
                }
                return _body;
            }
        }

        /// <summary>
        /// Serializes the message body
        /// </summary>
        /// <returns>Serialized bytes for the message body</returns>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// This method takes a generic message and converts it to LV format
        /// </summary>
        /// <param name="generic">The generic message body</param>
        public static void ToLv(GenericMessage generic)
        {
            var deserialized = JsonConvert.DeserializeObject<RepositoryPackageJobCompleteBroadcastBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(deserialized, LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// This method takes a LV message and converts it to the C# format
        /// </summary>
        /// <param name="generic">The generic message body</param>
        public static void FromLv(GenericMessage generic)
        {
            var deserialized = JsonConvert.DeserializeObject<RepositoryPackageJobCompleteBroadcastBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(deserialized, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// This method returns a string version of the message body.
        /// </summary>
        public string GetBodyLogString()
        {
            string str = String.Empty;
            str += string.Format(CultureInfo.InvariantCulture, "Job={0} | ", this.Job);
            str += string.Format(CultureInfo.InvariantCulture, "Package={0} | ", this.Package);
            return str;
        }
    }
    /// <summary>
    /// This body holds broadcast data from RepositoryUpdateDescriptorJobCompleteBroadcast
    /// </summary>
    public class RepositoryUpdateDescriptorJobCompleteBroadcastBody
    {
        /// <summary>
        /// Gets or sets the job. Post item = job
        /// </summary>
        [JsonPropertyAttribute("job")]
        public Job Job { get; set; }

        /// <summary>
        /// Gets or sets the updateDescriptorList. Post item = updateDescriptorList
        /// </summary>
        [JsonPropertyAttribute("updateDescriptorList")]
        public UpdateDescriptorList UpdateDescriptorList { get; set; }
    }

    /// <summary>
    /// This broadcast Completion message for Repository operations returning an update descriptor list.
    /// </summary>
    [Message(Name = Name)]
    public class RepositoryUpdateDescriptorJobCompleteBroadcast : BroadcastMessage
    {
        /// <summary>
        /// Name of this message
        /// </summary>
        public const string Name = "RepositoryUpdateDescriptorJobCompleteBroadcast";

        private const string RoutingParam = "";
        private RepositoryUpdateDescriptorJobCompleteBroadcastBody _body;

        /// <summary>
        /// Constructor
        /// </summary>
        [JsonConstructor]
        public RepositoryUpdateDescriptorJobCompleteBroadcast(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="job">Provides the IsFinished and HasErrors properties</param>
        /// <param name="updateDescriptorList">The update descriptor list</param>
        public RepositoryUpdateDescriptorJobCompleteBroadcast(Job job, UpdateDescriptorList updateDescriptorList)
            : base(Name, "application/json", RoutingParam)
        {
            Job = job;
            UpdateDescriptorList = updateDescriptorList;
        }

        /// <summary>
        /// Provides the IsFinished and HasErrors properties
        /// </summary>
        [JsonIgnore]
        public Job Job
        {
            get { return MessageBody.Job; }
            set { MessageBody.Job = value; }
        }

        /// <summary>
        /// The update descriptor list
        /// </summary>
        [JsonIgnore]
        public UpdateDescriptorList UpdateDescriptorList
        {
            get { return MessageBody.UpdateDescriptorList; }
            set { MessageBody.UpdateDescriptorList = value; }
        }

        [JsonIgnore]
        private RepositoryUpdateDescriptorJobCompleteBroadcastBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    var body = this.BodyString;
                    _body = string.IsNullOrEmpty(body) ? new RepositoryUpdateDescriptorJobCompleteBroadcastBody() : JsonConvert.DeserializeObject<RepositoryUpdateDescriptorJobCompleteBroadcastBody>(body, MessageBase.DefaultConverters);
                }
                return _body;
            }
        }

        /// <summary>
        /// Serializes the message body
        /// </summary>
        /// <returns>Serialized bytes for the message body</returns>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// This method takes a generic message and converts it to LV format
        /// </summary>
        /// <param name="generic">The generic message body</param>
        public static void ToLv(GenericMessage generic)
        {
            var deserialized = JsonConvert.DeserializeObject<RepositoryUpdateDescriptorJobCompleteBroadcastBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), MessageBase.DefaultConverters);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(deserialized, LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// This method takes a LV message and converts it to the C# format
        /// </summary>
        /// <param name="generic">The generic message body</param>
        public static void FromLv(GenericMessage generic)
        {
            var deserialized = JsonConvert.DeserializeObject<RepositoryUpdateDescriptorJobCompleteBroadcastBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(deserialized, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// This method returns a string version of the message body.
        /// </summary>
        public string GetBodyLogString()
        {
            string str = String.Empty;
            str += string.Format(CultureInfo.InvariantCulture, "Job={0} | ", this.Job);
            str += string.Format(CultureInfo.InvariantCulture, "UpdateDescriptorList={0} | ", this.UpdateDescriptorList);
            return str;
        }
    }
    /// <summary>
    /// This body holds request data from RepositoryGetJobRequest
    /// </summary>
    public class RepositoryGetJobRequestBody
    {
        /// <summary>
        /// JobId of the asynchronous job that was started previously for this Repository request. The Id is used to return the associated job
        /// </summary>
        [JsonPropertyAttribute("jobId")]
        public string JobId { get; set; }
    }
}
