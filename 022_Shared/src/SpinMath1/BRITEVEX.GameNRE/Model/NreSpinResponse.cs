/*
 * Spin reply returned by NreGameApi.Spin, which wraps the spin result with user, feature, share
 * and reward data.
 */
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
        public BRITEVEX.Shared.API.Model.GameNRE.NreSpinRewards rewards;
        public bool isForcedInApp;
        /// <summary>
        /// Builds a new dto from spinResult on every read, so it reflects spinResult as it is at
        /// that moment.
        /// </summary>
        public GameResponseDto GameResponseDto => new GameResponseDto(spinResult);
    }
}
