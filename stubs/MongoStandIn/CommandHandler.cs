// Stand-in for a MongoDB server's command layer (not the real one): answers only what the Repository service's
// driver calls send (hello/isMaster, find, insert, update, delete, listCollections, renameCollection) with the
// reply shapes MongoDB.Driver 3.14.0 expects. Anything else gets CommandNotFound (code 59).
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;

namespace MongoStandIn
{
    /// <summary>Turns command documents into reply documents; one lock guards all data.</summary>
    internal sealed class CommandHandler
    {
        private readonly Storage _storage;
        private readonly object _lock = new object();

        /// <summary>Creates a handler over a loaded storage.</summary>
        public CommandHandler(Storage storage)
        {
            _storage = storage;
        }

        /// <summary>Runs one command (the first element names it, <c>$db</c> the database) and returns the reply.</summary>
        public BsonDocument Handle(BsonDocument command, int connectionId)
        {
            string name = command.ElementCount > 0 ? command.GetElement(0).Name : "";
            string db = command.GetValue("$db", "admin").AsString;
            try
            {
                lock (_lock)
                {
                    switch (name)
                    {
                        case "hello": case "isMaster": return Hello(name, connectionId);
                        case "find": return Find(db, command);
                        case "insert": return Insert(db, command);
                        case "update": return Update(db, command);
                        case "delete": return Delete(db, command);
                        case "listCollections": return ListCollections(db, command);
                        case "renameCollection": return RenameCollection(command);
                        default:
                            return Error(59, "CommandNotFound", $"no such command: '{name}' (MongoStandIn answers only a few commands)");
                    }
                }
            }
            catch (MongoError e)
            {
                return Error(e.Code, e.CodeName, e.Message);
            }
            catch (Exception e)
            {
                return Error(1, "InternalError", $"MongoStandIn failed on {name}: {e.Message}");
            }
        }

        private static BsonDocument Error(int code, string codeName, string message) =>
            new BsonDocument { { "ok", 0.0 }, { "errmsg", message }, { "code", code }, { "codeName", codeName } };

        private static BsonDocument Hello(string name, int connectionId)
        {
            // No topologyVersion (streaming hot loop), no setName/hosts (replica set), no logicalSessionTimeoutMinutes (sessions).
            return new BsonDocument
            {
                { "helloOk", true }, { name == "hello" ? "isWritablePrimary" : "ismaster", true },
                { "maxBsonObjectSize", 16777216 }, { "maxMessageSizeBytes", 48000000 }, { "maxWriteBatchSize", 100000 },
                { "localTime", new BsonDateTime(DateTime.UtcNow) }, { "connectionId", connectionId },
                { "minWireVersion", 0 }, { "maxWireVersion", 21 }, { "readOnly", false }, { "ok", 1.0 },
            };
        }

        /// <summary>Everything in one batch with cursor id 0, so the driver never sends getMore.</summary>
        private static BsonDocument Cursor(IEnumerable<BsonDocument> docs, string ns) => new BsonDocument
        {
            { "cursor", new BsonDocument { { "firstBatch", new BsonArray(docs) }, { "id", 0L }, { "ns", ns } } },
            { "ok", 1.0 },
        };

        private static Func<BsonDocument, bool> Filter(BsonDocument command, string field) =>
            QueryEngine.Filter(command.GetValue(field, new BsonDocument()).AsBsonDocument);

        private BsonDocument Find(string db, BsonDocument command)
        {
            string name = command[0].AsString;
            var docs = (_storage.Get(db, name)?.Docs ?? new List<BsonDocument>()).Where(Filter(command, "filter"));
            int limit = command.GetValue("limit", 0).ToInt32();
            // Stored documents are never mutated (updates replace them), so they can be serialized outside the lock.
            return Cursor((limit > 0 ? docs.Take(limit) : docs).ToList(), db + "." + name);
        }

        private static BsonDocument WriteReply(int n, BsonDocument error)
        {
            var reply = new BsonDocument("n", n);
            if (error != null)
            {
                reply["writeErrors"] = new BsonArray { error };
            }
            reply["ok"] = 1.0;
            return reply;
        }

        private static BsonDocument WriteError(int index, MongoError e) =>
            new BsonDocument { { "index", index }, { "code", e.Code }, { "codeName", e.CodeName }, { "errmsg", e.Message } };

        /// <summary>Adds a document, giving it an ObjectId _id if it has none; a taken _id is error 11000.</summary>
        private static BsonDocument Add(Collection collection, BsonDocument doc, string ns)
        {
            if (!doc.Contains("_id"))
            {
                doc.InsertAt(0, new BsonElement("_id", ObjectId.GenerateNewId()));
            }
            if (collection.Docs.Any(d => QueryEngine.Equal(d["_id"], doc["_id"])))
            {
                throw new MongoError(11000, "DuplicateKey", $"E11000 duplicate key error collection: {ns} index: _id_ dup key: {{ _id: {doc["_id"]} }}");
            }
            collection.Docs.Add(doc);
            return doc;
        }

