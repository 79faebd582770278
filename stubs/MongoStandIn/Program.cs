// Stand-in for a MongoDB server (not the real one): command-line entry point.
// Usage: dotnet run --project stubs/MongoStandIn -- [--port 27017] [--data mongo-data]
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace MongoStandIn
{
    /// <summary>Runs a <see cref="MongoServer"/> until Ctrl+C or SIGTERM.</summary>
    internal static class Program
    {
        /// <summary>Parses <c>--port N</c> and <c>--data FOLDER</c>, starts the server and waits.</summary>
        public static int Main(string[] args)
        {
            int port = 27017;
            // The data folder comes from --data and defaults to mongo-data under the working
            // directory, unlike mongod, which takes --dbpath and defaults to /data/db on Linux.
            string data = "mongo-data";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out port))
                {
                    i++;
                }
                else if (args[i] == "--data" && i + 1 < args.Length)
                {
                    data = args[++i];
                }
                else
                {
                    Console.Error.WriteLine("usage: MongoStandIn [--port 27017] [--data mongo-data]");
                    return 2;
                }
            }

            using var server = new MongoServer(data, port);
            try
            {
                server.Start();
            }
            catch (SocketException e)
            {
                Console.Error.WriteLine($"MongoStandIn cannot listen on 127.0.0.1:{port}: {e.Message}");
                return 1;
            }
            Console.WriteLine($"MongoStandIn listening on 127.0.0.1:{server.Port}, data in {server.DataDirectory}");

            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            using var sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context =>
            {
                context.Cancel = true;
                stop.Set();
            });
            stop.Wait();
            Console.WriteLine("MongoStandIn stopped");
            return 0;
        }
    }
}
