using MongoDB.Bson.Serialization.Attributes;
using System;

namespace NationalInstruments.Skyline.Repository.Model
{
    /// <summary>
    /// The MongoDB package class identifier model
    /// </summary>
    public class PackageClassIdentifierModel
    {
        /// <summary>
        /// The package name
        /// </summary>
        [BsonElement]
        public string PackageName { get; }

        /// <summary>
        /// The package architecture
        /// </summary>
        [BsonElement]
        public string Architecture { get; }

        /// <summary>
        /// Creates a package class identifier
        /// </summary>
        /// <param name="packageName">The package name</param>
        /// <param name="architecture">The package architecture</param>
        [BsonConstructor]
        public PackageClassIdentifierModel(string packageName, string architecture)
        {
            PackageName = packageName.ToUpperInvariant();
            Architecture = architecture.ToUpperInvariant();
        }

        /// <summary>
        /// Determines if the package class identifier is equal to another object
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>True if equal, otherwise false</returns>
        public override bool Equals(object obj)
        {
            if(obj == null) { return false; }
            PackageClassIdentifierModel other = obj as PackageClassIdentifierModel;
            if(other == null) { return false; }
            return (PackageName.Equals(other.PackageName) && Architecture.Equals(other.Architecture));

        }

        /// <summary>
        /// Gets the hash code of the object
        /// </summary>
        /// <returns>The object's hash code</returns>
        public override int GetHashCode()
        {
            return PackageName.GetHashCode() ^ Architecture.GetHashCode();
        }
    }
}
