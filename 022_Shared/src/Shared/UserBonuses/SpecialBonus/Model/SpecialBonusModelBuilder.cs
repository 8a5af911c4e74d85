/*
 * Converts the settings DTO into a SpecialBonusSettingsModel, mapping each SKU unit DTO, in order,
 * to a model with the same id and data. A null DTO or a null unit array is logged as an error and
 * yields the shared Empty model rather than null. Callers can therefore read SkuUnits without a
 * null check.
 */
using System.Linq;
using SYDENOR.Common.Logging;
using BRITEVEX.Shared.UserBonuses.SpecialBonus.Dto;
using BRITEVEX.TimeBonuses.API.Model.GetInfo;
using XLog;

namespace BRITEVEX.Shared.UserBonuses.SpecialBonus.Model
{
    public class SpecialBonusModelBuilder : ISpecialBonusModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SpecialBonusModelBuilder");

        public SpecialBonusSettingsModel BuildSettingsModel(SpecialBonusSettingsDto dto)
        {
            if (dto == null)
            {
                Log.Error(LogCategory.Api | LogCategory.Feature, "SpecialBonusModelBuilder: SpecialBonusSettingsDto null");
                return SpecialBonusSettingsModel.Empty;
            }

            if (dto.skuUnits == null)
            {
                Log.Error(LogCategory.Api | LogCategory.Feature,
                    "SpecialBonusModelBuilder: SpecialBonusSettingsDto.skuUnits is null");
                return SpecialBonusSettingsModel.Empty;
            }

            return new SpecialBonusSettingsModel(
                dto.skuUnits.Select(BuildSkuUnitsModel).ToArray());
        }

        /// <summary>
        /// Copies only the id and data fields.
        /// </summary>
        private TimeBonusesSkuUnitModel BuildSkuUnitsModel(
            BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo.TimeBonusesSkuUnitsDto dto)
        {
            return new TimeBonusesSkuUnitModel(dto.skuId, dto.skuData);
        }
    }
}
