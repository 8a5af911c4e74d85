/*
 * Assembles a SpinResultModel from a spin response. Prizes and per-reel results are converted one
 * by one, and the configuration and user go through the same builders used for plain game state.
 * Win lines are derived last, from the converted prizes, the reel results and the machine reels.
 * The list instances built here are both stored in the result and passed to the win-line builder.
 */
using System;
using System.Linq;
using SYDENOR.Common.Model;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using BRITEVEX.FeatureMachineCommon.Common.Service.Dto;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.ModelBuilders
{
    public class SpinResultModelBuilder : ISpinResultModelBuilder
    {
        private readonly IPrizeModelBuilder _prizeModelBuilder;
        private readonly IReelResultModelBuilder _reelResultModelBuilder;
        private readonly IMachineModelBuilder _machineModelBuilder;
        private readonly IUserModelBuilder _userModelBuilder;
        private readonly IWinLinesModelBuilder _winLinesModelBuilder;

        public SpinResultModelBuilder(IPrizeModelBuilder prizeModelBuilder,
            IReelResultModelBuilder reelResultModelBuilder, IMachineModelBuilder machineModelBuilder,
            IUserModelBuilder userModelBuilder, IWinLinesModelBuilder winLinesModelBuilder)
        {
            _prizeModelBuilder = prizeModelBuilder;
            _reelResultModelBuilder = reelResultModelBuilder;
            _machineModelBuilder = machineModelBuilder;
            _userModelBuilder = userModelBuilder;
            _winLinesModelBuilder = winLinesModelBuilder;
        }


        public SpinResultModel Build(SpinResultDto spinResultDto)
        {
            if (spinResultDto == null)
            {
                throw new ArgumentNullException(nameof(SpinResultDto));
            }

            // result is not null-checked: a null result throws NullReferenceException, and null
            // prizes or reelResults make Select throw.
            var prizes = spinResultDto.result.prizes.Select(prize => _prizeModelBuilder.Build(prize)).ToList();
            var reelResults = spinResultDto.result.reelResults
                .Select(reelRes => _reelResultModelBuilder.Build(reelRes)).ToList();
            var machineModel = _machineModelBuilder.Build(spinResultDto.configuration);
            var user = _userModelBuilder.Build(spinResultDto.user);
            // Must run after the three builds above because it reads their outputs; reel result i
            // is paired with machine reel i.
            var winLines = _winLinesModelBuilder.Build(prizes, reelResults, machineModel.Reels);

            return new SpinResultModel(prizes, reelResults, machineModel, user, winLines);
        }
    }
}
