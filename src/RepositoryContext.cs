using System.IO;
using MongoDB.Driver;
using NationalInstruments.Skyline.Repository.Errors;

namespace NationalInstruments.Skyline.Repository
{
    /// <summary>
    /// Holds the subsystems of the repository service and its log.
    /// </summary>
    internal class RepositoryContext
    {
        /// <summary>
        /// Initializes the context and its subsystems.
        /// </summary>
        /// <param name="database"><see cref="IMongoDatabase"/> containing the repository collections.</param>
        /// <param name="repositoryBasePath">Directory holding the feed directories and the package pool.</param>
        /// <param name="log">Where log lines are written.</param>
        internal RepositoryContext(IMongoDatabase database, string repositoryBasePath, TextWriter log)
        {
            Logger = new RepositoryLogger(log);
            ErrorSubsystem = new ErrorSubsystem(this);
            SynchronizationSubsystem = new SynchronizationSubsystem();
            DatabaseSubsystem = new DatabaseSubsystem(this, database);
            FileSubsystem = new FileSubsystem(this, repositoryBasePath);
            PackageSubsystem = new PackageSubsystem(this);
            NiPkgSubsystem = new NiPkgSubsystem(this);
            FeedSubsystem = new FeedSubsystem(this);
        }

        internal DatabaseSubsystem DatabaseSubsystem { get; }

        internal SynchronizationSubsystem SynchronizationSubsystem { get; }

        internal ErrorSubsystem ErrorSubsystem { get; }

        internal FeedSubsystem FeedSubsystem { get; }

        internal FileSubsystem FileSubsystem { get; }

        internal PackageSubsystem PackageSubsystem { get; }

        internal NiPkgSubsystem NiPkgSubsystem { get; }

        internal RepositoryLogger Logger { get; }

        /// <summary>
        /// Logs an informational message.
        /// </summary>
        /// <param name="message">The message.</param>
        internal void LogInfo(string message)
        {
            Logger.Info(message);
        }
    }

    /// <summary>
    /// Writes the service's log lines.
    /// </summary>
    internal class RepositoryLogger
    {
        private readonly TextWriter _writer;

        internal RepositoryLogger(TextWriter writer)
        {
            _writer = TextWriter.Synchronized(writer);
        }

        internal void Info(string message)
        {
            _writer.WriteLine($"INFO: {message}");
        }

        internal void Error(string message)
        {
            _writer.WriteLine($"ERROR: {message}");
        }
    }
}
