// Stand-in for the NI Package Manager .NET API (NationalInstruments.PackageManagement.Api), written from its callers; not the real library.

using System;

namespace NationalInstruments.PackageManagement.Api
{
    /// <summary>Comparison asked of <see cref="PackageManager.CompareVersions"/>.</summary>
    public enum NIPkgCompareOperatorType
    {
        /// <summary>True when the left version is strictly greater than the right one.</summary>
        GreaterThan,

        /// <summary>True when both versions are equal under Debian version ordering.</summary>
        EqualTo,
    }

    /// <summary>Outcome of a feed operation.</summary>
    public enum NIPkgResult
    {
        /// <summary>The operation completed.</summary>
        Success,

        /// <summary>The feed (its <c>Packages</c> index) does not exist.</summary>
        FeedNotFound,

        /// <summary>A package file or the packages folder does not exist.</summary>
        PackageNotFound,
    }

    /// <summary>Thrown when a package or version cannot be read.</summary>
    public class NIPkgException : Exception
    {
        /// <summary>Creates the exception with a message.</summary>
        public NIPkgException(string message)
            : base(message)
        {
        }

        /// <summary>Creates the exception with a message and the exception that caused it.</summary>
        public NIPkgException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
