/*
 * Bet summary built from a spin result, with the features info kept beside it; without a source,
 * everything stays at its default.
 */
namespace BRITEVEX.GameNRE.Model
{
    public class GameResponseDto
    {
        private readonly BetInfoDto _betInfoDto;

        public GameResponseDto()
        {
            _betInfoDto = new BetInfoDto();
        }

        public GameResponseDto(NreSpinResult source) : this()
        {
            // A null source leaves TotalBet at 0 and Bet, Multiplier and GameFeaturesInfo null.
            if (source != null)
            {
                _betInfoDto.TotalBet = source.totalBet;
                // Bet and Multiplier hold the source's own NreBet instances, so later changes to
                // those objects show through.
                _betInfoDto.Bet = source.bet;
                _betInfoDto.Multiplier = source.betMultiplier;
                GameFeaturesInfo = source.gameFeaturesInfo;
            }
        }

        public BetInfoDto BetInfoDto => _betInfoDto;

        public NreGameFeaturesInfo GameFeaturesInfo { get; private set; }
    }

    public class BetInfoDto
    {
        private double _totalBet;
        public double TotalBet
        {
            get { return _totalBet; }
            set { _totalBet = value; }
        }

        public NreBet Bet { get; set; }

        public NreBet Multiplier { get; set; }
    }
}
