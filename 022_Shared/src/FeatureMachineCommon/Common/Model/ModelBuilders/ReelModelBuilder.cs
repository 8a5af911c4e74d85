/*
 * Builds a ReelModel that holds the id of each icon in the reel DTO, in the order received; a null
 * DTO throws ArgumentNullException.
 */
using System;
using System.Linq;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using BRITEVEX.FeatureMachineCommon.Common.Service.Dto;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.ModelBuilders
{
    public class ReelModelBuilder : IReelModelBuilder
    {
        public ReelModel Build(ReelStateDto reelStateDto)
        {
            if (reelStateDto == null)
            {
                throw new ArgumentNullException(nameof(ReelStateDto));
            }

            // A null icons list makes Select throw.
            return new ReelModel(reelStateDto.icons.Select(i=>i.id).ToList());
        }
    }
}
