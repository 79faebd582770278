/*
 * These tests drive the repository's feed jobs through their request commands against a
 * TestRepository: importing packages, adding package references to another feed, checking for and
 * applying updates, and cleaning a feed. Each test builds its own repository of feeds, remote
 * feeds and package files, and the repository is disposed when the test ends. The Import and Apply
 * helpers build the requests that several tests share. The assertions read the job result (error
 * name and arguments, partial completion, the feed's package references), the database records,
 * the package pool on disk and the Filename entries of the feed's index. The "../pool/" entries
 * show that a feed's index points into the shared pool rather than holding its own copies.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Driver;
using NationalInstruments.Skyline.Repository.Commands.RequestCommands;
using NationalInstruments.Skyline.Repository.Model;
using NationalInstruments.Skyline.Repository.RepositoryMessages;
using NationalInstruments.Skyline.Repository.Tuples;
using Xunit;
using static NationalInstruments.Skyline.Repository.Tests.TestRepository;

namespace NationalInstruments.Skyline.Repository.Tests
{
    public class FeedJobTests
    {
        [Fact]
        public async Task ImportPackagesPoolsThemAndAddsThemToTheFeed()
        {
            // Importing pools each package file, records the remote as one of the feed's package
            // sources and writes index entries that point at the pooled files.
            using var repository = new TestRepository();
            var context = repository.CreateContext();
            var feed = repository.AddFeed("feed");
            var remote = repository.MakeRemoteFeed("remote", ("a", "1.0"), ("b", "2.0"));

            var result = await Import(context, feed, remote, ("a", "1.0"), ("b", "2.0"));

            Assert.Null(result.ErrorMessage);
            Assert.Equal(2, result.Feed.PackageReferences.Count);
            Assert.Equal(new[] { remote }, result.Feed.PackageSources);
            // The pooled file is looked up by file name alone, through the same path that the pool
            // uses for every feed.
            Assert.True(File.Exists(context.FileSubsystem.GetPackagePath(PackageFileName("a", "1.0"))));
            Assert.Equal(new[] { "../pool/" + PackageFileName("a", "1.0"), "../pool/" + PackageFileName("b", "2.0") }, repository.IndexFileNames(feed));
        }

        /// <summary>
        /// A second feed that takes the first feed's references shares the pooled packages, so its
        /// index matches the first feed's and each package record lists both feeds.
        /// </summary>
        [Fact]
        public async Task AddPackageReferencesAddsPooledPackagesToASecondFeed()
        {
            using var repository = new TestRepository();
            var context = repository.CreateContext();
            var first = repository.AddFeed("first");
            var second = repository.AddFeed("second");
            var imported = await Import(context, first, repository.MakeRemoteFeed("remote", ("a", "1.0"), ("b", "2.0")), ("a", "1.0"), ("b", "2.0"));

            var request = new RepositoryAddPackageReferencesRequest(second.Id, imported.Feed.PackageReferences);
            var result = (FeedJobResult)await new AddPackageReferencesRequestCommand(context, request, context.DatabaseSubsystem.GetId()).ExecuteAsync();

            Assert.Null(result.ErrorMessage);
            // Both sides are sorted before comparing, so this checks which packages the feed
            // references but not the order of the references.
            Assert.Equal(imported.Feed.PackageReferences.OrderBy(t => t), result.Feed.PackageReferences.OrderBy(t => t));
            Assert.Equal(repository.IndexFileNames(first), repository.IndexFileNames(second));
            var packages = (await context.DatabaseSubsystem.GetPackagesByIdAsync(result.Feed.PackageReferences)).Packages;
            // The expected order is first then second, so the package's feed references are
            // checked in the order the two feeds took them.
            Assert.All(packages, t => Assert.Equal(new[] { first.Id, second.Id }, t.FeedReferences));
        }

        /// <summary>
        /// After the import, the remote is made again with a newer "a" and a new "c", so the check
        /// should find one upgrade and one addition.
        /// </summary>
        [Fact]
        public async Task CheckForUpdatesThenApplyUpdatesBringsTheFeedUpToItsSource()
        {
            using var repository = new TestRepository();
            var context = repository.CreateContext();
            var feed = repository.AddFeed("feed");
            var remote = repository.MakeRemoteFeed("remote", ("a", "1.0"));
            var oldPackageId = (await Import(context, feed, remote, ("a", "1.0"))).Feed.PackageReferences.Single();
            repository.MakeRemoteFeed("remote", ("a", "1.10"), ("c", "1.0"));

            var check = (UpdateDescriptorJobResult)await new CheckForUpdatesRequestCommand(context,
                new RepositoryCheckForUpdatesRequest(feed.Id, null), context.DatabaseSubsystem.GetId()).ExecuteAsync();

            Assert.Null(check.ErrorMessage);
            // Sorting by PackageUri puts the "a" descriptor ahead of the "c" one, because the
            // package file name starts with the package name (as in "a_1.0_windows_x64.nipkg").
            var descriptors = check.DescriptorList.UpdateDescriptors.OrderBy(t => t.PackageUri).ToList();
            Assert.Equal(new[] { PackageUpdateType.Upgrade, PackageUpdateType.Add }, descriptors.Select(t => t.Operation));
            // Version 1.10 is newer than 1.0: after the equal "1." both versions reach a digit
            // run, and 10 is greater than 0. PackageToReplace carries the id of the package that
            // the upgrade replaces.
            Assert.Equal(("1.0", "1.10", oldPackageId), (descriptors[0].FromVersion, descriptors[0].ToVersion, descriptors[0].PackageToReplace));
            Assert.Equal($"{remote}/{PackageFileName("c", "1.0")}", descriptors[1].PackageUri);

            // Each descriptor that the check returned is converted with ToUpdateDescriptor and
            // passed back unchanged, so the check and apply steps form one round trip.
            var apply = (FeedJobResult)await new ApplyUpdatesRequestCommand(context, new RepositoryApplyUpdatesRequest(feed.Id,
                descriptors.Select(t => t.ToUpdateDescriptor()).ToList(), false, false), context.DatabaseSubsystem.GetId()).ExecuteAsync();

            Assert.Null(apply.ErrorMessage);
            // Applying the upgrade removes the old package from the feed; it is not kept next to
            // the new version.
            Assert.DoesNotContain(oldPackageId, apply.Feed.PackageReferences);
            Assert.Equal(2, apply.Feed.PackageReferences.Count);
            Assert.Equal(new[] { "../pool/" + PackageFileName("a", "1.10"), "../pool/" + PackageFileName("c", "1.0") }, repository.IndexFileNames(feed));
        }

        /// <summary>
        /// "a" is imported at 1.0.1 and at 1.0. 1.0.1 is newer because after the equal "1.0" it has
        /// a further ".1" part, so cleaning should keep it and drop 1.0.
        /// </summary>
        [Fact]
        public async Task CleanFeedRemovesTheOlderVersionsOfItsPackages()
        {
            using var repository = new TestRepository();
            var context = repository.CreateContext();
            var feed = repository.AddFeed("feed");
            var imported = await Import(context, feed, repository.MakeRemoteFeed("remote", ("a", "1.0"), ("a", "1.0.1"), ("b", "1.0")),
                ("a", "1.0.1"), ("a", "1.0"), ("b", "1.0"));
            Assert.Equal(3, imported.Feed.PackageReferences.Count);

            // The clean job returns the feed after cleaning, so the count below is read straight
            // from its result.
            var result = (FeedJobResult)await new CleanFeedRequestCommand(context, new RepositoryCleanFeedRequest(feed.Id), context.DatabaseSubsystem.GetId()).ExecuteAsync();

            Assert.Null(result.ErrorMessage);
            Assert.Equal(2, result.Feed.PackageReferences.Count);
            Assert.Equal(new[] { "../pool/" + PackageFileName("a", "1.0.1"), "../pool/" + PackageFileName("b", "1.0") }, repository.IndexFileNames(feed));
        }

        /// <summary>
        /// Every feed job on an id that matches no feed reports Repository.FeedNotFound, with that
        /// id as its only argument.
        /// </summary>
        [Fact]
        public async Task JobsOnAFeedThatDoesNotExistFail()
        {
            using var repository = new TestRepository();
            var context = repository.CreateContext();
            var missingId = context.DatabaseSubsystem.GetId();
            // The descriptor's source points nowhere, yet the import reports FeedNotFound rather
            // than a download error.
            var descriptor = Descriptor("file:///nowhere", "a", "1.0");
            var commands = new IRequestCommand[]
            {
                new ImportPackagesRequestCommand(context, new RepositoryImportPackagesRequest(missingId, new List<PackageImportDescriptor> { descriptor }, false, false), missingId),
                new CheckForUpdatesRequestCommand(context, new RepositoryCheckForUpdatesRequest(missingId, null), missingId),
                new ApplyUpdatesRequestCommand(context, new RepositoryApplyUpdatesRequest(missingId, new List<UpdateDescriptor>(), false, false), missingId),
                new CleanFeedRequestCommand(context, new RepositoryCleanFeedRequest(missingId), missingId)
            };

            foreach (var command in commands)
            {
                var result = await command.ExecuteAsync();
                Assert.Equal("Repository.FeedNotFound", result.ErrorMessage.Name);
                Assert.Equal(new[] { missingId }, result.ErrorMessage.Args);
            }

            // An id that is not in the form of an id gives Repository.InvalidId instead of
            // FeedNotFound.
            var invalid = await new CleanFeedRequestCommand(context, new RepositoryCleanFeedRequest("not-an-id"), missingId).ExecuteAsync();
            Assert.Equal("Repository.InvalidId", invalid.ErrorMessage.Name);
        }

        /// <summary>
        /// Each refused request gets its own error name. A null import list, an empty update list
        /// and an update aimed at another feed are all rejected.
        /// </summary>
        [Fact]
        public async Task RequestsWithoutOrWithInvalidDescriptorsAreRefused()
        {
            using var repository = new TestRepository();
            var context = repository.CreateContext();
            var feed = repository.AddFeed("feed");
            var otherFeed = repository.AddFeed("other");

            var import = await new ImportPackagesRequestCommand(context, new RepositoryImportPackagesRequest(feed.Id, null, false, false), feed.Id).ExecuteAsync();
            Assert.Equal("Repository.MissingPackageImportDescriptors", import.ErrorMessage.Name);

            var apply = await Apply(context, feed, new List<UpdateDescriptor>());
            Assert.Equal("Repository.MissingUpdateDescriptors", apply.ErrorMessage.Name);

            // The descriptor names otherFeed as its destination, while the request is made for
            // feed.
            var forOtherFeed = new UpdateDescriptor { DestinationFeedId = otherFeed.Id, PackageUri = "file:///remote/a_1.0_windows_x64.nipkg", Operation = PackageUpdateType.Add };
            apply = await Apply(context, feed, new List<UpdateDescriptor> { forOtherFeed });
            Assert.Equal("Repository.InvalidUpdateDescriptor", apply.ErrorMessage.Name);
            // After the refusals the feed still reports Ready.
            Assert.True((await context.DatabaseSubsystem.GetFeedByIdAsync(feed.Id)).Feed.Ready);
        }

        /// <summary>
        /// The remote feed is made empty, and an .ipk package is then written into its folder,
        /// under the same path that MakeRemoteFeed used for "remote".
        /// </summary>
        [Fact]
        public async Task ImportRefusesAPackageThatTheFeedsPlatformCannotTake()
        {
            using var repository = new TestRepository();
            var context = repository.CreateContext();
            var feed = repository.AddFeed("feed");
            var remote = repository.MakeRemoteFeed("remote");
            MakePackage(Path.Combine(repository.Root, "remote", "remote"), "rt", "1.0", ".ipk");

            var request = new RepositoryImportPackagesRequest(feed.Id, new List<PackageImportDescriptor> { Descriptor(remote, "rt", "1.0", ".ipk") }, false, false);
            var result = await new ImportPackagesRequestCommand(context, request, feed.Id).ExecuteAsync();

            Assert.Equal("Repository.RemoteIncompatiblePackage", result.ErrorMessage.Name);
            // Nothing is left in the pool. The pool folder may be absent or empty; either state
            // passes.
            Assert.False(Directory.Exists(context.FileSubsystem.PackagePoolPath) && Directory.EnumerateFiles(context.FileSubsystem.PackagePoolPath).Any());
        }

        [Fact]
        public async Task APackageThatCannotBeDownloadedFailsTheImportUnlessImportErrorsAreIgnored()
        {
            using var repository = new TestRepository();
            var context = repository.CreateContext();
            var feed = repository.AddFeed("feed");
            var remote = repository.MakeRemoteFeed("remote", ("a", "1.0"));
            // The second descriptor names a package that the remote does not have, so downloading
            // it fails.
            var descriptors = new List<PackageImportDescriptor> { Descriptor(remote, "a", "1.0"), Descriptor(remote, "missing", "1.0") };

            // The last request flag is false here, so a single failed download fails the whole
            // import.
            var strict = await new ImportPackagesRequestCommand(context, new RepositoryImportPackagesRequest(feed.Id, descriptors, false, false), feed.Id).ExecuteAsync();

            Assert.Equal("Repository.WebException", strict.ErrorMessage.Name);
            Assert.False(strict.CompletedPartially);
            // The package that could be downloaded is neither left in the pool nor recorded in the
            // package collection.
            Assert.False(File.Exists(context.FileSubsystem.GetPackagePath(PackageFileName("a", "1.0"))));
            Assert.Empty(repository.Database.GetCollection<PackageModel>(DatabaseSubsystem.PackageCollectionName).Find(FilterDefinition<PackageModel>.Empty).ToList());

            // With the last request flag set to true, the import continues past the failed
            // download. It reports CompletedPartially and the WebException, and still adds the
            // package it could get.
            var lenient = (FeedJobResult)await new ImportPackagesRequestCommand(context, new RepositoryImportPackagesRequest(feed.Id, descriptors, false, true), feed.Id).ExecuteAsync();

            Assert.True(lenient.CompletedPartially);
            Assert.Equal("Repository.WebException", lenient.ErrorMessage.Name);
            Assert.Single(lenient.Feed.PackageReferences);
            Assert.Equal(new[] { "../pool/" + PackageFileName("a", "1.0") }, repository.IndexFileNames(feed));
        }

        /// <summary>
        /// A package that is already pooled is reused by id. The same file name with other content
        /// from another source is a conflict, unless the request's overwrite flag (the third
        /// argument) is set.
        /// </summary>
        [Fact]
        public async Task APooledPackageIsReusedAndAnotherFileOfItsNameIsAConflictUnlessOverwritten()
        {
            using var repository = new TestRepository();
            var context = repository.CreateContext();
            var first = repository.AddFeed("first");
            var second = repository.AddFeed("second");
            var remote = repository.MakeRemoteFeed("remote", ("a", "1.0"));
            var pooled = (await Import(context, first, remote, ("a", "1.0"))).Feed.PackageReferences.Single();

            // Importing the same remote file into the second feed yields the same package id as in
            // the first feed.
            Assert.Equal(pooled, (await Import(context, second, remote, ("a", "1.0"))).Feed.PackageReferences.Single());

            var otherRemote = repository.MakeRemoteFeed("other", ("a", "1.0"));
            var conflict = await Import(context, second, otherRemote, ("a", "1.0"));
            Assert.Equal("Repository.PackagePoolFileConflict", conflict.ErrorMessage.Name);
            // The conflict error carries the pooled file name and the names of the feeds that hold
            // it, joined with ", ".
            Assert.Equal(new[] { PackageFileName("a", "1.0"), "first, second" }, conflict.ErrorMessage.Args);

            var request = new RepositoryImportPackagesRequest(second.Id, new List<PackageImportDescriptor> { Descriptor(otherRemote, "a", "1.0") }, true, false);
            var overwritten = (FeedJobResult)await new ImportPackagesRequestCommand(context, request, second.Id).ExecuteAsync();
            Assert.Null(overwritten.ErrorMessage);
            // With overwrite, the package keeps its id, and the bytes below show that the pooled
            // file was replaced by the other remote's file.
            Assert.Equal(pooled, overwritten.Feed.PackageReferences.Single());
            Assert.Equal(File.ReadAllBytes(Path.Combine(repository.Root, "remote", "other", PackageFileName("a", "1.0"))),
                File.ReadAllBytes(context.FileSubsystem.GetPackagePath(PackageFileName("a", "1.0"))));
        }

        [Fact]
        public async Task CheckForUpdatesSkipsAnUnreachablePackageSource()
        {
            using var repository = new TestRepository();
            var context = repository.CreateContext();
            var feed = repository.AddFeed("feed");
            var remote = repository.MakeRemoteFeed("remote", ("a", "1.0"));
            await Import(context, feed, remote, ("a", "1.0"));
            repository.MakeRemoteFeed("remote", ("a", "2.0"));
            // Uri.AbsoluteUri turns the path of a folder that does not exist into a file URI,
            // giving a package source that cannot be reached.
            var unreachable = new System.Uri(Path.Combine(repository.Root, "gone")).AbsoluteUri;
            // The unreachable source is added to the feed with no package ids, so only the feed's
            // sources change.
            await context.DatabaseSubsystem.AddPackageReferencesAsync(feed.Id, new string[0], new[] { unreachable });

            // Both the unreachable source and the real remote are passed, with the unreachable one
            // first.
            var result = (UpdateDescriptorJobResult)await new CheckForUpdatesRequestCommand(context,
                new RepositoryCheckForUpdatesRequest(feed.Id, new List<string> { unreachable, remote }), feed.Id).ExecuteAsync();

            Assert.Null(result.ErrorMessage);
            Assert.Equal("2.0", Assert.Single(result.DescriptorList.UpdateDescriptors).ToVersion);
            // The unreachable source is logged with the reason it could not be read, and no error
            // reaches the result.
            Assert.Contains($"Package source {unreachable} unavailable: Repository.CouldNotDownloadFeedIndexFile", repository.Log.ToString());
        }

        [Fact]
        public void TruncateFeedNameKeepsTheFeedDirectoryPathWithinItsLimit()
        {
            using var repository = new TestRepository();
            var feeds = repository.CreateContext().FeedSubsystem;

            // A short name is returned unchanged.
            Assert.Equal("feed", feeds.TruncateFeedName("feed"));
            var truncated = feeds.TruncateFeedName(new string('a', 300));
            // ValidateName returns null when it accepts a name. The truncated name is accepted and
            // one more character makes it rejected, so truncation keeps the longest name that is
            // accepted.
            Assert.Null(feeds.ValidateName(truncated));
            Assert.NotNull(feeds.ValidateName(truncated + "a"));
        }

        /// <summary>
        /// Builds one descriptor per (name, version) from the given remote, with both request flags
        /// false: no overwrite, and import errors not ignored. The result is cast to FeedJobResult,
        /// and the conflict test reads its ErrorMessage from that same cast result.
        /// </summary>
        private static async Task<FeedJobResult> Import(RepositoryContext context, FeedModel feed, string remote, params (string Name, string Version)[] packages)
        {
            var descriptors = packages.Select(t => Descriptor(remote, t.Name, t.Version)).ToList();
            var request = new RepositoryImportPackagesRequest(feed.Id, descriptors, false, false);
            return (FeedJobResult)await new ImportPackagesRequestCommand(context, request, context.DatabaseSubsystem.GetId()).ExecuteAsync();
        }

        /// <summary>
        /// Apply returns the plain JobResult without a cast, so the refusal tests can read its
        /// ErrorMessage.
        /// </summary>
        private static Task<JobResult> Apply(RepositoryContext context, FeedModel feed, List<UpdateDescriptor> descriptors)
        {
            return new ApplyUpdatesRequestCommand(context, new RepositoryApplyUpdatesRequest(feed.Id, descriptors, false, false), feed.Id).ExecuteAsync();
        }
    }
}
