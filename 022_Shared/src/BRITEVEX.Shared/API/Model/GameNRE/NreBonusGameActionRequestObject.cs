/*
 * Plain field container extending NreRequestObject with an action, a choice index, a bonus id and
 * extra parameter text.
 */
namespace BRITEVEX.Shared.API.Model.GameNRE
{
    public class NreBonusGameActionRequestObject : NreRequestObject
    {
        public string action;
        public string cheat;
        public int choose;
        public long bonusUniqueId;
        public string additionalParams;
    }
}
