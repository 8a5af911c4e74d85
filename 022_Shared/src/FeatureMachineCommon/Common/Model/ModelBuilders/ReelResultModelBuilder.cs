/*
 * Copies a reel result DTO's position and icon id into a ReelResultModel; a null DTO throws.
 */
using System;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using BRITEVEX.FeatureMachineCommon.Common.Service.Dto;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.ModelBuilders
{
    public class ReelResultModelBuilder : IReelResultModelBuilder
    {
        public ReelResultModel Build(ReelResultDto reelResultDto)
        {
            if (reelResultDto == null)
            {
                throw new ArgumentNullException(nameof(ReelResultDto));
            }
            // The win-line builder later uses this position as an index into the matching reel's
            // icon list.
            return new ReelResultModel(reelResultDto.position, reelResultDto.iconId);
        }
    }
}
