using NationalInstruments.Skyline.Repository.Commands.HelperCommands;
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    /// <summary>
    /// Tuple holding the result of a command to create a package
    /// </summary>
    public class CreatePackageResult : RepositoryTuple
    {
        /// <summary>
        /// Get the package from the create command
        /// </summary>
        public PackageModel Package { get; private set; }
        
        public ImportPackageCommand Command { get; private set; }

        /// <summary>
        /// Constructor for failure
        /// </summary>
        public CreatePackageResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }
        
        public CreatePackageResult(ErrorModel errorMessage, PackageModel package) : base(errorMessage)
        {
            Package = package;
        }
        
        public CreatePackageResult(PackageModel package, ImportPackageCommand command)
        {
            Package = package;
            Command = command;
        }

        /// <summary>
        /// Constructor for success
        /// </summary>
        public CreatePackageResult(PackageModel package)
        {
            Package = package;
        }
    }
}
