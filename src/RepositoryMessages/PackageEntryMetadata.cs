/*
 * Descriptive data for one package, read from and written to JSON by Newtonsoft.Json. Scalar
 * fields such as name, version and architecture sit beside many relationship lists. Each list
 * entry is kept as an unparsed string, so version constraints or alternatives written inside an
 * entry are not interpreted by this class.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class PackageEntryMetadata
    {
        #region JsonConstructor

        [JsonConstructor]
        public PackageEntryMetadata() { }

        #endregion


        #region Properties

        [JsonProperty("packageName")]
        public string PackageName { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("architecture")]
        public string Architecture { get; set; }

        /// <summary>
        /// The relationship lists (Breaks, Conflicts, Depends, Enhances, Predepends, Provides,
        /// Recommends, Replaces, Suggests) all stay null when their keys are missing. Code reading
        /// them must allow for null as well as empty lists.
        /// </summary>
        [JsonProperty("breaks")]
        public List<string> Breaks { get; set; }

        [JsonProperty("conflicts")]
        public List<string> Conflicts { get; set; }

        [JsonProperty("depends")]
        public List<string> Depends { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("enhances")]
        public List<string> Enhances { get; set; }

        /// <summary>
        /// A missing key leaves this false.
        /// </summary>
        [JsonProperty("essential")]
        public bool Essential { get; set; }

        [JsonProperty("fileName")]
        public string FileName { get; set; }

        [JsonProperty("homepage")]
        public string Homepage { get; set; }

        /// <summary>
        /// Int32 caps the value at 2147483647. A larger JSON number makes Newtonsoft.Json fail the
        /// whole deserialization instead of truncating.
        /// </summary>
        [JsonProperty("installedSize")]
        public Int32 InstalledSize { get; set; }

        [JsonProperty("maintainer")]
        public string Maintainer { get; set; }

        [JsonProperty("predepends")]
        public List<string> Predepends { get; set; }

        /// <summary>
        /// Priority is numeric here, so JSON that gives a text priority fails to deserialize.
        /// </summary>
        [JsonProperty("priority")]
        public Int32 Priority { get; set; }

        [JsonProperty("provides")]
        public List<string> Provides { get; set; }

        [JsonProperty("recommends")]
        public List<string> Recommends { get; set; }

        [JsonProperty("releaseNotes")]
        public string ReleaseNotes { get; set; }

        [JsonProperty("replaces")]
        public List<string> Replaces { get; set; }

        [JsonProperty("section")]
        public string Section { get; set; }

        /// <summary>
        /// Size is also Int32, so it is bounded to about 2 GB in the same way.
        /// </summary>
        [JsonProperty("size")]
        public Int32 Size { get; set; }

        [JsonProperty("source")]
        public string Source { get; set; }

        [JsonProperty("suggests")]
        public List<string> Suggests { get; set; }

        /// <summary>
        /// Tags is a single string, unlike the list fields. Any separators inside it are left as
        /// they are.
        /// </summary>
        [JsonProperty("tags")]
        public string Tags { get; set; }

        /// <summary>
        /// Free-form string-to-string pairs for values without a dedicated property. The map is
        /// null when absent.
        /// </summary>
        [JsonProperty("attributes")]
        public Dictionary<string, string> Attributes { get; set; }

        #endregion
    }
}
