/*
 * Result of FlowerConverter; FlowerType defaults to WinPoints, the enum's zero value, until set.
 */
using System.Collections.Generic;
using Evtero;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame295
{
	public class FlowerDto : DtoBase
	{
		public enum FlowerTypes
		{
			WinPoints,
			WinPicks,
			WinMultiplier
		}

		public FlowerTypes FlowerType;
		public List < FastString > DimmedStates;
	}
}
