/*
 * Pairs a jackpot type string with an array of goods items.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NrePersonalJackpotWon
    {
        public string jackpotType;
        public NreGoodsItem[] goods;
    }
}
