/*
 * Deserialised package list; the info array starts empty rather than null.
 */
using Core.Utils;

namespace BRITEVEX.SlotoCards.API.Model
{
    public class AllPackagesInfoDto
    {
        public static readonly AllPackagesInfoDto Empty = new AllPackagesInfoDto();

        public PackageInfoDto[] info = Array<PackageInfoDto>.Empty;
    }
}
