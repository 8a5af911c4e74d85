/*
 * One jackpot win: user ids and names, prize, jackpot, machine and pool ids, pool name and
 * timestamp.
 */
namespace BRITEVEX.Jackpot.API.Dto
{
	public class JackpotWinnerDto
	{
		public string user_id;
		public string user_sn_id;
		public string first_name;
		public string last_name;
		public double prize;
		public long jackpot_id;
		public int machine_id;
		public long pool_id;
		public string pool_name;
		public long timestamp;
	}
}
