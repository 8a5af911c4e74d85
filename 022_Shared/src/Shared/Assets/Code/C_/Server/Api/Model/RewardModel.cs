/*
 * Extends SkuModel, built from a sku id string and its data, with the Amount to grant;
 * TutorialStepModel holds these as Rewards.
 */
using BRITEVEX.SkuHandler.API.Model;
using BRITEVEX.SkuHandler.API.Model.Data;

namespace BRITEVEX.Tutorial.Api.Model
{
    /// <summary>
    /// Data for a tutorial step rewards.
    /// </summary>
    public class RewardModel : SkuModel
    {
        public readonly double Amount;

        public RewardModel(string skuId, SkuDataModelBase data, double amount)
            : base(skuId, data)
        {
            Amount = amount;
        }
    }
}
