/*
 * Reads a package file's control fields and turns them into a PackageEntryMetadataModel that
 * describes the package in a feed. GetPackageMetadataAsync fetches the fields through the
 * NiPkgSubsystem. Each field then goes to a named setter in FieldSetters, or to SetNumber for the
 * two integer fields, or else into the Attributes dictionary. The method then adds the file name,
 * the size and an MD5 checksum, and rejects the package unless the required fields are set.
 * GetChecksum later reads that checksum back out of Attributes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using NationalInstruments.Skyline.Repository.Model;
using NationalInstruments.Skyline.Repository.Tuples;

namespace NationalInstruments.Skyline.Repository
{
    /// <summary>
    /// This subsystem provides functions to interact with package files and their metadata.
    /// </summary>
    internal class PackageSubsystem
    {
        /// <summary>
        /// Attribute key under which GetPackageMetadataAsync stores the computed hash and from
        /// which GetChecksum reads it.
        /// </summary>
        private const string ChecksumAttributeName = "MD5sum";

        /// <summary>
        /// Maps control field names, matched case-insensitively, to setters on the model.
        /// List-valued fields are split by SplitList. Essential is true only for "yes" in any case,
        /// and false for any other value.
        /// </summary>
        private static readonly Dictionary<string, Action<PackageEntryMetadataModel, string>> FieldSetters =
            new Dictionary<string, Action<PackageEntryMetadataModel, string>>(StringComparer.OrdinalIgnoreCase)
            {
                { "Package", (metadata, value) => metadata.PackageName = value },
                { "Version", (metadata, value) => metadata.Version = value },
                { "Architecture", (metadata, value) => metadata.Architecture = value },
                { "Breaks", (metadata, value) => metadata.Breaks = SplitList(value) },
                { "Conflicts", (metadata, value) => metadata.Conflicts = SplitList(value) },
                { "Depends", (metadata, value) => metadata.Depends = SplitList(value) },
                { "Description", (metadata, value) => metadata.Description = value },
                { "Enhances", (metadata, value) => metadata.Enhances = SplitList(value) },
                { "Essential", (metadata, value) => metadata.Essential = value.Equals("yes", StringComparison.OrdinalIgnoreCase) },
                { "Homepage", (metadata, value) => metadata.Homepage = value },
                { "Maintainer", (metadata, value) => metadata.Maintainer = value },
                { "Pre-Depends", (metadata, value) => metadata.Predepends = SplitList(value) },
                { "Provides", (metadata, value) => metadata.Provides = SplitList(value) },
                { "Recommends", (metadata, value) => metadata.Recommends = SplitList(value) },
                { "Replaces", (metadata, value) => metadata.Replaces = SplitList(value) },
                { "Section", (metadata, value) => metadata.Section = value },
                { "Source", (metadata, value) => metadata.Source = value },
                { "Suggests", (metadata, value) => metadata.Suggests = SplitList(value) },
                { "Tags", (metadata, value) => metadata.Tags = value }
            };

        private readonly RepositoryContext _context;

        /// <summary>
        /// Initializes an instance of the <see cref="PackageSubsystem"/> class.
        /// </summary>
        /// <param name="context"><see cref="RepositoryContext"/> this subsystem will use.</param>
        internal PackageSubsystem(RepositoryContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The package file extensions that a Windows feed takes.
        /// </summary>
        internal IEnumerable<string> WindowsPlatformExtensions { get; } = new[] { ".nipkg" };

        /// <summary>
        /// The package file extensions that a Linux RT feed takes.
        /// </summary>
        internal IEnumerable<string> LinuxPlatformExtensions { get; } = new[] { ".ipk" };

        /// <summary>
        /// Gets the checksum (MD5) of the package file that the metadata describe.
        /// </summary>
        internal static string GetChecksum(PackageEntryMetadataModel metadata)
        {
            // Gives an empty string, not null, when Attributes is null or has no checksum entry.
            return metadata.Attributes != null && metadata.Attributes.TryGetValue(ChecksumAttributeName, out var checksum) ? checksum : string.Empty;
        }

        /// <summary>
        /// Reads the metadata of a package file.
        /// </summary>
        /// <param name="packagePath">Path of the package file.</param>
        /// <param name="packageUri">URI the package came from; its last segment is the package's file name.</param>
        /// <returns>Task that provides an instance of <see cref="GetPackageMetadataResult"/> when complete.</returns>
        internal async Task<GetPackageMetadataResult> GetPackageMetadataAsync(string packagePath, string packageUri)
        {
            // A failure from the package manager comes back as an error result, not an exception,
            // so it is passed through unchanged.
            var fieldsResult = await _context.NiPkgSubsystem.NiPkgListPackageFields(packagePath);
            if (fieldsResult.HasError)
            {
                return new GetPackageMetadataResult(fieldsResult.ErrorMessage);
            }

            // Attributes is created here so that unknown fields and the checksum always have a
            // place to go.
            var metadata = new PackageEntryMetadataModel { Attributes = new Dictionary<string, string>() };
            foreach (var field in fieldsResult.Metadata.Fields)
            {
                // A field that has no setter falls through to SetNumber and, failing that, into
                // Attributes; if a key repeats, the later value wins.
                if (FieldSetters.TryGetValue(field.Key, out var setField))
                {
                    setField(metadata, field.Value);
                }
                else if (!SetNumber(metadata, field.Key, field.Value))
                {
                    metadata.Attributes[field.Key] = field.Value;
                }
            }

            // The file name comes from the URI's last segment, not from packagePath, so a package
            // saved under a temporary name keeps its published name.
            metadata.FileName = Path.GetFileName(packageUri);
            // Size is the length in bytes of the file on disk.
            metadata.Size = (int)new FileInfo(packagePath).Length;
            using (var stream = File.OpenRead(packagePath))
            {
                // Runs after the field loop, so it overwrites any MD5sum field the package itself
                // declared; the value is 32 lowercase hex digits.
                metadata.Attributes[ChecksumAttributeName] = Convert.ToHexStringLower(await MD5.HashDataAsync(stream));
            }

            // A package is invalid without a file name, Package, Architecture and Version; the
            // error names the URI, not the local path.
            if (string.IsNullOrEmpty(metadata.FileName) || string.IsNullOrEmpty(metadata.PackageName) ||
                string.IsNullOrEmpty(metadata.Architecture) || string.IsNullOrEmpty(metadata.Version))
            {
                return new GetPackageMetadataResult(_context.ErrorSubsystem.MakeInvalidPackageError(packageUri));
            }
            return new GetPackageMetadataResult(metadata);
        }

        /// <summary>
        /// Returns true only when the value parses as an int and the field is Installed-Size or
        /// Priority. A non-numeric Installed-Size, or any other numeric field, returns false and is
        /// kept as an attribute.
        /// </summary>
        private static bool SetNumber(PackageEntryMetadataModel metadata, string field, string value)
        {
            if (!int.TryParse(value, out var number))
            {
                return false;
            }

            if (field.Equals("Installed-Size", StringComparison.OrdinalIgnoreCase))
            {
                metadata.InstalledSize = number;
                return true;
            }

            if (field.Equals("Priority", StringComparison.OrdinalIgnoreCase))
            {
                metadata.Priority = number;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Splits on commas, trims each item and drops empty ones, so "a (&gt;= 1), , b" becomes
        /// ["a (&gt;= 1)", "b"].
        /// </summary>
        private static List<string> SplitList(string value)
        {
            return value.Split(',').Select(t => t.Trim()).Where(t => t.Length > 0).ToList();
        }
    }
}
