namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// What the result of a repository job carries.
    /// </summary>
    public enum JobReturnType
    {
        /// <summary>
        /// The result is a feed.
        /// </summary>
        Feed,

        /// <summary>
        /// The result is an update descriptor list.
        /// </summary>
        UpdateDescriptorList,
    }
}
