/*
 * Immutable package entry combining a package id and its card-type models with the inherited
 * rareness and counts.
 */
using Core.Utils;

namespace BRITEVEX.SlotoCards.API.Model
{
    public class PackageInfoModel : InfoModelBase
    {
        /// <summary>
        /// Empty sets the id, rareness and both counts to -1 and holds no card types.
        /// </summary>
        public static readonly PackageInfoModel Empty = new PackageInfoModel(-1, Array<CardTypeModel>.Empty, -1, -1, -1);

        public readonly long PackageId;
        public readonly CardTypeModel[] CardTypes;

        public PackageInfoModel(long packageId, CardTypeModel[] cardTypes, int rareness, int count, int totalCount)
            : base(rareness, count, totalCount)
        {
            PackageId = packageId;
            CardTypes = cardTypes;
        }
    }
}
