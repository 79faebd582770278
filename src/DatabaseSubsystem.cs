using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Bson;
using MongoDB.Driver;
using NationalInstruments.Skyline.Repository.Model;
using NationalInstruments.Skyline.Repository.RepositoryMessages;
using NationalInstruments.Skyline.Repository.Tuples;

namespace NationalInstruments.Skyline.Repository
{
    /// <summary>
    /// This subsystem provides functions to interact with the repository's MongoDB collections.
    /// </summary>
    internal class DatabaseSubsystem
    {
        internal const string DataVersionCollectionName = "DataVersion";
        internal const string JobCollectionName = "Jobs";
        internal const string UpdateDescriptorCollectionName = "UpdateDescriptors";
        internal const string FeedCollectionName = "Feeds";
        internal const string PackageCollectionName = "Packages";

        private readonly RepositoryContext _context;
        private readonly IMongoCollection<FeedModel> _feeds;
        private readonly IMongoCollection<PackageModel> _packages;
        private readonly IMongoCollection<JobModel> _jobs;
        private readonly IMongoCollection<UpdateDescriptorListModel> _updateDescriptorLists;

        /// <summary>
        /// Initializes an instance of the <see cref="DatabaseSubsystem"/> class.
        /// </summary>
        /// <param name="context"><see cref="RepositoryContext"/> this subsystem will use.</param>
        /// <param name="database"><see cref="IMongoDatabase"/> containing the repository collections.</param>
        internal DatabaseSubsystem(RepositoryContext context, IMongoDatabase database)
        {
            _context = context;
            _feeds = database.GetCollection<FeedModel>(FeedCollectionName);
            _packages = database.GetCollection<PackageModel>(PackageCollectionName);
            _jobs = database.GetCollection<JobModel>(JobCollectionName);
            _updateDescriptorLists = database.GetCollection<UpdateDescriptorListModel>(UpdateDescriptorCollectionName);
        }

        /// <summary>
        /// Determines whether a string is a database id.
        /// </summary>
        internal bool IsDatabaseId(string id)
        {
            return ObjectId.TryParse(id, out _);
        }

        /// <summary>
        /// Makes a new database id.
        /// </summary>
        internal string GetId()
        {
            return ObjectId.GenerateNewId().ToString();
        }

        /// <summary>
        /// Gets a feed by its id; the result holds no feed when none has that id.
        /// </summary>
        internal Task<FeedResult> GetFeedByIdAsync(string id)
        {
            if (!IsDatabaseId(id))
            {
                return Task.FromResult(new FeedResult(_context.ErrorSubsystem.MakeInvalidIdError(id)));
            }

            return RunAsync(async () => new FeedResult(await _feeds.Find(t => t.Id == id).FirstOrDefaultAsync()),
                error => new FeedResult(error));
        }

        /// <summary>
        /// Gets the feeds with the given ids.
        /// </summary>
        internal FeedsResult GetFeedsById(IEnumerable<string> ids)
        {
            var validIds = ids.Where(IsDatabaseId).ToList();
            return RunAsync(() => Task.FromResult(new FeedsResult(_feeds.Find(Builders<FeedModel>.Filter.In(t => t.Id, validIds)).ToList())),
                error => new FeedsResult(error)).Result;
        }

        /// <summary>
        /// Marks a feed ready, or busy while an operation is in progress.
        /// </summary>
        internal async Task SetFeedReadyAsync(string feedId, bool ready)
        {
            if (IsDatabaseId(feedId))
            {
                await RunAsync(() => _feeds.UpdateOneAsync(t => t.Id == feedId,
                    Builders<FeedModel>.Update.Set(t => t.Ready, ready).AddTimestampUpdate()), error => null);
            }
        }

        /// <summary>
        /// Records packages, and the sources they came from, in a feed, and the feed in each package.
        /// </summary>
        /// <returns>Task that provides the updated feed when complete.</returns>
        internal Task<FeedResult> AddPackageReferencesAsync(string feedId, IEnumerable<string> packageIds, IEnumerable<string> packageSources)
        {
            var ids = packageIds.ToList();
            return RunAsync(async () =>
            {
                await _feeds.UpdateOneAsync(t => t.Id == feedId, Builders<FeedModel>.Update.Combine(
                    Builders<FeedModel>.Update.AddToSetEach(t => t.PackageReferences, ids),
                    Builders<FeedModel>.Update.AddToSetEach(t => t.PackageSources, packageSources)).AddTimestampUpdate());
                await _packages.UpdateManyAsync(Builders<PackageModel>.Filter.In(t => t.Id, ids),
                    Builders<PackageModel>.Update.AddToSet(t => t.FeedReferences, feedId).AddTimestampUpdate());
                return await GetFeedByIdAsync(feedId);
            }, error => new FeedResult(error));
        }

