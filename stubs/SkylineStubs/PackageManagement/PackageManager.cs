// Stand-in for the NI Package Manager .NET API (NationalInstruments.PackageManagement.Api), written from its callers; not the real library.

using System;
using System.Collections.Generic;
using System.Formats.Tar;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace NationalInstruments.PackageManagement.Api
{
    /// <summary>Reads package files, compares versions and keeps feed indexes.</summary>
    public class PackageManager
    {
        private const string IndexFileName = "Packages";
        private static readonly string[] _computedFields = { "Filename", "Size", "MD5sum" };
        private static readonly StringComparison _pathComparison =
            OperatingSystem.IsWindows() ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

        private readonly object _feedLock = new object();

        private PackageManager()
        {
        }

        /// <summary>The single shared instance.</summary>
        public static PackageManager Instance { get; } = new PackageManager();

        /// <summary>
        /// Compares two versions under Debian ordering (<c>[epoch:]upstream[-revision]</c>).
        /// Returns true when <paramref name="left"/> is greater than (or equal to, per
        /// <paramref name="op"/>) <paramref name="right"/>.
        /// </summary>
        public bool CompareVersions(string left, NIPkgCompareOperatorType op, string right)
        {
            int result = CompareVersions(left, right);
            return op switch
            {
                NIPkgCompareOperatorType.GreaterThan => result > 0,
                NIPkgCompareOperatorType.EqualTo => result == 0,
                _ => throw new ArgumentOutOfRangeException(nameof(op)),
            };
        }

        /// <summary>Reads the control fields of a package file (.nipkg or .ipk).</summary>
        /// <exception cref="NIPkgException">The file is missing or is not a readable package.</exception>
        public PackageMetadata ListPackageFields(string packagePath)
        {
            ArgumentNullException.ThrowIfNull(packagePath);
            if (!File.Exists(packagePath))
            {
                throw new NIPkgException($"Package file not found: {packagePath}");
            }

            try
            {
                using var file = File.OpenRead(packagePath);
                var (name, data) = ReadControlMember(file, packagePath);
                Stream tar = new MemoryStream(data);
                if (name == "control.tar.gz")
                {
                    tar = new GZipStream(tar, CompressionMode.Decompress);
                }

                using (tar)
                {
                    var stanzas = ParseStanzas(ReadControlFile(tar, packagePath));
                    return new PackageMetadata(stanzas.FirstOrDefault() ?? new List<KeyValuePair<string, string>>());
                }
            }
            catch (Exception e) when (e is not NIPkgException)
            {
                throw new NIPkgException($"Cannot read package {packagePath}: {e.Message}", e);
            }
        }

        /// <summary>
        /// Creates the feed folder if needed and writes its index of every .nipkg/.ipk file found
        /// (top level only) in <paramref name="packagesPath"/>, which may be the feed folder itself.
        /// </summary>
        /// <returns><see cref="NIPkgResult.PackageNotFound"/> when <paramref name="packagesPath"/> does not exist.</returns>
        /// <exception cref="NIPkgException">A package cannot be read.</exception>
        public NIPkgResult CreateFeed(string feedPath, string packagesPath)
        {
            ArgumentNullException.ThrowIfNull(feedPath);
            ArgumentNullException.ThrowIfNull(packagesPath);
            string fullFeed = Path.TrimEndingDirectorySeparator(Path.GetFullPath(feedPath));
            if (string.Equals(fullFeed, Path.TrimEndingDirectorySeparator(Path.GetFullPath(packagesPath)), _pathComparison))
            {
                Directory.CreateDirectory(feedPath); // CreateFeed(dir, dir) makes a new, empty feed
            }

            if (!Directory.Exists(packagesPath))
            {
                return NIPkgResult.PackageNotFound;
            }

            var packages = Directory.EnumerateFiles(packagesPath)
                .Where(p => p.EndsWith(".nipkg", StringComparison.OrdinalIgnoreCase)
                    || p.EndsWith(".ipk", StringComparison.OrdinalIgnoreCase))
                .OrderBy(p => Path.GetFileName(p), StringComparer.Ordinal);
            var stanzas = packages.Select(p => MakeStanza(feedPath, p)).ToList();
            lock (_feedLock)
            {
                Directory.CreateDirectory(feedPath);
                WriteIndex(feedPath, stanzas);
            }

            return NIPkgResult.Success;
        }

        /// <summary>
        /// Adds packages to an existing feed's index, replacing the entries with the same Filename.
        /// </summary>
        /// <returns>
        /// <see cref="NIPkgResult.FeedNotFound"/> when the feed has no index,
        /// <see cref="NIPkgResult.PackageNotFound"/> when a package file is missing (nothing is changed).
        /// </returns>
        /// <exception cref="NIPkgException">A package cannot be read.</exception>
        public NIPkgResult AddPackagesToFeed(string feedPath, string[] packagePaths)
        {
            ArgumentNullException.ThrowIfNull(feedPath);
            ArgumentNullException.ThrowIfNull(packagePaths);
            string indexPath = Path.Combine(feedPath, IndexFileName);
            if (!File.Exists(indexPath))
            {
                return NIPkgResult.FeedNotFound;
            }

            if (packagePaths.Any(p => p == null || !File.Exists(p)))
            {
                return NIPkgResult.PackageNotFound;
            }

            var added = packagePaths.Select(p => MakeStanza(feedPath, p)).ToList();
            lock (_feedLock)
            {
                var stanzas = ReadIndex(indexPath);
                foreach (var stanza in added)
                {
                    int i = stanzas.FindIndex(s => s.TryGetValue("Filename", out var f)
                        && string.Equals(f, stanza["Filename"], _pathComparison));
                    if (i >= 0)
                    {
                        stanzas[i] = stanza;
                    }
                    else
                    {
                        stanzas.Add(stanza);
                    }
                }

                WriteIndex(feedPath, stanzas);
            }

            return NIPkgResult.Success;
        }

        private static (string Name, byte[] Data) ReadControlMember(Stream file, string packagePath)
        {
            var header = new byte[60];
            if (file.ReadAtLeast(header.AsSpan(0, 8), 8, false) < 8
                || Encoding.ASCII.GetString(header, 0, 8) != "!<arch>\n")
            {
                throw new NIPkgException($"Not an ar archive: {packagePath}");
            }

            while (file.ReadAtLeast(header, 60, false) == 60)
            {
                if (header[58] != '`' || header[59] != '\n'
                    || !long.TryParse(Encoding.ASCII.GetString(header, 48, 10).Trim(), out long size) || size < 0)
                {
                    throw new NIPkgException($"Corrupt ar member header in {packagePath}");
                }

                string name = Encoding.ASCII.GetString(header, 0, 16).TrimEnd(' ').TrimEnd('/');
                if (name == "control.tar.xz" || name == "control.tar.zst")
                {
                    throw new NIPkgException($"Unsupported control archive {name} in {packagePath}");
                }

                if (name == "control.tar.gz" || name == "control.tar")
                {
                    var data = new byte[size];
                    file.ReadExactly(data);
                    return (name, data);
                }

                file.Seek(size + (size & 1), SeekOrigin.Current);
            }

            throw new NIPkgException($"No control.tar.gz in {packagePath}");
        }

        private static string ReadControlFile(Stream tar, string packagePath)
        {
            using var reader = new TarReader(tar);
            TarEntry entry;
            while ((entry = reader.GetNextEntry()) != null)
            {
                string name = entry.Name.StartsWith("./", StringComparison.Ordinal) ? entry.Name[2..] : entry.Name;
                if (name == "control"
                    && (entry.EntryType == TarEntryType.RegularFile || entry.EntryType == TarEntryType.V7RegularFile))
                {
                    return entry.DataStream == null ? string.Empty : new StreamReader(entry.DataStream).ReadToEnd();
                }
            }

            throw new NIPkgException($"No control file in {packagePath}");
        }

        // Parses stanzas of "Field: value" lines separated by blank lines; continuation lines
        // (leading space or tab) are kept in the value after a newline; '#' comments are skipped.
        private static List<List<KeyValuePair<string, string>>> ParseStanzas(string text)
        {
            var stanzas = new List<List<KeyValuePair<string, string>>>();
            var fields = new List<KeyValuePair<string, string>>();
            foreach (string raw in text.Split('\n').Append(string.Empty))
            {
                string line = raw.TrimEnd('\r', ' ', '\t');
                if (line.Length == 0)
                {
                    if (fields.Count > 0)
                    {
                        stanzas.Add(fields);
                        fields = new List<KeyValuePair<string, string>>();
                    }
                }
                else if ((line[0] == ' ' || line[0] == '\t') && fields.Count > 0)
                {
                    var last = fields[^1];
                    fields[^1] = new KeyValuePair<string, string>(last.Key, last.Value + "\n" + line);
                }
                else if (line[0] != '#' && line.IndexOf(':') > 0)
                {
                    int colon = line.IndexOf(':');
                    fields.Add(new KeyValuePair<string, string>(line[..colon].Trim(), line[(colon + 1)..].TrimStart()));
                }
            }

            return stanzas;
        }

        private Dictionary<string, string> MakeStanza(string feedPath, string packagePath)
        {
            var stanza = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var field in ListPackageFields(packagePath).Fields)
            {
                if (!_computedFields.Contains(field.Key, StringComparer.OrdinalIgnoreCase))
                {
                    stanza[field.Key] = field.Value;
                }
            }

            stanza["Filename"] = Path.GetRelativePath(Path.GetFullPath(feedPath), Path.GetFullPath(packagePath))
                .Replace('\\', '/');
            stanza["Size"] = new FileInfo(packagePath).Length.ToString();
            using (var file = File.OpenRead(packagePath))
            {
                stanza["MD5sum"] = Convert.ToHexStringLower(MD5.HashData(file));
            }

            return stanza;
        }

        private static List<Dictionary<string, string>> ReadIndex(string indexPath)
        {
            return ParseStanzas(File.ReadAllText(indexPath))
                .Select(fields => fields.GroupBy(f => f.Key, StringComparer.OrdinalIgnoreCase)
                    .ToDictionary(g => g.Key, g => g.Last().Value, StringComparer.OrdinalIgnoreCase))
                .ToList();
        }

        private static void WriteIndex(string feedPath, List<Dictionary<string, string>> stanzas)
        {
            var text = new StringBuilder();
            foreach (var stanza in stanzas)
            {
                if (text.Length > 0)
                {
                    text.Append('\n');
                }

                foreach (var field in stanza)
                {
                    string separator = field.Value.Length == 0 || field.Value[0] == '\n' ? ":" : ": ";
                    text.Append(field.Key).Append(separator).Append(field.Value).Append('\n');
                }
            }

            string indexPath = Path.Combine(feedPath, IndexFileName);
            string tempPath = indexPath + "." + Guid.NewGuid().ToString("N") + ".tmp";
            try
            {
                File.WriteAllText(tempPath, text.ToString(), new UTF8Encoding(false));
                File.Move(tempPath, indexPath, overwrite: true);
            }
            finally
            {
                File.Delete(tempPath);
            }
        }

        private static int CompareVersions(string left, string right)
        {
            ArgumentNullException.ThrowIfNull(left);
            ArgumentNullException.ThrowIfNull(right);
            var (leftEpoch, leftUpstream, leftRevision) = SplitVersion(left);
            var (rightEpoch, rightUpstream, rightRevision) = SplitVersion(right);
            int result = leftEpoch.CompareTo(rightEpoch);
            if (result == 0)
            {
                result = CompareParts(leftUpstream, rightUpstream);
            }

            return result != 0 ? result : CompareParts(leftRevision, rightRevision);
        }

        private static (long Epoch, string Upstream, string Revision) SplitVersion(string version)
        {
            string v = version.Trim();
            long epoch = 0;
            int colon = v.IndexOf(':');
            if (colon >= 0)
            {
                if (!long.TryParse(v[..colon], out epoch) || epoch < 0)
                {
                    throw new NIPkgException($"Invalid version epoch: {version}");
                }

                v = v[(colon + 1)..];
            }

            if (v.Length == 0)
            {
                throw new NIPkgException($"Invalid version: '{version}'");
            }

            int hyphen = v.LastIndexOf('-');
            return hyphen < 0 ? (epoch, v, string.Empty) : (epoch, v[..hyphen], v[(hyphen + 1)..]);
        }

        // Debian's verrevcmp: alternate non-digit parts (compared by Order) and digit parts (numeric).
        private static int CompareParts(string a, string b)
        {
            int i = 0, j = 0;
            while (i < a.Length || j < b.Length)
            {
                while ((i < a.Length && !char.IsAsciiDigit(a[i])) || (j < b.Length && !char.IsAsciiDigit(b[j])))
                {
                    int ac = Order(a, i++), bc = Order(b, j++);
                    if (ac != bc)
                    {
                        return ac - bc;
                    }
                }

                var da = DigitRun(a, ref i);
                var db = DigitRun(b, ref j);
                int digits = da.Length != db.Length ? da.Length - db.Length : da.SequenceCompareTo(db);
                if (digits != 0)
                {
                    return digits;
                }
            }

            return 0;
        }

        // Skips a run of digits and returns it without leading zeros.
        private static ReadOnlySpan<char> DigitRun(string s, ref int index)
        {
            int start = index;
            while (index < s.Length && char.IsAsciiDigit(s[index]))
            {
                index++;
            }

            return s.AsSpan(start, index - start).TrimStart('0');
        }

        private static int Order(string s, int index)
        {
            if (index >= s.Length || char.IsAsciiDigit(s[index]))
            {
                return 0;
            }

            char c = s[index];
            return char.IsAsciiLetter(c) ? c : c == '~' ? -1 : c + 256;
        }
    }
}
