/*
 * Immutable event payload that ties a key and group key to the current total bet.
 */
namespace BRITEVEX.PersonalJackpots.API.Events
{
    public class PersonalJackpotsData
    {
        public readonly string Key;
        public readonly string GroupKey;
        public readonly double CurrentTotalBet;

        public PersonalJackpotsData(string key, string groupKey, double currentTotalBet)
        {
            Key = key;
            GroupKey = groupKey;
            CurrentTotalBet = currentTotalBet;
        }
    }
}
