namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// What the result of a repository job carries.
    /// </summary>
    public enum JobReturnType
    {
    }
}
