// Stand-in for a MongoDB server's query and update engine (not the real one). It covers only what the
// Repository service sends: filters of top-level fields compared for equality (also matching array elements;
// null matches a missing field) or with $in; operator updates with $set, $unset, $rename, $addToSet (a value
// or $each), $pullAll and $pull (a value); replacement documents keeping _id; upsert seeding from the
// equality parts of the query. Anything else is rejected with one generic "unsupported" error.
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;

namespace MongoStandIn
{
    /// <summary>A MongoDB error with a server error code (e.g. 11000, "DuplicateKey"), reported as a command or write error.</summary>
    internal sealed class MongoError(int code, string codeName, string message) : Exception(message)
    {
        public int Code => code;
        public string CodeName => codeName;
    }

    /// <summary>Filter matching and the update operators.</summary>
    internal static class QueryEngine
    {
        private static readonly string[] UpdateOperators = { "$set", "$unset", "$rename", "$addToSet", "$pullAll", "$pull" };

        /// <summary>Turns a query filter into a predicate, rejecting what the stand-in does not support.</summary>
        public static Func<BsonDocument, bool> Filter(BsonDocument filter)
        {
            var tests = filter.Select(e =>
            {
                string name = CheckField(e.Name);
                if (!IsOperatorDocument(e.Value))
                {
                    return (Func<BsonDocument, bool>)(d => MatchEq(d, name, e.Value));
                }
                var ops = e.Value.AsBsonDocument;
                if (ops.ElementCount != 1 || ops.GetElement(0).Name != "$in" || !ops[0].IsBsonArray)
                {
                    throw Unsupported($"the filter condition {{ {name} : {ops} }}");
                }
                return d => ops[0].AsBsonArray.Any(x => MatchEq(d, name, x));
            }).ToList();
            return d => tests.All(t => t(d));
        }

        private static bool MatchEq(BsonDocument doc, string name, BsonValue x)
        {
            if (!doc.TryGetValue(name, out var v))
            {
                return x.IsBsonNull;
            }
            return Equal(v, x) || v is BsonArray a && a.Any(e => Equal(e, x));
        }

        /// <summary>Value equality with numbers compared across int32, int64 and double.</summary>
        public static bool Equal(BsonValue a, BsonValue b) => a.IsNumeric && b.IsNumeric ? a.ToDouble() == b.ToDouble() : a.Equals(b);

        private static bool IsOperatorDocument(BsonValue v) =>
            v is BsonDocument d && d.ElementCount > 0 && d.GetElement(0).Name.StartsWith("$");

        private static string CheckField(string name) =>
            name.StartsWith("$") || name.Contains('.') ? throw Unsupported($"the field or operator '{name}'") : name;

        /// <summary>Error 2 for anything beyond what the Repository service sends.</summary>
        private static MongoError Unsupported(string what) => new MongoError(2, "BadValue", $"MongoStandIn does not support {what}");

        /// <summary>Rejects unsupported update operators and two operators on one field (code 40).</summary>
        public static void CheckUpdate(BsonDocument update)
        {
            if (!IsOperatorDocument(update))
            {
                return;
            }
            var paths = new List<string>();
            foreach (var op in update)
            {
                if (!UpdateOperators.Contains(op.Name) || !op.Value.IsBsonDocument)
                {
                    throw Unsupported($"the update {{ {op.Name} : {op.Value} }}");
                }
                foreach (var field in op.Value.AsBsonDocument)
                {
                    paths.Add(CheckField(field.Name));
                    if (op.Name == "$rename")
                    {
                        paths.Add(CheckField(field.Value.AsString));
                    }
                    else if (op.Name == "$pull" && field.Value.IsBsonDocument)
                    {
                        throw Unsupported("$pull with a condition");
                    }
                }
            }
            var twice = paths.GroupBy(p => p).FirstOrDefault(g => g.Count() > 1);
            if (twice != null)
            {
                throw new MongoError(40, "ConflictingUpdateOperators", $"Updating the path '{twice.Key}' would create a conflict at '{twice.Key}'");
            }
        }

        /// <summary>The document after a (checked) operator or replacement update; the original is left untouched.</summary>
        public static BsonDocument Apply(BsonDocument original, BsonDocument update)
        {
            if (!IsOperatorDocument(update))
            {
                // Replacement: the existing _id stays, the rest comes from the replacement.
                var result = new BsonDocument();
                if (original.TryGetValue("_id", out var id))
                {
                    result["_id"] = id;
                }
                result.AddRange(update.Where(e => !result.Contains(e.Name)).Select(e => new BsonElement(e.Name, e.Value.DeepClone())));
                return result;
            }
            var doc = original.DeepClone().AsBsonDocument;
            foreach (var op in update)
            {
                foreach (var field in op.Value.AsBsonDocument)
                {
                    string name = field.Name;
                    BsonValue x = field.Value;
                    switch (op.Name)
                    {
                        case "$set": doc[name] = x.DeepClone(); break;
                        case "$unset": doc.Remove(name); break;
                        case "$rename":
                            if (doc.TryGetValue(name, out var moved))
                            {
                                doc.Remove(name);
                                doc.Remove(x.AsString);
                                doc.Add(x.AsString, moved); // the renamed field ends up last
                            }
                            break;
                        case "$addToSet":
                            var set = ArrayAt(doc, name, op.Name);
                            var items = x is BsonDocument each && each.Contains("$each") ? each["$each"].AsBsonArray : new BsonArray { x };
                            foreach (var item in items.Where(i => !set.Any(e => Equal(e, i))))
                            {
                                set.Add(item.DeepClone());
                            }
                            break;
                        case "$pullAll": RemoveWhere(ArrayAt(doc, name, op.Name), e => x.AsBsonArray.Any(v => Equal(e, v))); break;
                        case "$pull": RemoveWhere(ArrayAt(doc, name, op.Name), e => Equal(e, x)); break;
                    }
                }
            }
            return doc;
        }

        /// <summary>The array at a field; a missing one is created by $addToSet and empty for the pulls.</summary>
        private static BsonArray ArrayAt(BsonDocument doc, string name, string op)
        {
            if (!doc.TryGetValue(name, out var value))
            {
                value = new BsonArray();
                if (op == "$addToSet")
                {
                    doc.Add(name, value);
                }
            }
            return value as BsonArray
                ?? throw new MongoError(2, "BadValue", $"Cannot apply {op} to non-array field '{name}' of type {value.BsonType}");
        }

        private static void RemoveWhere(BsonArray array, Func<BsonValue, bool> predicate)
        {
            for (int i = array.Count - 1; i >= 0; i--)
            {
                if (predicate(array[i]))
                {
                    array.RemoveAt(i);
                }
            }
        }

        /// <summary>The start of an upserted document: the equality parts of the (checked) query.</summary>
        public static BsonDocument Seed(BsonDocument query) =>
            new BsonDocument(query.Where(e => !IsOperatorDocument(e.Value)).Select(e => new BsonElement(e.Name, e.Value.DeepClone())));
    }
}
