namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// The kind of change that an update descriptor makes to a feed.
    /// </summary>
    public enum PackageUpdateType
    {
        /// <summary>
        /// Adds a package that the feed does not have.
        /// </summary>
        Add,

        /// <summary>
        /// Replaces a package of the feed with a newer version.
        /// </summary>
        Upgrade,
    }
}
