/*
 * An empty base type for SKU payloads, read through BoardRewardSkuModel.GetData.
 */
namespace BRITEVEX.BoardGame.API.Model.Reward {
    public class BoardRewardSkuDataBase {
    }
}
