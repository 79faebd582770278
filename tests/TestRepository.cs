/*
 * Builds a throwaway repository environment for one test: a temporary folder, a MongoServer whose
 * data lives under it, a client and database, and settings pointing at both. Helpers add feed
 * records straight to the database and write package files and remote feeds to disk. Packages are
 * written by hand as ar archives whose members are gzipped tar files, so the package manager can
 * read their control fields. Dispose closes the client, stops the server and then deletes the
 * whole folder.
 */
using System;
using System.Collections.Generic;
using System.Formats.Tar;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using MongoDB.Driver;
using MongoStandIn;
using NationalInstruments.PackageManagement.Api;
using NationalInstruments.Skyline.Repository.Model;
using NationalInstruments.Skyline.Repository.RepositoryMessages;
using Xunit;

// The repository's base path is one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NationalInstruments.Skyline.Repository.Tests
{
    /// <summary>
    /// A repository for one test: the MongoDB stand-in on a free port, a temporary folder for the repository and the
    /// remote feeds, and the context that the program would create.
    /// </summary>
    internal sealed class TestRepository : IDisposable
    {
        private readonly MongoClient _client;

        internal TestRepository()
        {
            // Each repository gets its own uniquely named folder, so leftovers from one test never
            // reach another.
            Root = Directory.CreateTempSubdirectory("repository-tests-").FullName;
            Server = new MongoServer(Path.Combine(Root, "mongo"));
            Server.Start();
            _client = new MongoClient(Server.ConnectionString);
            // The database name comes from Settings, so the test database and the program's
            // database are the same one.
            Database = _client.GetDatabase(Settings.DatabaseName);
        }

        internal string Root { get; }

        internal MongoServer Server { get; }

        internal IMongoDatabase Database { get; }

        internal StringWriter Log { get; } = new StringWriter();

        /// <summary>
        /// A new settings object is built on every read from the server's connection string and
        /// Root.
        /// </summary>
        internal RepositorySettings Settings => new RepositorySettings
        {
            MongoDbConnectionString = Server.ConnectionString,
            DatabaseName = "Repository",
            RepositoryBasePath = Path.Combine(Root, "repository")
        };

        internal RepositoryContext CreateContext()
        {
            return new RepositoryContext(Database, Settings.RepositoryBasePath, Log);
        }

        internal FeedModel AddFeed(string name, string platform = "windows")
        {
            // The feed starts ready with empty lists, as the program expects of a feed that has
            // had nothing imported.
            var feed = new FeedModel
            {
                Id = MongoDB.Bson.ObjectId.GenerateNewId().ToString(),
                FeedName = name,
                DirectoryName = name,
                Platform = platform,
                PackageReferences = new List<string>(),
                PackageSources = new List<string>(),
                RemovedPackages = new List<PackageClassIdentifierModel>(),
                Ready = true
            };
            Database.GetCollection<FeedModel>(DatabaseSubsystem.FeedCollectionName).InsertOne(feed);
            return feed;
        }

        /// <summary>
        /// Makes a remote feed folder holding the given packages and their index; returns its file URI.
        /// </summary>
        internal string MakeRemoteFeed(string name, params (string Name, string Version)[] packages)
        {
            var folder = Path.Combine(Root, "remote", name);
            Directory.CreateDirectory(folder);
            foreach (var package in packages)
            {
                MakePackage(folder, package.Name, package.Version);
            }
            // The feed index is built in the same folder that holds the packages.
            PackageManager.Instance.CreateFeed(folder, folder);
            // The returned value is a file URI, to which Descriptor appends a package file name.
            return new Uri(folder).AbsoluteUri;
        }

        /// <summary>
        /// Makes a package file: an ar archive whose control.tar.gz holds its control fields.
        /// </summary>
        internal static string MakePackage(string folder, string name, string version, string extension = ".nipkg")
        {
            var path = Path.Combine(folder, PackageFileName(name, version, extension));
            // Architecture is fixed to windows_x64 to agree with PackageFileName.
            var control = Encoding.UTF8.GetBytes($"Package: {name}\nVersion: {version}\nArchitecture: windows_x64\nDescription: {name} {version}\n");
            using var stream = File.Create(path);
            // Every ar archive starts with this global header.
            stream.Write(Encoding.ASCII.GetBytes("!<arch>\n"));
            // Members are written in the order debian-binary, control, data; the data member holds
            // the package's own path, so every package file has different content.
            WriteArMember(stream, "debian-binary", Encoding.ASCII.GetBytes("2.0\n"));
            WriteArMember(stream, "control.tar.gz", GZipTar("./control", control));
            WriteArMember(stream, "data.tar.gz", GZipTar("./data.txt", Encoding.UTF8.GetBytes(path)));
            return path;
        }

        internal static string PackageFileName(string name, string version, string extension = ".nipkg")
        {
            // For example, name a and version 1.1 give a_1.1_windows_x64.nipkg.
            return $"{name}_{version}_windows_x64{extension}";
        }

        internal static PackageImportDescriptor Descriptor(string feedUri, string name, string version, string extension = ".nipkg")
        {
            // Only the feed, name, version and package URI are set; the package URI is the feed
            // URI, a slash and the file name.
            return new PackageImportDescriptor { FeedUri = feedUri, PackageName = name, Version = version, PackageUri = $"{feedUri}/{PackageFileName(name, version, extension)}" };
        }

        /// <summary>
        /// The Filename fields of a feed's index.
        /// </summary>
        internal string[] IndexFileNames(FeedModel feed)
        {
            // Reads the Packages index in the feed's folder under the repository base path, keeps
            // the Filename lines without their prefix and sorts them, so comparisons do not depend
            // on index order.
            return File.ReadAllLines(Path.Combine(Settings.RepositoryBasePath, feed.DirectoryName, "Packages"))
                .Where(t => t.StartsWith("Filename: ")).Select(t => t.Substring("Filename: ".Length)).OrderBy(t => t).ToArray();
        }

        public void Dispose()
        {
            // The server and the client must be closed before the folder is deleted, since the
            // server's data lives under Root.
            _client.Dispose();
            Server.Dispose();
            Directory.Delete(Root, true);
        }

        private static void WriteArMember(Stream stream, string name, byte[] data)
        {
            // The ar member header is 60 bytes of left-justified, space-padded fields: name 16,
            // modification time 12, owner 6, group 6, mode 8, size 10, then a backtick and
            // newline; for the 4-byte debian-binary member the size field is 4 and nine spaces.
            stream.Write(Encoding.ASCII.GetBytes($"{name,-16}{0,-12}{0,-6}{0,-6}{"100644",-8}{data.Length,-10}`\n"));
            stream.Write(data);
            // Member data must end on an even offset; a 5-byte member gets one newline of padding,
            // while its size field keeps the real length 5.
            if (data.Length % 2 == 1)
            {
                stream.WriteByte((byte)'\n');
            }
        }

        private static byte[] GZipTar(string entryName, byte[] content)
        {
            using var result = new MemoryStream();
            // The gzip stream leaves result open, and the inner block disposes the tar writer and
            // then the gzip stream before ToArray, so the compressed bytes are complete when read.
            using (var gzip = new GZipStream(result, CompressionLevel.Fastest, true))
            using (var tar = new TarWriter(gzip))
            {
                tar.WriteEntry(new UstarTarEntry(TarEntryType.RegularFile, entryName) { DataStream = new MemoryStream(content) });
            }
            return result.ToArray();
        }
    }
}
