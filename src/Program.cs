using System;
using System.IO;
using System.Threading.Tasks;
using MongoDB.Driver;
using NationalInstruments.Skyline.MessageBus;
using Newtonsoft.Json;

namespace NationalInstruments.Skyline.Repository
{
    /// <summary>
    /// The repository service's start: reads its settings, brings the database to the expected data version, and
    /// serves repository requests from the message bus (standard input and output; log lines go to standard error).
    /// </summary>
    internal static class Program
    {
        internal static async Task Main(string[] args)
        {
            var settingsPath = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "appsettings.json");
            var settings = JsonConvert.DeserializeObject<RepositorySettings>(File.ReadAllText(settingsPath));
            await RunAsync(settings, Console.In, Console.Out, Console.Error);
        }

        /// <summary>
        /// Runs the service until the end of its input, and the jobs it started, are reached.
        /// </summary>
        internal static async Task RunAsync(RepositorySettings settings, TextReader input, TextWriter output, TextWriter log)
        {
            var database = new MongoClient(settings.MongoDbConnectionString).GetDatabase(settings.DatabaseName);
            new MigrationManager(database, DatabaseSubsystem.DataVersionCollectionName, DatabaseSubsystem.JobCollectionName,
                DatabaseSubsystem.UpdateDescriptorCollectionName, DatabaseSubsystem.FeedCollectionName,
                DatabaseSubsystem.PackageCollectionName).MigrateToLatestVersion();

            var context = new RepositoryContext(database, settings.RepositoryBasePath, log);
            context.LogInfo($"The repository service is serving feeds in {FileSubsystem.RepositoryBasePath}.");
            await new RepositoryService(context, new LineTransport(input, output)).RunAsync();
        }
    }

    /// <summary>
    /// The settings of the repository service.
    /// </summary>
    internal class RepositorySettings
    {
        /// <summary>
        /// The MongoDB connection string.
        /// </summary>
        public string MongoDbConnectionString { get; set; }

        /// <summary>
        /// The name of the repository's database.
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// The directory holding the feed directories and the package pool.
        /// </summary>
        public string RepositoryBasePath { get; set; }
    }
}
