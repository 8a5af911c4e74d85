/*
 * Holds one prize as built from the server: its icon image name, package id, amount, SKU, the win
 * line it pays on and a multiplier.
 */
using System;
using SYDENOR.Common.Model;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.Models
{
    /// <summary>
    /// Immutable model describing prize when completing particular win line.
    /// </summary>
    public class PrizeModel
    {
        /// <summary>
        /// Each read builds a new all-default instance, so two reads never return the same
        /// reference.
        /// </summary>
        public static PrizeModel Empty => new PrizeModel(String.Empty, 0, 0, SkuId.Unknown, 0, 0);

        public readonly String ImageName;
        public readonly Int32 PackageId;
        public readonly Double Amount;
        public readonly SkuId SkuId;
        public readonly Int32 WinLineId;
        public readonly Int32 Multiplier;

        public PrizeModel(String imageName, Int32 packageId, double amount, SkuId skuId, Int32 winLineId,
            Int32 multiplier)
        {
            ImageName = imageName;
            PackageId = packageId;
            Amount = amount;
            SkuId = skuId;
            WinLineId = winLineId;
            Multiplier = multiplier;
        }
    }
}
