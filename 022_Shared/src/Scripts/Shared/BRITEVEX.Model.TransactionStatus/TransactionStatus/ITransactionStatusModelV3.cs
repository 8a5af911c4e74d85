/*
 * Transaction status view that exposes points, a bundle presence check and a bundle info lookup,
 * both keyed by SkuId.
 */
using SYDENOR.Common.Model;
using BRITEVEX.Payments.API.Model.TransactionStatus.V3;

namespace BRITEVEX.Payments.API.Model.TransactionStatus
{
    public interface ITransactionStatusModelV3
    {
        long SrPoints { get; }

        bool IsBundlePresent(SkuId skuId);

        TransactionBundleInfo GetBundleInfo(SkuId skuId);
    }
}
