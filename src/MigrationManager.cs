using MongoDB.Bson;
using MongoDB.Driver;
using NationalInstruments.Skyline.SkylineUtilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Skyline.Repository
{
    /// <summary>
    /// Handles the migration between different data versions of the repository.
    /// </summary>
    public class MigrationManager : DataMigrationManager
    {
        private readonly IMongoDatabase _database;
        private readonly IMongoCollection<DataVersionModel> _dataVersionCollection;
        private readonly IMongoCollection<BsonDocument> _jobCollection;
        private readonly IMongoCollection<BsonDocument> _feedCollection;
        private readonly IMongoCollection<BsonDocument> _packageCollection;
        private readonly IMongoCollection<BsonDocument> _updateDescriptorCollection;
        private readonly string _jobCollectionName;
        private readonly string _updateDescriptorCollectionName;
        private readonly string _feedCollectionName;
        private readonly string _packageCollectionName;
        private readonly Dictionary<int, Func<int>> _migrations;

        /// <summary>
        /// Gets the version the repository is expecting the data to be at.
        /// </summary>
        public override int LatestVersion => 7;

        /// <summary>
        /// Initializes an instance of the <see cref="MigrationManager"/> class.
        /// </summary>
        /// <param name="database"><see cref="IMongoDatabase"/> containing the repository collections.</param>
        /// <param name="dataVersionCollectionName">MongoDB collection name for repository data version information.</param>
        /// <param name="jobCollectionName">MongoDB collection name for repository jobs.</param>
        /// <param name="updateDescriptorCollectionName">MongoDB collection name for repository job update descriptors.</param>
        /// <param name="feedCollectionName">MongoDB collection name for repository feeds.</param>
        /// <param name="packageCollectionName">MongoDB collection name for repository packages.</param>
        public MigrationManager(IMongoDatabase database, string dataVersionCollectionName, string jobCollectionName,
            string updateDescriptorCollectionName, string feedCollectionName, string packageCollectionName)
        {
            _database = database;
            _jobCollectionName = jobCollectionName;
            _updateDescriptorCollectionName = updateDescriptorCollectionName;
            _feedCollectionName = feedCollectionName;
            _packageCollectionName = packageCollectionName;

            _dataVersionCollection = _database.GetCollection<DataVersionModel>(dataVersionCollectionName);
            _jobCollection = _database.GetCollection<BsonDocument>(_jobCollectionName);
            _feedCollection = _database.GetCollection<BsonDocument>(_feedCollectionName);
            _packageCollection = _database.GetCollection<BsonDocument>(_packageCollectionName);
            _updateDescriptorCollection = _database.GetCollection<BsonDocument>(_updateDescriptorCollectionName);

            _migrations = new Dictionary<int, Func<int>>
            {
                {0, RunMigrationZero },
                {1, RunMigrationOne },
                {2, RunMigrationTwo },
                {3, RunMigrationThree },
                {4, RunMigrationFour },
                {5, RunMigrationFive },
                {6, RunMigrationSix }
            };
        }

        /// <summary>
        /// Gets the current data version of the repository.
        /// </summary>
        /// <returns>Current data version for the repository</returns>
        public override int GetCurrentVersion()
        {
            var allFilter = Builders<DataVersionModel>.Filter.Empty;
            var versionRecords = _dataVersionCollection.Find(allFilter).ToEnumerable();
            var versionRecord = versionRecords.OrderByDescending(t => t.Timestamp).FirstOrDefault();
            return versionRecord == null ? 0 : versionRecord.Version;
        }

        /// <summary>
        /// Updates the current version of the repository.
        /// </summary>
        /// <param name="version">Version to update the repository to.</param>
        public override void UpdateVersion(int version)
        {
            var dataVersion = new DataVersionModel()
            {
                Id = ObjectId.GenerateNewId().ToString(),
                Timestamp = DateTime.UtcNow,
                Version = version
            };

            _dataVersionCollection.InsertOne(dataVersion);
        }

        /// <summary>
        /// Gets the migration that corresponds to the provided version.
        /// If no migration corresponds to the version, returns null.
        /// </summary>
        /// <param name="version">Version number to get migration for.</param>
        /// <returns>Migration that corresponds to the provided version or null the version is not recognized.</returns>
        public override Func<int> GetMigration(int version)
        {
            return _migrations.TryGetValue(version, out var migration) ? migration : null;
        }

        /// <summary>
        /// Handles the condition when the repository data is a newer version than the repository is expecting.
        /// </summary>
        public override void HandleDowngrade()
        {
            BackupCollection(_jobCollectionName);
            BackupCollection(_updateDescriptorCollectionName);
            BackupCollection(_feedCollectionName);
            BackupCollection(_packageCollectionName);

            UpdateVersion(LatestVersion);
        }

        /// <summary>
        /// Renames the collection so that it can be viewed later if necessary.
        /// </summary>
        /// <param name="collectionName">Collection name to backup</param>
        private void BackupCollection(string collectionName)
        {
            var filter = Builders<BsonDocument>.Filter.Eq(
                field: "name",
                value: collectionName);
            var filteredList = _database.ListCollections(
                new ListCollectionsOptions()
                {
                    Filter = filter
                });
            var filteredCollection = filteredList.ToEnumerable().ToList();

            if (filteredCollection.Any())
            {
                _database.RenameCollection(
                    collectionName,
                    $"{collectionName}_backup_{DateTime.UtcNow}");
            }
        }

        /// <summary>
        /// Migrate the job collection from Zero to One.  This will remove the duplicate ResourceUri stored in the Status.
        /// </summary>
        /// <returns>Next version to migrate to.</returns>
        private int RunMigrationZero()
        {
            var filter = Builders<BsonDocument>.Filter.Empty;
            var update = Builders<BsonDocument>.Update.Unset("ResourceUri");
            _jobCollection.UpdateMany(filter, update);
            return 1;
        }

        /// <summary>
        /// Migrate from Version One to Version Two.
        /// Removes all previous job update descriptors.
        /// </summary>
        /// <returns>Next version to migrate to.</returns>
        private int RunMigrationOne()
        {
            _updateDescriptorCollection.DeleteMany(Builders<BsonDocument>.Filter.Empty);
            return 2;
        }

        /// <summary>
        /// Migrate from Version Two to Version Three.
        /// Renames "Packages" to "PackageReferences" and "References" to "FeedReferences"
        /// </summary>
        /// <returns>Next version to migrate to.</returns>
        private int RunMigrationTwo()
        {
            var filter = Builders<BsonDocument>.Filter.Empty;
            var rename = Builders<BsonDocument>.Update.Rename(field: "Packages", newName: "PackageReferences");
            _feedCollection.UpdateMany(filter, rename);

            rename = Builders<BsonDocument>.Update.Rename(field: "References", newName: "FeedReferences");
            _packageCollection.UpdateMany(filter, rename);

            return 3;
        }

        /// <summary>
        /// Migrate from Version Three to Version Four.
        /// Removes all previous jobs.
        /// </summary>
        /// <returns>Next version to migrate to.</returns>
        private int RunMigrationThree()
        {
            DeleteAllJobs();
            return 4;
        }

        /// <summary>
        /// Migrate from Version Four to Version Five.
        /// Removes all previous jobs.
        /// </summary>
        /// <returns>Next version to migrate to.</returns>
        private int RunMigrationFour()
        {
            DeleteAllJobs();
            return 5;
        }

        /// <summary>
        /// Migrate from Version Five to Version Six.
        /// Removes all previous jobs.
        /// </summary>
        /// <returns>Next version to migrate to</returns>
        private int RunMigrationFive()
        {
            DeleteAllJobs();
            return 6;
        }

        /// <summary>
        /// Migrate from Version Six to Version Seven.
        /// Removes all previous jobs.
        /// </summary>
        /// <returns>Next version to migrate to</returns>
        private int RunMigrationSix()
        {
            DeleteAllJobs();
            return 7;
        }

        /// <summary>
        /// Deletes all job models in the job collection.
        /// </summary>
        private void DeleteAllJobs()
        {
            var filter = Builders<BsonDocument>.Filter.Empty;
            _jobCollection.DeleteMany(filter);
        }
    }
}
