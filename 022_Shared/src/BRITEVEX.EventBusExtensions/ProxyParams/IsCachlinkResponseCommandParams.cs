/*
 * Carries an integer game id and a jackpot token id string.
 */
namespace BRITEVEX.EventBusExtensions.ProxyParams {
    public class IsCachlinkResponseCommandParams {
        public int GameId;
        public string JackpotTokenId;
    }
}
