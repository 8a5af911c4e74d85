/*
 * Bonus action request built by NreGameApi.ProcessBonusAction; additionalParams is filled only
 * from a non-empty addInfo.
 */
using BRITEVEX.GameNRE.Model.Game;

namespace BRITEVEX.GameNRE.Model
{
    public class NreBonusGameActionRequestObject : NreRequestObject
    {
        public long bonusUniqueId;
        public int choose;
        public string additionalParams;
        public NreServiceInfo serviceInfo;
        public string originId;
    }
}
