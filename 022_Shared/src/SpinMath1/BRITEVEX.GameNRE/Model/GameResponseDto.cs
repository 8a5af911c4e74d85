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
            if (source != null)
            {
                _betInfoDto.TotalBet = source.totalBet;
                _betInfoDto.Bet = source.bet;
                _betInfoDto.Multiplier = source.betMultiplier;
                GameFeaturesInfo = source.gameFeaturesInfo;
            }
        }

        public BetInfoDto BetInfoDto => _betInfoDto;

        /// <summary>The game features the response brings (the bets a higher max bet opens), when the server sends them.</summary>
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

        /// <summary>The bet the response was played with (id, level, value), and its multiplier.</summary>
        public NreBet Bet { get; set; }

        public NreBet Multiplier { get; set; }
    }
}
