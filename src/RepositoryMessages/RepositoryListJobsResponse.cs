/*
 * Wraps the reply to a job-listing request. The job list sits in a RepositoryListJobsResponseBody
 * that is parsed lazily from the body text, cached, and serialized back to UTF-8 JSON by
 * GetMessageBodyAsBytes. Two constructors build a reply from an IRoutingSource: one carries jobs
 * and the other carries an Error. ToLv, FromLv and GetBodyLogString follow the same pattern as the
 * request class.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.MessageBus.JsonConverters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    [Message(Name = "RepositoryListJobsResponse")]
    public class RepositoryListJobsResponse : ResponseMessage
    {
        public const string Name = "RepositoryListJobsResponse";
        
        /// <summary>
        /// Null until MessageBody first runs. After that it is the single source for Jobs and for
        /// the outgoing bytes.
        /// </summary>
        private RepositoryListJobsResponseBody _body;
        
        [JsonConstructor]
        public RepositoryListJobsResponse(MessageHeader header, byte[] body)
            : base(header, body)
        {

        }

        public RepositoryListJobsResponse(IRoutingSource routingSource, List<Job> jobs) :
            base(Name, "application/json", routingSource.ReplyTo)
        {
            // Takes the correlation id and the reply address from the routing source, so the reply
            // carries the same CorrelationId as the message it answers.
            CorrelationId = routingSource.CorrelationId;
            Jobs = jobs;
        }

        public RepositoryListJobsResponse(IRoutingSource routingSource, Error error) :
            base(Name, "application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;
            // Jobs is left unset here, so this constructor does not create the body, and its jobs
            // stay null unless they are set later.
            Error = error;
        }
        
        [JsonIgnore]
        public List<Job> Jobs
        {
            get { return MessageBody.Jobs; }
            set { MessageBody.Jobs = value; }
        }

        [JsonIgnore]
        private RepositoryListJobsResponseBody MessageBody
        {
            get
            {
                // Parses only once. A null or empty body string gives an empty body with Jobs
                // null.
                if (_body == null)
                {
                    var body = BodyString;
                    _body = String.IsNullOrEmpty(body) ? new RepositoryListJobsResponseBody() :
                                           JsonConvert.DeserializeObject<RepositoryListJobsResponseBody>(body, DefaultConverters);
                }
                return _body;
            }
        }

        protected override byte[] GetMessageBodyAsBytes()
        {
            // Writes the cached object, so a Jobs list assigned after construction is what goes
            // out.
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }

        public static void ToLv(GenericMessage generic)
        {
            // Re-encodes BodyBytes in place from the DefaultConverters JSON form to the
            // LabviewJsonConverter.Instance form. FromLv reverses this.
            var body = JsonConvert.DeserializeObject<RepositoryListJobsResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, LabviewJsonConverter.Instance));
        }

        public static void FromLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryListJobsResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, DefaultConverters));
        }

        public string GetBodyLogString()
        {
            var logString = string.Empty;

            // Gives Jobs= followed by the whole list as JSON and a " | " separator, or Jobs=null |
            // when no list is set.
            logString += string.Format(CultureInfo.InvariantCulture, "Jobs={0} | ", JsonConvert.SerializeObject(Jobs, DefaultConverters));

            return logString;
        }
    }
    
    /// <summary>
    /// The JsonProperty attribute maps Jobs to the lower-camel key jobs.
    /// </summary>
    public class RepositoryListJobsResponseBody
    {
        /// <summary>
        /// JSON element nameof(RepositoryListJobsResponseBody.Jobs)
        /// </summary>
        [JsonProperty("jobs")]
        public List<Job> Jobs { get; set; }
    }
} 
