/*
 * Default DTO factory that wraps the jackpot infos together with the prize pool calculator and bet
 * manager. The virtual method also receives the config and both responses, which this version does
 * not read.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot.DtoBuilder
{
    using System.Collections.Generic;

    using Dto.ReelsJackpot;

    using JetBrains.Annotations;

    using Machines.Networking.Model;

    [UsedImplicitly]
    public class ReelsJackpotModelDtoFactory : IReelsJackpotModelDtoFactory
    {        
        public virtual ReelsJackpotModelDto CreateReelsJackpotModelDto(IReadOnlyList<ReelsJackpotModelInfo> jackPotInfos, IStartGameConfig startGameConfig, BetManager betManager, SpinResponseEx currentResponse, SpinResponseEx previousResponse, IReelsJackpotPrizePoolCalculator prizePoolCalculator)
        {
            return new ReelsJackpotModelDto(jackPotInfos, prizePoolCalculator, betManager);
        }
    }
}
