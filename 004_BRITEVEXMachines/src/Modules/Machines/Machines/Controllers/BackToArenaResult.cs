/*
 * Carries an arena destination, a room and a free-spin count back to the calling controller as its
 * result.
 */
using SYDENOR.Common.Controllers.Infra;

using BRITEVEX.Contracts.Arena;

namespace BRITEVEX.Machines.Controllers
{
	public class BackToArenaResult : ResultBase
	{
		public readonly ArenaDestination Destination;
		public readonly ArenaRoom Room;

		/// <summary>
		/// Unlike the two readonly fields, this count can still be changed after construction.
		/// </summary>
		public int FreeSpinsCount;

		public BackToArenaResult(ControllerBase controller, ArenaDestination destination, ArenaRoom room, int freeSpinsCount)
				: base(controller)
		{
			Destination = destination;
			Room = room;
			FreeSpinsCount = freeSpinsCount;
		}
	}
}
