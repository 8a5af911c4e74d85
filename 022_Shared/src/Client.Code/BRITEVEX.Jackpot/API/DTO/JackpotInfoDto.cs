/*
 * Server shape of a jackpot's static info: id, name, kind id, machines and pools.
 */
namespace BRITEVEX.Jackpot.API.Dto
{
	public class JackpotInfoDto
	{
		public long jackpot_id;
		public string name;
	    public int jackpot_kind_id;
		public JackpotMachineInfoDto[] machines_info;
		public JackpotPoolInfoDto[] pools_info;

		/// <summary>
		/// Replaces a missing array with an empty one and caches it, so this getter and PoolsInfo
		/// never return null.
		/// </summary>
		public JackpotMachineInfoDto[] MachinesInfo => machines_info ?? (machines_info = new JackpotMachineInfoDto[0]);

		public JackpotPoolInfoDto[] PoolsInfo => pools_info ?? (pools_info = new JackpotPoolInfoDto[0]);
	}
}
