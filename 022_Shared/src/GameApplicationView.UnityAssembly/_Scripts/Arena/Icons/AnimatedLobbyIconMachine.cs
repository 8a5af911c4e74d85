/*
 * Data transfer object with a single integer array field.
 */
using SYDENOR.Common.Dto;

namespace BRITEVEX.Games.API.Model
{
	public class AnimatedLobbyIconMachineDto : IDto
	{
		public int[] animatedLobbyIconMachines;
	}
}
