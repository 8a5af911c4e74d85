/*
 * Spin payload adding the bet selection (ids, per-line value, multiplier, total) and line count to
 * the shared game and session fields. The two bet values are doubles.
 */
namespace BRITEVEX.Shared.API.Model.GameNRE
{
    public class NreSpinRequestObject : NreRequestObject
    {
        public string action;
        public int betId;
        public int betMultiplierId;
        public double betValue;
        public int betMultiplierValue;
        public double totalBet;
        public int linesCount;
        public string cheat;
        public string cheatValue;
    }
}
