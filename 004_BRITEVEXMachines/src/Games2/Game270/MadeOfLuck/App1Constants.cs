namespace BRITEVEX.Machines.Slots.Games.Game270
{
	internal static class App1Constants
	{
		// The KAT bonus (scatter) icon of MadeOfLuck: its scatter_N wraps stand in for it on the still reels,
		// it twinkles as anticipation and its sound plays on to the end of the win line.
		// Value chosen: no file of the first commit gives it; 1 is the scatter index the other machines use.
		public const int KATBonusIconID = 1;
	}
}
