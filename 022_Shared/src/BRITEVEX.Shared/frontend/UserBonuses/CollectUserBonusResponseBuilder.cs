/*
 * Turns the bonus frontend's collect reply into a CollectUserBonusResponse. Build first drops
 * every sku unit whose reward failed, then takes the coins amount from the units that are left,
 * adds it to the session's real balance and maps the kept units to result models. The passed DTO
 * is changed in place, so the caller sees the filtered array afterwards.
 */
using System.Linq;
using Core.Utils;
using Newtonsoft.Json;
using SYDENOR.Common.Model;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.UserBonuses.API.Frontend.Dto;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using XLog;

namespace BRITEVEX.UserBonuses.API.Frontend
{
    public static class CollectUserBonusResponseBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("CollectUserBonusResponseBuilder");
        public static CollectUserBonusResponse Build(CollectUserBonusResponseDto responseDto,
            IBalance gameSessionBalance)
        {
            // An empty reply is only logged. Build still goes on and yields a response with no
            // units and the bare real balance.
            if (responseDto.skuUnitResults.Length == 0)
            {
                Log.Info("Bonus from bonus frontend without SkuData");
            }

            // Filtering comes before GetAmount, so a coins unit with a failed reward adds nothing.
            // For example, coins 500 with statusCode 0 and RealBalance 1000 gives 1500, while
            // statusCode 3 gives 1000.
            responseDto = RemoveFailedSku(responseDto);
            return new CollectUserBonusResponse(GetAmount(responseDto.skuUnitResults) + gameSessionBalance.RealBalance, responseDto.additionalData, responseDto.id, responseDto.bonusTypeId, BuildSkuUnitsResults(responseDto.skuUnitResults));
        }

        private static UserBonusSkuUnitResultModel[] BuildSkuUnitsResults(UserBonusSkuUnitResultDto[] skuUnitResults)
        {
            return skuUnitResults?.Select(BuildSkuUnitsResult).ToArray() ?? new UserBonusSkuUnitResultModel[0];
        }

        private static UserBonusSkuUnitResultModel BuildSkuUnitsResult(UserBonusSkuUnitResultDto dto)
        {
            return new UserBonusSkuUnitResultModel(new UserBonusRewardResultModel(dto.rewardResult.result ?? string.Empty, dto.rewardResult.statusCode), dto.skuUnit);
        }

        private static CollectUserBonusResponseDto RemoveFailedSku(CollectUserBonusResponseDto newResponseDto)
        {
            var filtered = newResponseDto.skuUnitResults.Where(reward => reward.rewardResult != null && reward.rewardResult.statusCode == 0).ToArray();
            newResponseDto.skuUnitResults = filtered.Length > 0 ? filtered : Array<UserBonusSkuUnitResultDto>.Empty;
            return newResponseDto;
        }

        private static double GetAmount(UserBonusSkuUnitResultDto[] resultUnits)
        {
            var resultUnit = resultUnits.FirstOrDefault(unit => unit.skuUnit.skuId == SkuId.Coins);
            return resultUnit?.skuUnit?.skuData.amount ?? 0;
        }
    }
}
