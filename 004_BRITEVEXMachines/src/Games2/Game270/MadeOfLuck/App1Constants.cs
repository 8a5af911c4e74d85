namespace BRITEVEX.Machines.Slots.Games.Game270
{
	internal static class App1Constants
	{
		// value chosen: no file of the sources gives it
		public const int KATBonusIconID = 1;
	}
}
