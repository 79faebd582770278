namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// The operation that a repository job performs.
    /// </summary>
    public enum JobOperation
    {
        /// <summary>
        /// Adds package references to a feed.
        /// </summary>
        AddPackageReferences,

        /// <summary>
        /// Imports packages from remote feeds into a feed.
        /// </summary>
        ImportPackages,

        /// <summary>
        /// Checks a feed for updates from its package sources.
        /// </summary>
        CheckForUpdates,

        /// <summary>
        /// Applies update descriptors to a feed.
        /// </summary>
        ApplyUpdates,

        /// <summary>
        /// Removes the older versions of a feed's packages.
        /// </summary>
        CleanFeed,
    }
}
