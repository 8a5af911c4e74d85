/*
 * Bingo combination description; TypeFull holds the "FULL" value that type can be compared
 * against.
 */
namespace BRITEVEX.Bonuses.API.Models.SlotoCardsBingo
{
    public class SlotoCardsBingoCombination
    {
        public const string TypeFull = "FULL";
        
        public string type;
        public bool isSpecial;
        public string combinationId;
    }
}
