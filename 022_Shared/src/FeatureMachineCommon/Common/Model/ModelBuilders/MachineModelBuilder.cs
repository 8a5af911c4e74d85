/*
 * Builds a MachineModel from a configuration DTO by passing each reel DTO through the reel builder
 * and copying the multi-spin limit.
 */
using System;
using System.Linq;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using BRITEVEX.FeatureMachineCommon.Common.Service.Dto;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.ModelBuilders
{
    public class MachineModelBuilder : IMachineModelBuilder
    {
        private readonly IReelModelBuilder _reelModelBuilder;

        public MachineModelBuilder(IReelModelBuilder reelModelBuilder)
        {
            _reelModelBuilder = reelModelBuilder;
        }

        public MachineModel Build(ConfigurationDto configurationDto)
        {
            if (configurationDto == null)
            {
                throw new ArgumentNullException(nameof(ConfigurationDto));
            }

            // Reel order is kept, so reel i lines up with reel result i in the win-line builder; a
            // null reels list makes Select throw.
            return new MachineModel(
                configurationDto.reels.Select(reel => _reelModelBuilder.Build(reel)).ToList(),
                configurationDto.multiSpinLimit
            );
        }
    }
}
