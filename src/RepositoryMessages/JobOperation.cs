namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// The operation that a repository job performs.
    /// </summary>
    public enum JobOperation
    {
    }
}
