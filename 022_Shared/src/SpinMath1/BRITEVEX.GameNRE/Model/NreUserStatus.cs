/*
 * User balances for coins, experience and piggy bank, all stored as doubles.
 */
namespace BRITEVEX.GameNRE.Model
{
	public class NreUserStatus
    {
        public double balanceInCoins;
        public double experience;
        public double piggyBankBalance;
    }
}
