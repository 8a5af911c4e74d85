/*
 * Creates the model info of one jackpot, chosen by id, from the start-game config, both spin
 * responses, the bet manager and a prize pool calculator; a list of such infos is what the DTO
 * factory accepts.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ReelsJackpot;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot.DtoBuilder
{
    public interface IReelsJackpotModelInfoFactory
    {        
        ReelsJackpotModelInfo CreateJackpotModelInfo(int jackpotId, IStartGameConfig startGameConfig, SpinResponseEx currentResponse, SpinResponseEx previousResponse,
            BetManager betManager, IReelsJackpotPrizePoolCalculator prizePoolCalculator);
    }
}
