/*
 * Immutable wrapper over package info models; the constructor stores the given array itself, and
 * Empty holds an empty array.
 */
using Core.Utils;

namespace BRITEVEX.SlotoCards.API.Model
{
    public class AllPackagesInfoModel
    {
        public static readonly AllPackagesInfoModel Empty = new AllPackagesInfoModel(Array<PackageInfoModel>.Empty);

        public readonly PackageInfoModel[] Info;

        public AllPackagesInfoModel(PackageInfoModel[] dto)
        {
            Info = dto;
        }
    }
}
