// Stand-in for a MongoDB server (not the real one): the TCP listener and the wire protocol. It answers the
// legacy OP_QUERY handshake with OP_REPLY and every OP_MSG (kind-0 and kind-1 sections) with an OP_MSG,
// staying silent on moreToCome (w:0) writes. Listens on 127.0.0.1 only; one task per connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;

namespace MongoStandIn
{
    /// <summary>
    /// A small in-process MongoDB server stand-in for MongoDB.Driver 3.x clients
    /// (connection string <c>mongodb://127.0.0.1:{Port}/?directConnection=true</c>).
    /// Data live in memory and in <c>&lt;data&gt;/&lt;database&gt;/&lt;collection&gt;.json</c> files.
    /// </summary>
    public sealed class MongoServer : IDisposable
    {
        private const int OpReply = 1, OpQuery = 2004, OpMsg = 2013;
        private const int MaxMessageSize = 48000000;

        private readonly Storage _storage;
        private readonly int _requestedPort;
        private readonly CancellationTokenSource _stop = new CancellationTokenSource();
        private readonly Dictionary<TcpClient, Task> _clients = new Dictionary<TcpClient, Task>();
        private CommandHandler _handler;
        private TcpListener _listener;
        private Task _acceptTask;
        private int _nextConnectionId;
        private int _nextRequestId;
        private bool _disposed;

        /// <summary>Creates a server over a data folder (created if missing); port 0 picks a free port at Start.</summary>
        public MongoServer(string dataDirectory, int port = 0)
        {
            _storage = new Storage(dataDirectory);
            _requestedPort = port;
        }

        /// <summary>The bound TCP port on 127.0.0.1 (valid after <see cref="Start"/>).</summary>
        public int Port { get; private set; }

        /// <summary>The absolute data folder.</summary>
        public string DataDirectory => _storage.Root;

        /// <summary>The connection string for this server.</summary>
        public string ConnectionString => $"mongodb://127.0.0.1:{Port}/?directConnection=true";

        /// <summary>Loads the data folder, binds 127.0.0.1 and accepts connections in the background.</summary>
        public void Start()
        {
            if (_listener != null || _disposed)
            {
                throw new InvalidOperationException("MongoServer can be started only once.");
            }
            _storage.Load();
            _handler = new CommandHandler(_storage);
            _listener = new TcpListener(IPAddress.Loopback, _requestedPort);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _acceptTask = Task.Run(AcceptLoopAsync);
        }

        /// <summary>Stops the listener, closes every accepted connection and waits briefly for their tasks.</summary>
        public void Dispose()
        {
            List<Task> tasks;
            lock (_clients)
            {
                if (_disposed)
                {
                    return;
                }
                _disposed = true;
                _stop.Cancel();
                _listener?.Stop();
                foreach (var client in _clients.Keys)
                {
                    client.Dispose();
                }
                tasks = new List<Task>(_clients.Values);
            }
            if (_acceptTask != null)
            {
                tasks.Add(_acceptTask);
            }
            Task.WaitAll(tasks.ToArray(), TimeSpan.FromSeconds(5));
        }

