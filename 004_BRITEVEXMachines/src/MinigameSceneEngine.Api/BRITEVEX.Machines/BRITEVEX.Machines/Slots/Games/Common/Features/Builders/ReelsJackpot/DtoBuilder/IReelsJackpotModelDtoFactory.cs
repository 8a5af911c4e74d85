/*
 * Assembles a reels jackpot model DTO from per-jackpot model infos plus the start-game config, bet
 * manager, current and previous spin responses and a prize pool calculator, the same inputs the
 * info factory takes for one jackpot id.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ReelsJackpot;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot.DtoBuilder
{
    public interface IReelsJackpotModelDtoFactory
    {
        /// <summary>
        /// Создание ReelsJackpotModelDto
        /// </summary>
        ReelsJackpotModelDto CreateReelsJackpotModelDto(IReadOnlyList<ReelsJackpotModelInfo> jackPotInfos, IStartGameConfig startGameConfig, BetManager betManager, 
            SpinResponseEx currentResponse, SpinResponseEx previousResponse, IReelsJackpotPrizePoolCalculator prizePoolCalculator);
    }
}