        /// <summary>
        /// Removes packages from a feed, and the feed from each package.
        /// </summary>
        /// <returns>Task that provides the updated feed when complete.</returns>
        internal Task<FeedResult> RemovePackageReferencesAsync(string feedId, IEnumerable<string> packageIds)
        {
            var ids = packageIds.ToList();
            return RunAsync(async () =>
            {
                await _feeds.UpdateOneAsync(t => t.Id == feedId,
                    Builders<FeedModel>.Update.PullAll(t => t.PackageReferences, ids).AddTimestampUpdate());
                await _packages.UpdateManyAsync(Builders<PackageModel>.Filter.In(t => t.Id, ids),
                    Builders<PackageModel>.Update.Pull(t => t.FeedReferences, feedId).AddTimestampUpdate());
                return await GetFeedByIdAsync(feedId);
            }, error => new FeedResult(error));
        }

        /// <summary>
        /// Gets the packages with the given ids.
        /// </summary>
        internal Task<PackagesResult> GetPackagesByIdAsync(IEnumerable<string> ids)
        {
            var idList = ids.ToList();
            var invalidId = idList.FirstOrDefault(t => !IsDatabaseId(t));
            if (invalidId != null)
            {
                return Task.FromResult(new PackagesResult(_context.ErrorSubsystem.MakeInvalidIdError(invalidId)));
            }

            return RunAsync(async () => new PackagesResult(await _packages.Find(Builders<PackageModel>.Filter.In(t => t.Id, idList)).ToListAsync()),
                error => new PackagesResult(error));
        }

        /// <summary>
        /// Gets the URIs of the packages with the given ids; an error when one of them does not exist.
        /// </summary>
        internal async Task<StringsResult> GetPackageUrisFromIdsAsync(IEnumerable<string> ids)
        {
            var idList = ids.ToList();
            var packagesResult = await GetPackagesByIdAsync(idList);
            if (packagesResult.HasError)
            {
                return new StringsResult(packagesResult.ErrorMessage);
            }

            var missingId = idList.FirstOrDefault(id => packagesResult.Packages.All(t => t.Id != id));
            return missingId != null
                ? new StringsResult(_context.ErrorSubsystem.MakePackageWithIdNotFoundError(missingId))
                : new StringsResult(packagesResult.Packages.Select(t => t.Uri).ToList());
        }

        /// <summary>
        /// Gets the package whose file has the given URI; the result holds no package when none has.
        /// </summary>
        internal Task<PackageResult> GetPackageByUriAsync(string uri)
        {
            return RunAsync(async () => new PackageResult(await _packages.Find(t => t.Uri == uri).FirstOrDefaultAsync()),
                error => new PackageResult(error));
        }

        /// <summary>
        /// Inserts a package, or replaces the package with the same id.
        /// </summary>
        internal Task<PackageResult> SavePackageAsync(PackageModel package)
        {
            package.LastUpdated = DateTime.UtcNow;
            return RunAsync(async () =>
            {
                await _packages.ReplaceOneAsync(t => t.Id == package.Id, package, new ReplaceOptions { IsUpsert = true });
                return new PackageResult(package);
            }, error => new PackageResult(error));
        }

        /// <summary>
        /// Deletes a package.
        /// </summary>
        internal Task DeletePackageAsync(string id)
        {
            return RunAsync(() => _packages.DeleteOneAsync(t => t.Id == id), error => null);
        }

        /// <summary>
        /// Inserts a job, or replaces the job with the same id.
        /// </summary>
        internal Task<JobModelResult> SaveJobAsync(JobModel job)
        {
            return RunAsync(async () =>
            {
                await _jobs.ReplaceOneAsync(t => t.Id == job.Id, job, new ReplaceOptions { IsUpsert = true });
                return new JobModelResult(job);
            }, error => new JobModelResult(error));
        }

        /// <summary>
        /// Sets the status of a job.
        /// </summary>
        internal async Task UpdateJobStatus(string jobId, JobStatus status)
        {
            await RunAsync(() => _jobs.UpdateOneAsync(t => t.Id == jobId, Builders<JobModel>.Update.Set(t => t.Status, status)), error => null);
        }

        /// <summary>
        /// Inserts an update descriptor list.
        /// </summary>
        internal async Task InsertUpdateDescriptorList(UpdateDescriptorListModel updateDescriptorList)
        {
            await RunAsync(async () =>
            {
                await _updateDescriptorLists.InsertOneAsync(updateDescriptorList);
                return updateDescriptorList;
            }, error => null);
        }

        /// <summary>
        /// Runs a database operation, turning the driver's exceptions into errors.
        /// </summary>
        private async Task<T> RunAsync<T>(Func<Task<T>> operation, Func<ErrorModel, T> makeErrorResult)
        {
            try
            {
                return await operation();
            }
            catch (TimeoutException)
            {
                return makeErrorResult(_context.ErrorSubsystem.MakeDatabaseDidNotRespondError());
            }
            catch (Exception e) when (e is MongoException || e is BsonException || e is FormatException)
            {
                return makeErrorResult(_context.ErrorSubsystem.ProcessDatabaseException(e));
            }
        }
    }
}
