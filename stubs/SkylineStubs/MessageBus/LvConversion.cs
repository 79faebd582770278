// Stand-in for the Skyline message bus library (NationalInstruments.Skyline.MessageBus), written from its callers in
// this project; not the real library. The LabVIEW conversion plug-in contract and LabVIEW's JSON form.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NationalInstruments.Skyline.MessageBus
{
    /// <summary>
    /// Converts one message's body to the LabVIEW form and back.
    /// </summary>
    public class MessageConversion
    {
        /// <summary>
        /// Initializes a conversion from its two directions.
        /// </summary>
        public MessageConversion(Action<GenericMessage> toLv, Action<GenericMessage> fromLv)
        {
            ToLv = toLv;
            FromLv = fromLv;
        }

        /// <summary>
        /// Converts a message body to the LabVIEW form.
        /// </summary>
        public Action<GenericMessage> ToLv { get; }

        /// <summary>
        /// Converts a message body from the LabVIEW form.
        /// </summary>
        public Action<GenericMessage> FromLv { get; }
    }
}

namespace NationalInstruments.Skyline.MessageBus.Interfaces
{
    /// <summary>
    /// A message that a response can be routed back to.
    /// </summary>
    public interface IRoutingSource
    {
        /// <summary>
        /// Where the response goes.
        /// </summary>
        string ReplyTo { get; }

        /// <summary>
        /// Joins the response to its request.
        /// </summary>
        string CorrelationId { get; }
    }

    /// <summary>
    /// A plug-in, exported through MEF, that converts message bodies to and from the LabVIEW form.
    /// </summary>
    public interface ILvConversion
    {
        /// <summary>
        /// The conversions by message name.
        /// </summary>
        IEnumerable<KeyValuePair<string, MessageConversion>> Conversions { get; }
    }
}

namespace NationalInstruments.Skyline.MessageBus.JsonConverters
{
    /// <summary>
    /// LabVIEW's JSON form: enums are written and read as numbers.
    /// </summary>
    public class LabviewJsonConverter : JsonConverter
    {
        /// <summary>
        /// The shared instance.
        /// </summary>
        public static readonly LabviewJsonConverter Instance = new LabviewJsonConverter();

        /// <inheritdoc/>
        public override bool CanConvert(Type objectType)
        {
            return (Nullable.GetUnderlyingType(objectType) ?? objectType).IsEnum;
        }

        /// <inheritdoc/>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(Convert.ToInt64(value));
        }

        /// <inheritdoc/>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var enumType = Nullable.GetUnderlyingType(objectType) ?? objectType;
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            return reader.TokenType == JsonToken.String
                ? Enum.Parse(enumType, (string)reader.Value, true)
                : Enum.ToObject(enumType, Convert.ToInt64(reader.Value));
        }
    }
}
