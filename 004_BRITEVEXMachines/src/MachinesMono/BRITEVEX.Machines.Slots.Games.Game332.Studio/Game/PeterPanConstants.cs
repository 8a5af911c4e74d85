/*
 * Holds the game's fixed integer identifiers: mini game, free spin and bonus room ids, a progress
 * panel index, a wild id, two bonus icon values and three icon groups. The list and array fields
 * are static readonly, so their references are fixed but their contents can still be changed.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
	class PeterPanConstants
	{
		public const int MermaidMiniGameId = 2;
		public const int WendyMiniGameId = 22;
		public const int CaptainHookMiniGameId = 23;
		public const int LondonSkyFreeSpinsId = 1;

		public static readonly List<int> MermaidFreeSpinsIds = new List<int>{ 6, 7, 8 };
		public static readonly List<int> PeterPanFreeSpinsIds = new List<int> { 13, 14, 15, 16, 17 };

		public const int TigerLilyFreeSpinsId = 4;
		public const int LondonProgressPanelIndex = 0;
		public const int LondonSkyBonusRoom = 20;

		public const int TinkerbellWildId = 18;
		public const int RegularSpinBonusIcon = 0;
		public const int FreeSpinBonusIcon = 1;

		public static readonly int[] PriorityVisibilityIcons = { 0, 1, 20, 21 };
		/// <summary>
		/// Both of these values also appear in PriorityVisibilityIcons.
		/// </summary>
		public static readonly int[] ProgressPanelTriggerIcons = { 20, 21 };
		public static readonly int[] LowIcons = { 8, 9, 10, 11, 12 };
	}
}
