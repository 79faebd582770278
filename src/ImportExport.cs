using NationalInstruments.Skyline.Repository.Model;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace NationalInstruments.Skyline.Repository
{
    /// <summary>
    /// A utility that groups package versions by the packages' identifiers.
    /// </summary>
    /// <remarks>
    /// This is helpful when we need to determine whether we have only the 
    /// latest versions of packages.
    /// </remarks>
    public class PackageVersionGrouper
    {
        /// <summary>
        /// This comparer is shared by every set this instance creates, so all groups are ordered
        /// and de-duplicated the same way.
        /// </summary>
        private readonly PackageVersionMetadataComparer _packageVersionMetadataComparer;

        /// <summary>
        /// Contains a list of any package descriptor that has been added grouped
        /// by package identifier, ordered by version within those groups.
        /// </summary>
        public Dictionary<PackageClassIdentifierModel, SortedSet<PackageVersionMetadata>> PackagesGroupedByVersion { get; private set; }

        public PackageVersionGrouper()
        {
            PackagesGroupedByVersion = new Dictionary<PackageClassIdentifierModel, SortedSet<PackageVersionMetadata>>();
            _packageVersionMetadataComparer = new PackageVersionMetadataComparer();
        }

        /// <summary>
        /// Adds a package for evaluation.
        /// </summary>
        public void AddPackage(PackageModel package)
        {
            // Only the file-name part of the stored path is kept. For example,
            // "dir/pkg_1.0_x64.nipkg" becomes "pkg_1.0_x64.nipkg".
            AddPackage(new PackageVersionMetadata(package.Metadata.Architecture,
                                                  package.Metadata.PackageName,
                                                  Path.GetFileName(package.Metadata.FileName),
                                                  package.Metadata.Version,
                                                  package.Uri,
                                                  package.Id,
                                                  PackageSubsystem.GetChecksum(package.Metadata)));
        }

        /// <summary>
        /// Adds a package for evaluation.
        /// </summary>
        public void AddPackage(PackageVersionMetadata packageDescriptor)
        {
            SortedSet<PackageVersionMetadata> packageVersions;
            // Grouping relies on the Equals and GetHashCode of PackageClassIdentifierModel,
            // because it is the dictionary key; name and architecture together define a group.
            PackageClassIdentifierModel packageIdentifer = new PackageClassIdentifierModel(packageDescriptor.PackageName,
                                                                                           packageDescriptor.Architecture);
            if (!PackagesGroupedByVersion.TryGetValue(packageIdentifer,
                                                      out packageVersions))
            {
                // Elements are ordered and de-duplicated by the comparer, so a descriptor the
                // comparer ranks equal to one already in the set is silently dropped rather than
                // added twice.
                packageVersions = new SortedSet<PackageVersionMetadata>(_packageVersionMetadataComparer)
                {
                    packageDescriptor
                };

                PackagesGroupedByVersion.Add(packageIdentifer,
                                             packageVersions);
            }
            else
            {
                // SortedSet.Add returns false and keeps the existing element when the comparer
                // reports a match, so a repeat descriptor never replaces the earlier one.
                packageVersions.Add(packageDescriptor);
            }
        }

        /// <summary>
        /// Returns unique packages by comparing this group's packages to the other instance's packages.
        /// </summary>
        public PackageVersionGrouper GetUniquePackages(PackageVersionGrouper destination)
        {
            var uniquePackage = new PackageVersionGrouper();
            foreach (KeyValuePair<PackageClassIdentifierModel, SortedSet<PackageVersionMetadata>> pair in PackagesGroupedByVersion)
            {
                SortedSet<PackageVersionMetadata> otherPackages;
                if (destination.PackagesGroupedByVersion.TryGetValue(pair.Key, out otherPackages))
                {
                    foreach (PackageVersionMetadata package in pair.Value)
                    {
                        // Contains uses the comparer of the other grouper's set, not reference
                        // equality, to decide whether a version is already present there.
                        if (!otherPackages.Contains(package))
                        {
                            uniquePackage.AddPackage(package);
                        }
                    }
                }
                else
                {
                    // The other grouper has no group with this name and architecture, so every
                    // version here counts as unique.
                    foreach (PackageVersionMetadata package in pair.Value)
                    {
                        uniquePackage.AddPackage(package);
                    }
                }
            }
            return uniquePackage;
        }

        /// <summary>
        /// Gets the list of package identifiers for any duplicate package versions that were added for evaluation.
        /// </summary>
        /// <returns>A list of duplicate package identifiers.</returns>
        public List<string> GetDuplicatePackageIds()
        {
            var duplicatePackages = new List<string>();
            foreach (SortedSet<PackageVersionMetadata> packageVersions in PackagesGroupedByVersion.Values)
            {
                // Every set holds at least one element, because sets are only created with a first
                // element, so Count - 1 is never negative. With three versions in a group, the two
                // lower ones are reported and the last one in comparer order is kept.
                IEnumerable<PackageVersionMetadata> uneededVersions = packageVersions.Take(packageVersions.Count - 1);
                duplicatePackages.AddRange(uneededVersions.Select(t => t.PackageId));
            }
            return duplicatePackages;
        }

        /// <summary>
        /// Returns a PackageVersionGrouper that contains instances with the highest version of packages and the
        /// last package added with a certain version, if greater than one version of a package with that
        /// particular version exists. We do not know which one is the latest so we must keep one of each.
        /// </summary>
        public PackageVersionGrouper GetMostRecentVersions()
        {
            var mostRecentPackages = new PackageVersionGrouper();

            foreach (KeyValuePair<PackageClassIdentifierModel, SortedSet<PackageVersionMetadata>> packageGroup in PackagesGroupedByVersion)
            {
                foreach (PackageVersionMetadata package in packageGroup.Value)
                {
                    // Check for the case of multiple instances with the same Id
                    // We do not know which one is the "latest" so we want to keep both
                    bool exactMatchFound = packageGroup.Value.Any(t => t.Version.Equals(package.Version) &&
                                                                       !t.Checksum.Equals(package.Checksum));
                    if (exactMatchFound)
                    {
                        mostRecentPackages.AddPackage(package);
                    }
                }
                // The top of the sorted set is always kept. If the loop already added it, the
                // comparer treats it as the same element and the set does not grow.
                mostRecentPackages.AddPackage(packageGroup.Value.Last());
            }

            return mostRecentPackages;
        }

        /// <summary>
        /// Returns a PackageVersionGrouper that contains the latest versions of those packages that are unique 
        /// to the current object instance compared to the other object instance.
        /// </summary>
        public PackageVersionGrouper GetLatestVersionsOfUniquePackages(PackageVersionGrouper other)
        {
            // The grouper is reduced to recent versions before it is compared. A package whose
            // kept version also exists in the other grouper is therefore left out, even if the
            // other grouper lacks the older versions.
            return GetMostRecentVersions().GetUniquePackages(other);
        }

        /// <summary>
        /// Returns the package ids for all packages contained in the instance.
        /// </summary>
        public List<string> GetPackageIds()
        {
            var packageIds = new List<string>();
            foreach (SortedSet<PackageVersionMetadata> packageVersionMetadata in PackagesGroupedByVersion.Values)
            {
                packageIds.AddRange(packageVersionMetadata.Select(package => package.PackageId));
            }
            return packageIds;
        }

        /// <summary>
        /// Returns the package uris for all packages contained in the instance.
        /// </summary>
        public List<string> GetPackageUris()
        {
            var packageUris = new List<string>();
            foreach (SortedSet<PackageVersionMetadata> packageVersionMetadata in PackagesGroupedByVersion.Values)
            {
                packageUris.AddRange(packageVersionMetadata.Select(package => package.PackageUri));
            }
            return packageUris;
        }

        /// <summary>
        /// Returns true if the instance contains any packages.
        /// </summary>
        public bool Any()
        {
            // True as soon as any group exists. Every group holds at least one package.
            return PackagesGroupedByVersion.Any();
        }

        public void UnionWith(PackageVersionGrouper other)
        {
            foreach (var pair in other.PackagesGroupedByVersion)
            {
                if (!PackagesGroupedByVersion.ContainsKey(pair.Key))
                {
                    // The set is copied rather than shared, so later additions to either grouper
                    // do not affect the other.
                    PackagesGroupedByVersion.Add(pair.Key, new SortedSet<PackageVersionMetadata>(pair.Value, _packageVersionMetadataComparer));
                }
                else
                {
                    foreach (var package in pair.Value)
                    {
                        AddPackage(package);
                    }
                }
            }
        }

        public void Remove(IEnumerable<PackageClassIdentifierModel> keys)
        {
            foreach (PackageClassIdentifierModel key in keys)
            {
                // Keys that are not present are ignored, because Dictionary.Remove just returns
                // false for them.
                PackagesGroupedByVersion.Remove(key);
            }
        }
    }

    /// <summary>
    /// Helper methods for package regex string.
    /// </summary>
    internal static class RegexHelpers
    {
        #region Control Fields

        /// <summary>
        /// [\S\s]+ requires at least one character after the colon and the whitespace, so a field
        /// with an empty value does not match.
        /// </summary>
        private const string ArchitectureLineRegex = @"(^Architecture:\s*([\S\s]+)$)";
        private const string PackageLineRegex = @"(^Package:\s*([\S\s]+)$)";
        private const string VersionLineRegex = @"(^Version:\s*([\S\s]+)$)";
        private const string FilenameLineRegex = @"(^Filename:\s*([\S\s]+)$)";
        /// <summary>
        /// Both "MD5Sum:" and "MD5sum:" are accepted. The other field names must match case
        /// exactly.
        /// </summary>
        private const string Md5SumLineRegex = @"(^MD5[Ss]um:\s*([\S\s]+)$)";
        private const string DescriptionLineRegex = @"(^Description:\s*([\S\s]+)$)";

        #endregion

        #region Internal Methods

        /// <summary>
        /// Parses the specified lines and returns a match for this line. 
        /// </summary>
        /// <param name="lines">The lines to parse.</param>
        /// <returns>A match from the parsed lines.</returns>
        internal static GroupCollection ParseArchitectureLine(IEnumerable<string> lines)
        {
            return ParseLine(lines, ArchitectureLineRegex);
        }

        /// <summary>
        /// Parses the specified lines and returns a match for this line. 
        /// </summary>
        /// <param name="lines">The lines to parse.</param>
        /// <returns>A match from the parsed lines.</returns>
        internal static GroupCollection ParsePackageLine(IEnumerable<string> lines)
        {
            return ParseLine(lines, PackageLineRegex);
        }

        /// <summary>
        /// Parses the specified lines and returns a match for this line. 
        /// </summary>
        /// <param name="lines">The lines to parse.</param>
        /// <returns>A match from the parsed lines.</returns>
        internal static GroupCollection ParseVersionLine(IEnumerable<string> lines)
        {
            return ParseLine(lines, VersionLineRegex);
        }

        /// <summary>
        /// Parses the specified lines and returns a match for this line. 
        /// </summary>
        /// <param name="lines">The lines to parse.</param>
        /// <returns>A match from the parsed lines.</returns>
        internal static GroupCollection ParseFilenameLine(IEnumerable<string> lines)
        {
            return ParseLine(lines, FilenameLineRegex);
        }

        /// <summary>
        /// Parses the specified lines and returns a match for this line. 
        /// </summary>
        /// <param name="lines">The lines to parse.</param>
        /// <returns>A match from the parsed lines.</returns>
        internal static GroupCollection ParseChecksumLine(IEnumerable<string> lines)
        {
            return ParseLine(lines, Md5SumLineRegex);
        }

        /// <summary>
        /// Parses the specified lines and returns a match for this line. 
        /// </summary>
        /// <param name="lines">The lines to parse.</param>
        /// <returns>A match from the parsed lines.</returns>
        internal static GroupCollection ParseDescriptionLine(IEnumerable<string> lines)
        {
            return ParseLine(lines, DescriptionLineRegex);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Parses the specified lines and returns a match for the regex of the type of line in question.
        /// </summary>
        /// <param name="lines">The lines to parse.</param>
        /// <returns>A match from the parsed lines.</returns>
        private static GroupCollection ParseLine(IEnumerable<string> lines, string regex)
        {
            // The first line that matches wins, and later lines with the same field are ignored.
            // If no line matches, the result is null, so callers must check it before reading
            // groups. Group 2 holds the value after the colon and any leading whitespace; trailing
            // whitespace is kept. For example, "Version: 1.2.3" gives "1.2.3".
            return (from line in lines let match = Regex.Match(line, regex) where match.Success select match.Groups).FirstOrDefault();
        }
        #endregion
    }

    public class PackageVersionMetadata
    {
        /// <summary>
        /// The name of the package.
        /// </summary>
        public string PackageName { get; private set; }

        /// <summary>
        /// The architecture of the package.
        /// </summary>
        public string Architecture { get; private set; }

        /// <summary>
        /// The name of the nipkg file.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// The version of the package.
        /// </summary>
        public string Version { get; private set; }

        /// <summary>
        /// The URI of the package.
        /// </summary>
        public string PackageUri { get; private set; }

        /// <summary>
        /// The package id.
        /// </summary>
        public string PackageId { get; private set; }

        /// <summary>
        /// Checksum of the package.
        /// </summary>
        public string Checksum { get; private set; }

        public PackageVersionMetadata(string architecture,
                                      string packageName,
                                      string fileName,
                                      string version,
                                      string packageUri,
                                      string checksum)
            : this(architecture, packageName, fileName, version, packageUri, null, checksum)
        {
        }

        public PackageVersionMetadata(string architecture,
                                      string packageName,
                                      string fileName,
                                      string version,
                                      string packageUri,
                                      string packageId,
                                      string checksum)
        {
            Architecture = architecture;
            PackageName = packageName;
            FileName = fileName;
            Version = version;
            PackageUri = packageUri;
            PackageId = packageId;
            Checksum = checksum;
        }
    }

    /// <summary>
    /// Metadata about the the packages being added.
    /// </summary>
    public class PackageAdditionMetadata
    {
        /// <summary>
        /// Ids of the packages.
        /// </summary>
        public HashSet<string> PackageIds { get; }

        /// <summary>
        /// Names of the files the package came from.
        /// </summary>
        public List<string> FileNames { get; }

        /// <summary>
        /// Paths to the nipkg files.
        /// </summary>
        public List<string> FilePaths { get; }

        /// <summary>
        /// Package identities of the packages
        /// </summary>
        public List<PackageClassIdentifierModel> PackageClassIdentifiers { get; }

        /// <summary>
        /// File names of packages that can't be added to the repository.
        /// </summary>
        public List<string> IncompatiblePackageFileNames { get; }

        /// <summary>
        /// Check if the package addition job is run on an empty folder
        /// </summary>
        public bool IsEmpty => !(PackageIds.Any() && FileNames.Any() && FilePaths.Any() && PackageClassIdentifiers.Any());
        
        public PackageAdditionMetadata()
        {
            PackageIds = new HashSet<string>();
            FilePaths = new List<string>();
            FileNames = new List<string>();
            PackageClassIdentifiers = new List<PackageClassIdentifierModel>();
            IncompatiblePackageFileNames = new List<string>();
        }

        public void AddCompatiblePackageMetadata(PackageModel package, string packageFilePath)
        {
            // Ids are kept in a set, so a repeated id is stored once. The three lists still grow,
            // so their counts can differ from the id count.
            PackageIds.Add(package.Id);
            FileNames.Add(package.Metadata.FileName);
            FilePaths.Add(packageFilePath);
            PackageClassIdentifiers.Add(new PackageClassIdentifierModel(package.Metadata.PackageName, package.Metadata.Architecture));
        }

        public void Combine(PackageAdditionMetadata other)
        {
            // A null argument leaves this instance unchanged.
            if (other == null) return;
            // Ids are merged as a set union. The lists are appended as they are, so duplicates in
            // them are kept.
            PackageIds.UnionWith(other.PackageIds);
            FileNames.AddRange(other.FileNames);
            FilePaths.AddRange(other.FilePaths);
            PackageClassIdentifiers.AddRange(other.PackageClassIdentifiers);
            IncompatiblePackageFileNames.AddRange(other.IncompatiblePackageFileNames);
        }

        public void AddIncompatiblePackageMetadata(PackageModel package)
        {
            IncompatiblePackageFileNames.Add(package.Metadata.FileName);
        }
    }
}
