/*
 * String constants naming unlock sources: a card, a shiny pack and recompletion.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Model
{
	internal static class UnlockShinySetsSource
	{
		public const string Card = "CARD";
		public const string ShinyPack = "SHINY_PACK";
		public const string Recompletion = "RECOMPLETION";

	}
}
