/*
 * Turns a user-bonus SKU unit into a SkuModel. Its SKU data fields are copied into a SkuDataDto.
 * That DTO and the SKU id string then go to the injected builder, and the built data is wrapped in
 * a model with the same id string.
 */
using System;
using SYDENOR.Common.Model;
using BRITEVEX.SkuHandler.API.Builder;
using BRITEVEX.SkuHandler.API.Dto;
using BRITEVEX.SkuHandler.API.Model;
using BRITEVEX.SkuHandler.API.Model.Data;
using BRITEVEX.UserBonuses.API.Model.Dto;
using BRITEVEX.UserBonuses.API.SkuModelConverter;

namespace BRITEVEX.UserBonuses.ModelConverter
{
    public class SkuModelConverter : ISkuModelConverter
    {
        private readonly ISkuDataBuilder _skuDataBuilder;

        public SkuModelConverter(ISkuDataBuilder skuDataBuilder)
        {
            _skuDataBuilder = skuDataBuilder;
        }

        /// <summary>
        /// Runs the field copy first because the builder takes the SkuDataDto. dto and dto.skuData
        /// are dereferenced without checks, so both must be non-null.
        /// </summary>
        public SkuModel Convert(UserBonusSkuUnitDto dto)
        {
            var skuDataDto = ConvertDto(dto.skuData);

            var skuData = _skuDataBuilder.BuildSkuData(dto.skuId.ToStringSku(), skuDataDto);

            return new SkuModel(dto.skuId.ToStringSku(), skuData);
        }

        /// <summary>
        /// Copies each field one to one. The only exceptions are templateId and packageId, which
        /// become strings.
        /// </summary>
        private SkuDataDto ConvertDto(UserBonusSkuDataDto userBonusDto)
        {
            var skuData = new SkuDataDto();
            skuData.amount = userBonusDto.amount;
            skuData.coinsAmount = userBonusDto.coinsAmount;
            skuData.duration = userBonusDto.duration;
            skuData.machine = userBonusDto.machine;
            skuData.heroId = userBonusDto.heroId;
            skuData.machineId = userBonusDto.machineId;

            skuData.gameType = userBonusDto.gameType;
            skuData.gameUid = userBonusDto.gameUid;

            // The nested game object is created only when the source has one, so a missing game
            // stays null on the result.
            if (userBonusDto.game != null)
            {
                skuData.game = new SkuDataGameDto();
                skuData.game.gameType = userBonusDto.game.gameType;
                skuData.game.templateId = userBonusDto.game.templateId.ToString();
            }

            skuData.boardId = userBonusDto.boardId;
            skuData.pickAmount = userBonusDto.pickAmount;
            skuData.jackpotId = userBonusDto.jackpotId;
            // packageId is always converted with ToString, so it is never left null here.
            skuData.packageId = userBonusDto.packageId.ToString();
            skuData.stars = userBonusDto.stars;

            skuData.pollId = userBonusDto.pollId;
            skuData.subSkuId = userBonusDto.subSkuId;

            return skuData;
        }
    }
}
