/*
 * Mutable parameter holding the room used when restoring a jackpot.
 */
namespace BRITEVEX.Jackpot.API.Parameters
{
	public class RestoreJackpotParams
	{
		public int Room;
	}
}
