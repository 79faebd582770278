/*
 * Carries a request to the Repository route for one job, identified by a job id in a JSON body.
 * The JobId property reads and writes a lazily built body object, which is parsed from the
 * received body text or created empty. GetMessageBodyAsBytes serializes that object back to UTF-8
 * JSON. ToLv and FromLv convert a GenericMessage's body bytes between the default and LabVIEW JSON
 * formats.
 */
using System;
using System.Globalization;
using System.Text;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.MessageBus.JsonConverters;
using Newtonsoft.Json;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    [Message(Name = "RepositoryGetJobRequest")]
    public class RepositoryGetJobRequest : RequestMessage
    {
        public const string Name = "RepositoryGetJobRequest";

        /// <summary>
        /// Stays null until MessageBody is first read, so a received message is parsed only when
        /// JobId is used.
        /// </summary>
        private RepositoryGetJobRequestBody _body;

        private const string RoutingParam = "Repository";

        [JsonConstructor]
        public RepositoryGetJobRequest(MessageHeader header, byte[] body)
            : base(header, body)
        {
            
        }

        public RepositoryGetJobRequest(string jobId)
            :base(Name, "application/json", RoutingParam)
        {
            // Setting JobId creates the body object through MessageBody, so it is in place when
            // the body is serialized.
            JobId = jobId;
        }
        
        [JsonIgnore]
        public string JobId
        {
            get { return MessageBody.JobId; }
            set { MessageBody.JobId = value; }
        }

        [JsonIgnore]
        private RepositoryGetJobRequestBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    var body = BodyString;
                    _body = String.IsNullOrEmpty(body) ? new RepositoryGetJobRequestBody() :
                                           JsonConvert.DeserializeObject<RepositoryGetJobRequestBody>(body, DefaultConverters);
                }
                return _body;
            }
        }

        protected override byte[] GetMessageBodyAsBytes()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }

        public static void ToLv(GenericMessage generic)
        {
            // Overwrites BodyBytes in place; a null BodyBytes makes Encoding.UTF8.GetString throw
            // ArgumentNullException.
            var body = JsonConvert.DeserializeObject<RepositoryGetJobRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, LabviewJsonConverter.Instance));
        }

        public static void FromLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryGetJobRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, DefaultConverters));
        }

        public string GetBodyLogString()
        {
            var logString = string.Empty;

            // A null JobId is formatted as empty, giving "JobId= | ".
            logString += string.Format(CultureInfo.InvariantCulture, "JobId={0} | ", JobId);

            return logString;
        }
    }
} 
