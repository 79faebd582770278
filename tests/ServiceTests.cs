/*
 * Runs the whole program over in-memory text streams against a TestRepository, and drives
 * MigrationManager against raw BSON documents inserted by hand. RunService writes the requests as
 * newline-separated lines, calls Program.RunAsync and parses each line it wrote back into a
 * GenericMessage. AssertJob pairs a response with the broadcast whose job id the response carries.
 * The migration tests seed a data version record first, so MigrateToLatestVersion starts from that
 * version, and then inspect the collections directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Bson;
using MongoDB.Driver;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.Repository.RepositoryMessages;
using NationalInstruments.Skyline.SkylineUtilities;
using Xunit;
using static NationalInstruments.Skyline.Repository.Tests.TestRepository;

namespace NationalInstruments.Skyline.Repository.Tests
{
    public class ServiceTests
    {
        [Fact]
        public async Task TheServiceAnswersEachRequestWithAJobAndBroadcastsItsCompletion()
        {
            using var repository = new TestRepository();
            var feed = repository.AddFeed("feed");
            // Two versions of one package give the clean request below something to remove.
            var remote = repository.MakeRemoteFeed("remote", ("a", "1.0"), ("a", "1.1"));
            var missingFeedId = ObjectId.GenerateNewId().ToString();

            // Both versions are imported into the same feed, which is why the broadcast below
            // lists two package references.
            var imported = await RunService(repository,
                new RepositoryImportPackagesRequest(feed.Id, new List<PackageImportDescriptor> { Descriptor(remote, "a", "1.0"), Descriptor(remote, "a", "1.1") }, false, false));
            // Both clean requests run in one program run; the second names a freshly generated id
            // that no feed has, so its job fails, and it is the second clean response in output
            // order.
            var cleaned = await RunService(repository, new RepositoryCleanFeedRequest(feed.Id), new RepositoryCleanFeedRequest(missingFeedId));

            var importBroadcast = AssertJob(imported, RepositoryImportPackagesResponse.Name, 0, JobStatus.Succeeded);
            Assert.Equal(JobOperation.ImportPackages, importBroadcast.Job.Operation);
            Assert.Equal(2, importBroadcast.Feed.PackageReferences.Count);

            var cleanBroadcast = AssertJob(cleaned, RepositoryCleanFeedResponse.Name, 0, JobStatus.Succeeded);
            Assert.Equal(feed.Id, cleanBroadcast.Job.ResourceId);
            // After cleaning, the feed index lists only version 1.1, with a path that points one
            // folder up into pool.
            Assert.Equal(new[] { "../pool/" + PackageFileName("a", "1.1") }, repository.IndexFileNames(feed));
            var remaining = Assert.Single(cleanBroadcast.Feed.PackageReferences);
            // The reference left after cleaning must be one of the two references the import
            // created.
            Assert.Contains(remaining, importBroadcast.Feed.PackageReferences);

            var failedBroadcast = AssertJob(cleaned, RepositoryCleanFeedResponse.Name, 1, JobStatus.Failed);
            // A job for a feed that does not exist is broadcast without a feed; the error name and
            // arguments carry the missing id.
            Assert.Null(failedBroadcast.Feed);
            Assert.Equal("Repository.FeedNotFound", failedBroadcast.Job.Error.Name);
            Assert.Equal(new[] { missingFeedId }, failedBroadcast.Job.Error.Args);
        }

        [Fact]
        public void MigrationBringsDataVersionTwoToSeven()
        {
            using var repository = new TestRepository();
            var feeds = repository.Database.GetCollection<BsonDocument>(DatabaseSubsystem.FeedCollectionName);
            var packages = repository.Database.GetCollection<BsonDocument>(DatabaseSubsystem.PackageCollectionName);
            var jobs = repository.Database.GetCollection<BsonDocument>(DatabaseSubsystem.JobCollectionName);
            // Each document uses an older field shape: Packages on the feed, References on the
            // package, and a job with a numeric Status.
            feeds.InsertOne(new BsonDocument { { "FeedName", "old" }, { "Packages", new BsonArray { "p1" } } });
            packages.InsertOne(new BsonDocument { { "References", new BsonArray { "f1" } } });
            jobs.InsertOne(new BsonDocument { { "Status", 1 } });
            SetDataVersion(repository, 2);

            var migrationManager = CreateMigrationManager(repository);
            migrationManager.MigrateToLatestVersion();

            // Starting at version 2, the migration ends at 7, renames Packages to
            // PackageReferences and References to FeedReferences, and leaves the job collection
            // empty.
            Assert.Equal(7, migrationManager.GetCurrentVersion());
            var feed = feeds.Find(FilterDefinition<BsonDocument>.Empty).Single();
            Assert.Equal(new BsonArray { "p1" }, feed["PackageReferences"]);
            Assert.False(feed.Contains("Packages"));
            Assert.Equal(new BsonArray { "f1" }, packages.Find(FilterDefinition<BsonDocument>.Empty).Single()["FeedReferences"]);
            Assert.Empty(jobs.Find(FilterDefinition<BsonDocument>.Empty).ToList());
        }

        [Fact]
        public void MigrationBacksUpTheCollectionsOfANewerDataVersion()
        {
            using var repository = new TestRepository();
            var feeds = repository.Database.GetCollection<BsonDocument>(DatabaseSubsystem.FeedCollectionName);
            feeds.InsertOne(new BsonDocument { { "FeedName", "future" } });
            // Version 9 is above the version 7 that migration reaches.
            SetDataVersion(repository, 9);

            var migrationManager = CreateMigrationManager(repository);
            migrationManager.MigrateToLatestVersion();

            // From a newer version the manager still ends at 7, empties the feed collection and
            // copies its documents into exactly one collection whose name starts with the feed
            // collection name followed by _backup_.
            Assert.Equal(7, migrationManager.GetCurrentVersion());
            Assert.Empty(feeds.Find(FilterDefinition<BsonDocument>.Empty).ToList());
            var names = repository.Database.ListCollectionNames().ToList();
            var backup = Assert.Single(names, t => t.StartsWith(DatabaseSubsystem.FeedCollectionName + "_backup_"));
            Assert.Equal("future", repository.Database.GetCollection<BsonDocument>(backup).Find(FilterDefinition<BsonDocument>.Empty).Single()["FeedName"]);
        }

        private static void SetDataVersion(TestRepository repository, int version)
        {
            // Writes the version record directly into the data version collection, as the manager
            // would store it.
            repository.Database.GetCollection<DataVersionModel>(DatabaseSubsystem.DataVersionCollectionName)
                .InsertOne(new DataVersionModel { Id = ObjectId.GenerateNewId().ToString(), Timestamp = DateTime.UtcNow.AddDays(-1), Version = version });
        }

        private static MigrationManager CreateMigrationManager(TestRepository repository)
        {
            // The database and the five collection names are passed by position, so their order
            // must follow the constructor's parameters.
            return new MigrationManager(repository.Database, DatabaseSubsystem.DataVersionCollectionName, DatabaseSubsystem.JobCollectionName,
                DatabaseSubsystem.UpdateDescriptorCollectionName, DatabaseSubsystem.FeedCollectionName, DatabaseSubsystem.PackageCollectionName);
        }

        /// <summary>
        /// Runs the program on the request lines until it has answered them all; returns the lines it wrote.
        /// </summary>
        private static async Task<List<GenericMessage>> RunService(TestRepository repository, params MessageBase[] requests)
        {
            // Each request becomes one line; the reader ends after the last line.
            var input = new StringReader(string.Join("\n", requests.Select(t => LineTransport.Format(t.ToGenericMessage()))));
            var output = new StringWriter();
            await Program.RunAsync(repository.Settings, input, output, repository.Log);
            // RemoveEmptyEntries drops the empty piece after a trailing newline, so every
            // remaining piece parses as a message.
            return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(LineTransport.Parse).ToList();
        }

        /// <summary>
        /// Checks the index-th response of the given name and the broadcast of its job; returns the broadcast.
        /// </summary>
        private static RepositoryFeedJobCompleteBroadcast AssertJob(List<GenericMessage> messages, string responseName, int index, JobStatus status)
        {
            // Index counts only messages with the given name, in the order the program wrote them.
            var response = messages.Where(t => t.MessageName == responseName).ElementAt(index);
            var jobId = Newtonsoft.Json.Linq.JObject.Parse(System.Text.Encoding.UTF8.GetString(response.BodyBytes))["jobId"].ToString();
            // Messages of other kinds convert to null, which the null-conditional skips; Single
            // fails unless exactly one broadcast carries the job id.
            var broadcast = messages.Select(t => t.ToRepositoryFeedJobCompleteBroadcast()).Single(t => t?.Job.Id == jobId);
            Assert.Equal(status, broadcast.Job.Status);
            return broadcast;
        }
    }
}
