namespace BRITEVEX.GameNRE.Model
{
    public class NreBonusGameResponse : CommonResponse, IGameResponse
    {
        public GameResponseDto GameResponseDto => new GameResponseDto();
    }
}
