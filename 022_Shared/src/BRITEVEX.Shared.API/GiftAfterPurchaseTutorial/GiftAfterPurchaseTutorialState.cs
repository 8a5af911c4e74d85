/*
 * Tutorial flag; NotShown is 0, the default, and maps to "false".
 */
namespace BRITEVEX.Shared.API.GiftAfterPurchaseTutorial
{
	public enum GiftAfterPurchaseTutorialState
	{
		NotShown = 0,
		Shown = 1,
	}
}