        /// <summary>Inserts the documents in order, stopping at the first error (ordered: true).</summary>
        private BsonDocument Insert(string db, BsonDocument command)
        {
            string name = command[0].AsString;
            var collection = _storage.GetOrCreate(db, name);
            int n = 0;
            BsonDocument error = null;
            foreach (var doc in command["documents"].AsBsonArray.Select(d => d.AsBsonDocument))
            {
                try
                {
                    Add(collection, doc, db + "." + name);
                    n++;
                }
                catch (MongoError e)
                {
                    error = WriteError(n, e);
                    break;
                }
            }
            _storage.Save(collection);
            return WriteReply(n, error);
        }

        /// <summary>Runs the update statements in order, stopping at the first error (ordered: true).</summary>
        private BsonDocument Update(string db, BsonDocument command)
        {
            string name = command[0].AsString;
            var upserted = new BsonArray();
            int n = 0, modified = 0;
            BsonDocument error = null;
            var updates = command["updates"].AsBsonArray;
            for (int i = 0; i < updates.Count && error == null; i++)
            {
                try
                {
                    var statement = updates[i].AsBsonDocument;
                    var q = statement["q"].AsBsonDocument;
                    var u = statement["u"].AsBsonDocument;
                    var matches = QueryEngine.Filter(q);
                    QueryEngine.CheckUpdate(u);
                    var collection = _storage.Get(db, name);
                    var docs = collection?.Docs ?? new List<BsonDocument>();
                    var matched = Enumerable.Range(0, docs.Count).Where(k => matches(docs[k]))
                        .Take(statement.GetValue("multi", false).ToBoolean() ? int.MaxValue : 1).ToList();
                    // Compute every change before committing any of them; count only documents that really changed.
                    var changes = matched.Select(k => (Index: k, After: QueryEngine.Apply(docs[k], u)))
                        .Where(c => !c.After.Equals(docs[c.Index])).ToList();
                    changes.ForEach(c => docs[c.Index] = c.After);
                    n += matched.Count;
                    modified += changes.Count;
                    bool upsert = matched.Count == 0 && statement.GetValue("upsert", false).ToBoolean();
                    if (upsert)
                    {
                        collection = _storage.GetOrCreate(db, name);
                        var doc = Add(collection, QueryEngine.Apply(QueryEngine.Seed(q), u), db + "." + name);
                        upserted.Add(new BsonDocument { { "index", i }, { "_id", doc["_id"] } });
                        n++;
                    }
                    if (changes.Count > 0 || upsert)
                    {
                        _storage.Save(collection);
                    }
                }
                catch (MongoError e)
                {
                    error = WriteError(i, e);
                }
            }
            var reply = WriteReply(n, error);
            reply.InsertAt(1, new BsonElement("nModified", modified));
            if (upserted.Count > 0)
            {
                reply.InsertAt(2, new BsonElement("upserted", upserted));
            }
            return reply;
        }

        /// <summary>Deletes the first match (limit 1) or every match (limit 0) of each statement.</summary>
        private BsonDocument Delete(string db, BsonDocument command)
        {
            var collection = _storage.Get(db, command[0].AsString);
            int n = 0;
            foreach (var statement in command["deletes"].AsBsonArray.Select(s => s.AsBsonDocument))
            {
                var matches = Filter(statement, "q");
                bool one = statement.GetValue("limit", 0).ToInt32() == 1;
                for (int k = 0; collection != null && k < collection.Docs.Count; k++)
                {
                    if (matches(collection.Docs[k]))
                    {
                        collection.Docs.RemoveAt(k--);
                        n++;
                        if (one) break;
                    }
                }
            }
            if (n > 0)
            {
                _storage.Save(collection);
            }
            return WriteReply(n, null);
        }

        private BsonDocument ListCollections(string db, BsonDocument command)
        {
            var infos = _storage.CollectionNames(db).Select(n => new BsonDocument
            {
                { "name", n }, { "type", "collection" }, { "options", new BsonDocument() }, { "info", new BsonDocument("readOnly", false) },
            });
            return Cursor(infos.Where(Filter(command, "filter")).ToList(), db + ".$cmd.listCollections");
        }

        /// <summary>Renames <c>db.a</c> to <c>db2.b</c>: error 26 for a missing source, 48 for an existing target unless dropTarget.</summary>
        private BsonDocument RenameCollection(BsonDocument command)
        {
            string fromNs = command[0].AsString, toNs = command["to"].AsString;
            var (fromDb, from) = SplitNamespace(fromNs);
            var (toDb, to) = SplitNamespace(toNs);
            if (_storage.Get(fromDb, from) == null)
            {
                throw new MongoError(26, "NamespaceNotFound", $"Source collection {fromNs} does not exist");
            }
            if (_storage.Get(toDb, to) != null && !command.GetValue("dropTarget", false).ToBoolean())
            {
                throw new MongoError(48, "NamespaceExists", "Target namespace exists");
            }
            _storage.Rename(fromDb, from, toDb, to);
            return new BsonDocument("ok", 1.0);
        }

        private static (string Db, string Name) SplitNamespace(string ns) => (ns[..ns.IndexOf('.')], ns[(ns.IndexOf('.') + 1)..]);
    }
}
