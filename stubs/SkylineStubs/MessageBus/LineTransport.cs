// Stand-in for the Skyline message bus's transport, written from its callers in this project; not the real bus.
// Messages travel as one JSON object per line: the header's fields, and the body embedded as JSON when it is JSON.
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NationalInstruments.Skyline.MessageBus
{
    /// <summary>
    /// Reads and writes messages as lines of JSON over a reader and a writer.
    /// </summary>
    public class LineTransport
    {
        private static readonly JsonSerializer HeaderSerializer = JsonSerializer.Create(
            new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

        private readonly TextReader _reader;
        private readonly TextWriter _writer;
        private readonly SemaphoreSlim _writeLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Initializes a transport over a reader of incoming lines and a writer of outgoing lines.
        /// </summary>
        public LineTransport(TextReader reader, TextWriter writer)
        {
            _reader = reader;
            _writer = writer;
        }

        /// <summary>
        /// Reads the next message; null at the end of the input. Blank lines are skipped.
        /// </summary>
        public async Task<GenericMessage> ReceiveAsync()
        {
            string line;
            do
            {
                line = await _reader.ReadLineAsync();
                if (line == null)
                {
                    return null;
                }
            }
            while (string.IsNullOrWhiteSpace(line));

            return Parse(line);
        }

        /// <summary>
        /// Writes a typed message.
        /// </summary>
        public Task SendAsync(MessageBase message)
        {
            return SendAsync(message.ToGenericMessage());
        }

        /// <summary>
        /// Writes a message as one line.
        /// </summary>
        public async Task SendAsync(GenericMessage message)
        {
            var line = Format(message);
            await _writeLock.WaitAsync();
            try
            {
                await _writer.WriteLineAsync(line);
                await _writer.FlushAsync();
            }
            finally
            {
                _writeLock.Release();
            }
        }

        /// <summary>
        /// Turns one line into a message.
        /// </summary>
        public static GenericMessage Parse(string line)
        {
            var json = JObject.Parse(line);
            var body = json["body"];
            json.Remove("body");
            var header = json.ToObject<MessageHeader>(HeaderSerializer);
            header.Properties ??= new System.Collections.Generic.Dictionary<string, string>();

            byte[] bodyBytes = null;
            if (body != null && body.Type == JTokenType.String && header.ContentType != MessageBase.JsonContentType)
            {
                bodyBytes = Convert.FromBase64String((string)body);
            }
            else if (body != null)
            {
                bodyBytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            }
            return new GenericMessage(header, bodyBytes);
        }

        /// <summary>
        /// Turns a message into one line.
        /// </summary>
        public static string Format(GenericMessage message)
        {
            var json = JObject.FromObject(message.Header, HeaderSerializer);
            if (message.Header.Properties == null || message.Header.Properties.Count == 0)
            {
                json.Remove("properties");
            }

            if (message.BodyBytes != null && message.BodyBytes.Length > 0)
            {
                json["body"] = TryParseJson(message.BodyBytes) ?? new JValue(Convert.ToBase64String(message.BodyBytes));
            }
            return json.ToString(Formatting.None);
        }

        private static JToken TryParseJson(byte[] body)
        {
            try
            {
                return JToken.Parse(Encoding.UTF8.GetString(body));
            }
            catch (JsonReaderException)
            {
                return null;
            }
        }
    }
}
