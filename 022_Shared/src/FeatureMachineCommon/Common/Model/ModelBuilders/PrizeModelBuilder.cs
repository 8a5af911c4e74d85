/*
 * Converts a prize DTO into a PrizeModel. The image name comes from the configured win-icon format
 * and the prize name, and the other values are copied across.
 */
using System;
using SYDENOR.Common.Model;
using BRITEVEX.FeatureMachineCommon.Common.Interactor;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using BRITEVEX.FeatureMachineCommon.Common.Service.Dto;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.ModelBuilders
{
    public class PrizeModelBuilder : IPrizeModelBuilder
    {
        private readonly IMachineConfig _config;

        public PrizeModelBuilder(IMachineConfig config)
        {
            _config = config;
        }

        public PrizeModel Build(PrizeDto prizeDto)
        {
            if (prizeDto == null)
            {
                throw new ArgumentNullException(nameof(PrizeDto));
            }

            // prizeData gets its own check because its package id and amount are read below.
            if (prizeDto.prizeData == null)
            {
                throw new ArgumentNullException(nameof(PrizeDataDto));
            }

            // The prize name fills the format's first placeholder: for a format "{0}_win" and the
            // name "gold", the image name is "gold_win".
            return new PrizeModel(String.Format(_config.WinIconAssetNameFormat, prizeDto.name),
                prizeDto.prizeData.packageId, prizeDto.prizeData.amount, (SkuId) prizeDto.skuId, prizeDto.winLineId,
                prizeDto.multiplier);
        }
    }
}
