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
            }
        }

        public BetInfoDto BetInfoDto => _betInfoDto;
    }

    public class BetInfoDto
    {
        private double _totalBet;
        public double TotalBet
        {
            get { return _totalBet; }
            set { _totalBet = value; }
        }
    }
}
