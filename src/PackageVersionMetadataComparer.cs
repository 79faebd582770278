using NationalInstruments.PackageManagement.Api;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository
{
    /// <summary>
    /// Object that compares two PackageVersionMetadata then returns 1 if the left operand's version is greater than the right operand's, 0 if the versions and checksums are equal, and -1 otherwise.
    /// </summary>
    internal class PackageVersionMetadataComparer : IComparer<PackageVersionMetadata>
    {
        public int Compare(PackageVersionMetadata x, PackageVersionMetadata y)
        {
            // Versions are ordered by the package manager's own version rules, not compared as
            // strings.
            if (PackageManager.Instance.CompareVersions(x.Version, NIPkgCompareOperatorType.GreaterThan, y.Version))
            {
                return 1;
            }
            else if (PackageManager.Instance.CompareVersions(x.Version, NIPkgCompareOperatorType.EqualTo, y.Version)
                && x.Checksum.Equals(y.Checksum))
            {
                return 0;
            }
            else
            {
                // Lower versions and equal versions with different checksums both return -1.
                return -1;
            }
        }
    }
}
