/*
 * Holds two strings, a game uid and a game type, and nothing else.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreExternalGameInfo
    {
        public string gameUid;
        public string gameType;
    }
}
