/*
 * Same shape as the bonus action payload plus a contest instance id. Here bonusUniqueId is
 * nullable, so it can be left unset.
 */
namespace BRITEVEX.Shared.API.Model.GameNRE
{
    public class NreGetSpinMiniGameWinRequestObject : NreRequestObject
    {
        public string action;
        public string cheat;
        public long contestInstanceID;
        public int choose;
        public long? bonusUniqueId;
        public string additionalParams;
    }
}