        private async Task AcceptLoopAsync()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync(_stop.Token);
                }
                catch (Exception)
                {
                    return; // the listener was stopped
                }
                lock (_clients)
                {
                    if (_disposed)
                    {
                        client.Dispose();
                        return;
                    }
                    client.NoDelay = true;
                    int id = Interlocked.Increment(ref _nextConnectionId);
                    _clients[client] = Task.Run(() => ServeAsync(client, id));
                }
            }
        }

        private async Task ServeAsync(TcpClient client, int connectionId)
        {
            try
            {
                var stream = client.GetStream();
                var header = new byte[16];
                while (!_stop.IsCancellationRequested)
                {
                    int read = await stream.ReadAtLeastAsync(header, 16, false, _stop.Token);
                    if (read < 16)
                    {
                        return; // the client closed the connection
                    }
                    int length = BitConverter.ToInt32(header, 0);
                    if (length < 16 || length > MaxMessageSize)
                    {
                        return;
                    }
                    var body = new byte[length - 16];
                    await stream.ReadExactlyAsync(body, _stop.Token);
                    byte[] reply = HandleMessage(BitConverter.ToInt32(header, 4), BitConverter.ToInt32(header, 12), body, connectionId);
                    if (reply != null)
                    {
                        await stream.WriteAsync(reply, _stop.Token);
                    }
                }
            }
            catch (Exception)
            {
                // connection closed, server stopping or garbage received: drop the connection
            }
            finally
            {
                lock (_clients)
                {
                    _clients.Remove(client);
                }
                client.Dispose();
            }
        }

        /// <summary>Answers one message; null means "send nothing" (moreToCome).</summary>
        private byte[] HandleMessage(int requestId, int opCode, byte[] body, int connectionId)
        {
            if (opCode == OpQuery)
            {
                // The isMaster handshake: flags, fullCollectionName (cstring), numberToSkip, numberToReturn, query.
                int pos = Array.IndexOf(body, (byte)0, 4) + 1 + 8;
                byte[] doc = _handler.Handle(ReadDocument(body, ref pos), connectionId).ToBson();
                var prefix = new byte[20]; // responseFlags 0, cursorID 0, startingFrom 0, numberReturned 1
                BitConverter.TryWriteBytes(prefix.AsSpan(16), 1);
                return Frame(OpReply, requestId, prefix, doc);
            }
            if (opCode != OpMsg)
            {
                throw new FormatException($"unsupported opcode {opCode}");
            }
            // flagBits, then a kind-0 section (the command) and kind-1 sections (documents, updates, deletes).
            uint flags = BitConverter.ToUInt32(body, 0);
            int p = 4;
            BsonDocument command = null;
            var sequences = new List<(string Name, BsonArray Docs)>();
            while (p < body.Length)
            {
                if (body[p++] == 0)
                {
                    command = ReadDocument(body, ref p);
                    continue;
                }
                int sectionEnd = p + BitConverter.ToInt32(body, p);
                int nameEnd = Array.IndexOf(body, (byte)0, p + 4);
                string name = Encoding.UTF8.GetString(body, p + 4, nameEnd - p - 4);
                var docs = new BsonArray();
                for (p = nameEnd + 1; p < sectionEnd;)
                {
                    docs.Add(ReadDocument(body, ref p));
                }
                sequences.Add((name, docs));
            }
            sequences.ForEach(s => command[s.Name] = s.Docs);
            var reply = _handler.Handle(command, connectionId);
            if ((flags & 2) != 0)
            {
                return null; // moreToCome: unacknowledged write, no reply
            }
            return Frame(OpMsg, requestId, new byte[5], reply.ToBson()); // flagBits 0, section kind 0
        }

        private static BsonDocument ReadDocument(byte[] buffer, ref int pos)
        {
            int size = BitConverter.ToInt32(buffer, pos);
            using var stream = new MemoryStream(buffer, pos, size);
            pos += size;
            return BsonSerializer.Deserialize<BsonDocument>(stream);
        }

        private byte[] Frame(int opCode, int responseTo, byte[] prefix, byte[] doc)
        {
            var message = new byte[16 + prefix.Length + doc.Length];
            BitConverter.TryWriteBytes(message.AsSpan(0), message.Length);
            BitConverter.TryWriteBytes(message.AsSpan(4), Interlocked.Increment(ref _nextRequestId));
            BitConverter.TryWriteBytes(message.AsSpan(8), responseTo);
            BitConverter.TryWriteBytes(message.AsSpan(12), opCode);
            prefix.CopyTo(message, 16);
            doc.CopyTo(message, 16 + prefix.Length);
            return message;
        }
    }
}
