/*
 * Extends a MongoDB update definition so it also sets LastUpdated to the current UTC time,
 * combining both into one update.
 */
using System;
using MongoDB.Driver;

namespace NationalInstruments.Skyline.Repository
{
    public static class MongoExtensionMethods
    {
        public static UpdateDefinition<TMongoObject> AddTimestampUpdate<TMongoObject>(this UpdateDefinition<TMongoObject> update)
        {
            var lastUpdate = Builders<TMongoObject>.Update.Set("LastUpdated", DateTime.UtcNow);
            return Builders<TMongoObject>.Update.Combine(lastUpdate, update);
        }
    }
}
