namespace BRITEVEX.GameNRE.Model
{
	public class NreUserStatus
    {
        public double balanceInCoins;
    }
}
