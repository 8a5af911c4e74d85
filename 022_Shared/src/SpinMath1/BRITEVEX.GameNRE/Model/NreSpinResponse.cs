namespace BRITEVEX.GameNRE.Model
{
    public class NreSpinResponse : IGameResponse
    {
        public NreSpinResult spinResult;
        public NreUserStatus userStatus;
        public NreUserLevel userLevel;
        public NreFeaturesInfo features;
        public string winType;
        public NreShareToken[] sharedTokens;
        public GameResponseDto GameResponseDto => new GameResponseDto(spinResult);
    }
}
