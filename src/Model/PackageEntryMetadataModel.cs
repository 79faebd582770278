using NationalInstruments.Skyline.Repository.RepositoryMessages;
using System;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.Model
{
    /// <summary>
    /// Stores metadata for a NI package
    /// </summary>
    public class PackageEntryMetadataModel
    {
        /// <summary>
        /// The package name
        /// </summary>
        public string PackageName { get; set; }

        /// <summary>
        /// The package version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// The package architecture
        /// </summary>
        public string Architecture { get; set; }

        /// <summary>
        /// A list of packages that this package breaks
        /// </summary>
        public List<string> Breaks { get; set; }

        /// <summary>
        /// A list of packages that this package conflicts with
        /// </summary>
        public List<string> Conflicts { get; set; }

        /// <summary>
        /// A list of packages that this package depends on
        /// </summary>
        public List<string> Depends { get; set; }

        /// <summary>
        /// The package description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// A list of packages that this package enhances
        /// </summary>
        public List<string> Enhances { get; set; }

        /// <summary>
        /// Is the package essential
        /// </summary>
        public bool Essential { get; set; }

        /// <summary>
        /// The package filename
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The homepage of the package
        /// </summary>
        public string Homepage { get; set; }

        /// <summary>
        /// The package installed size
        /// </summary>
        public int InstalledSize { get; set; }

        /// <summary>
        /// The maintainer of the package
        /// </summary>
        public string Maintainer { get; set; }

        /// <summary>
        /// A list of packages that this package predepends on
        /// </summary>
        public List<string> Predepends { get; set; }

        /// <summary>
        /// The package priority
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// A list of packages that this package provides
        /// </summary>
        public List<string> Provides { get; set; }

        /// <summary>
        /// A list of packages that this package recommends
        /// </summary>
        public List<string> Recommends { get; set; }

        /// <summary>
        /// The release notes contained in the package
        /// </summary>
        public string ReleaseNotes { get; set; }

        /// <summary>
        /// A list of packages that this package replaces
        /// </summary>
        public List<string> Replaces { get; set; }

        /// <summary>
        /// The section that the package is part of
        /// </summary>
        public string Section { get; set; }

        /// <summary>
        /// The package size
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// The package source
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// A list of packages that this package suggests
        /// </summary>
        public List<string> Suggests { get; set; }

        /// <summary>
        /// Any tags that the package has
        /// </summary>
        public string Tags { get; set; }

        /// <summary>
        /// A dictionary of key/value pairs in the metadata that are not
        /// handled above
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; }

        /// <summary>
        /// Returns a Repository.RepositoryMessages.PackageEntryMetadata
        /// </summary>
        public PackageEntryMetadata ToPackageEntryMetadata()
        {
            return new PackageEntryMetadata
            {
                PackageName = PackageName,
                Version = Version,
                Architecture = Architecture,
                Breaks = Breaks,
                Conflicts = Conflicts,
                Depends = Depends,
                Description = Description,
                Enhances = Enhances,
                Essential = Essential,
                FileName = FileName,
                Homepage = Homepage,
                InstalledSize = InstalledSize,
                Maintainer = Maintainer,
                Predepends = Predepends,
                Priority = Priority,
                Provides = Provides,
                Recommends = Recommends,
                ReleaseNotes = ReleaseNotes,
                Replaces = Replaces,
                Section = Section,
                Size = Size,
                Source = Source,
                Suggests = Suggests,
                Tags = Tags,
                Attributes = Attributes
            };
        }
    }
}
