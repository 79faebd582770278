// Stand-in for NationalInstruments.Skyline.SkylineUtilities, written from its callers in this project; not the real
// library. Brings a service's stored data to the data version that the service expects.
using System;

namespace NationalInstruments.Skyline.SkylineUtilities
{
    /// <summary>
    /// Migrates a service's data step by step to <see cref="LatestVersion"/>.
    /// </summary>
    public abstract class DataMigrationManager
    {
        /// <summary>
        /// The data version that the service expects.
        /// </summary>
        public abstract int LatestVersion { get; }

        /// <summary>
        /// Reads the version of the stored data.
        /// </summary>
        public abstract int GetCurrentVersion();

        /// <summary>
        /// Records the version of the stored data.
        /// </summary>
        public abstract void UpdateVersion(int version);

        /// <summary>
        /// Gets the step that migrates the data from a version; it returns the version it reached. Null if none.
        /// </summary>
        public abstract Func<int> GetMigration(int version);

        /// <summary>
        /// Handles data that are newer than <see cref="LatestVersion"/>.
        /// </summary>
        public abstract void HandleDowngrade();

        /// <summary>
        /// Brings the data to <see cref="LatestVersion"/>: a downgrade when the data are newer, else each migration step
        /// from the current version, recording the version after each.
        /// </summary>
        public void MigrateToLatestVersion()
        {
            var version = GetCurrentVersion();
            if (version > LatestVersion)
            {
                HandleDowngrade();
                return;
            }

            while (version < LatestVersion)
            {
                var migration = GetMigration(version)
                    ?? throw new InvalidOperationException($"No migration from data version {version}.");
                version = migration();
                UpdateVersion(version);
            }
        }
    }

    /// <summary>
    /// A record of the stored data's version.
    /// </summary>
    public class DataVersionModel
    {
        /// <summary>
        /// The record's id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// When the version was recorded.
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// The data version.
        /// </summary>
        public int Version { get; set; }
    }
}
