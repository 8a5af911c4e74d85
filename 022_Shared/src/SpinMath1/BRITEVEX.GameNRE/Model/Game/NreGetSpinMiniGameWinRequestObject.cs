/*
 * Mini-game win request; GetSpinMiniGameWin fills it and sets bonusUniqueId and additionalParams
 * to null.
 */
namespace BRITEVEX.GameNRE.Model.Game
{
    public class NreGetSpinMiniGameWinRequestObject : NreRequestObject
    {
        public int choose;
        public object bonusUniqueId;
        public object additionalParams;
        public NreServiceInfo serviceInfo;
        public string originId;
    }
}
