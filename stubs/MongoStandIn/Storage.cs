// Stand-in for a MongoDB server's storage engine (not the real one): collections of BsonDocument kept in memory,
// each persisted as <data>/<database>/<collection>.json, a JSON array in relaxed Extended JSON, written after every
// change. Folder and file names are Uri-escaped so any name is safe.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;

namespace MongoStandIn
{
    /// <summary>One collection: its documents (never mutated once stored: updates replace them) and its file.</summary>
    internal sealed class Collection
    {
        /// <summary>The documents in insertion order.</summary>
        public List<BsonDocument> Docs = new List<BsonDocument>();

        /// <summary>The file the collection is persisted in.</summary>
        public string FilePath;
    }

    /// <summary>In-memory collections persisted as JSON files. Not thread-safe: the caller holds a lock.</summary>
    internal sealed class Storage
    {
        private static readonly JsonWriterSettings JsonSettings =
            new JsonWriterSettings { OutputMode = JsonOutputMode.RelaxedExtendedJson, Indent = true };

        private readonly Dictionary<(string Db, string Name), Collection> _collections = new Dictionary<(string, string), Collection>();

        /// <summary>Creates a storage rooted at <paramref name="root"/> (created at <see cref="Load"/> if missing).</summary>
        public Storage(string root)
        {
            Root = Path.GetFullPath(root);
        }

        /// <summary>The absolute data folder.</summary>
        public string Root { get; }

        /// <summary>Loads every <c>&lt;db&gt;/&lt;collection&gt;.json</c> file under the data folder.</summary>
        public void Load()
        {
            Directory.CreateDirectory(Root);
            foreach (string dbDir in Directory.GetDirectories(Root))
            {
                foreach (string file in Directory.GetFiles(dbDir, "*.json"))
                {
                    var docs = BsonSerializer.Deserialize<BsonArray>(File.ReadAllText(file)).Select(v => v.AsBsonDocument).ToList();
                    var key = (Uri.UnescapeDataString(Path.GetFileName(dbDir)), Uri.UnescapeDataString(Path.GetFileNameWithoutExtension(file)));
                    _collections[key] = new Collection { FilePath = file, Docs = docs };
                }
            }
        }

        /// <summary>Returns the collection, or null when it does not exist.</summary>
        public Collection Get(string db, string name) => _collections.GetValueOrDefault((db, name));

        /// <summary>Returns the collection, creating it (and its empty file) if needed.</summary>
        public Collection GetOrCreate(string db, string name)
        {
            var collection = Get(db, name);
            if (collection == null)
            {
                collection = _collections[(db, name)] = new Collection { FilePath = CanonicalPath(db, name) };
                Save(collection);
            }
            return collection;
        }

        /// <summary>The names of the collections of a database.</summary>
        public List<string> CollectionNames(string db) => _collections.Keys.Where(k => k.Db == db).Select(k => k.Name).ToList();

        /// <summary>Writes the collection's file (write to a temp file, then move over).</summary>
        public void Save(Collection collection)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(collection.FilePath));
            File.WriteAllText(collection.FilePath + ".tmp", new BsonArray(collection.Docs).ToJson(JsonSettings));
            File.Move(collection.FilePath + ".tmp", collection.FilePath, true);
        }

        /// <summary>Renames a collection (possibly across databases) and moves its file, replacing any target.</summary>
        public void Rename(string db, string name, string toDb, string toName)
        {
            var collection = _collections[(db, name)];
            _collections.Remove((db, name));
            string newPath = CanonicalPath(toDb, toName);
            Directory.CreateDirectory(Path.GetDirectoryName(newPath));
            File.Move(collection.FilePath, newPath, true);
            collection.FilePath = newPath;
            _collections[(toDb, toName)] = collection;
        }

        private string CanonicalPath(string db, string name) =>
            Path.Combine(Root, Uri.EscapeDataString(db), Uri.EscapeDataString(name) + ".json");
    }
}
