/*
 * Maps the tutorial state to and from the server's text flag. Only "true", in any letter case,
 * reads as Shown. Shown writes "true" and any other state writes "false".
 */
namespace BRITEVEX.Shared.API.GiftAfterPurchaseTutorial
{
	public class GiftAfterPurchaseTutorialStateConverter
	{
		const string ShownString = "true";
		const string NotShownString = "false";

		public static GiftAfterPurchaseTutorialState GetStateByString(string data)
		{
			var result = GiftAfterPurchaseTutorialState.NotShown;
			// A null data argument throws here, so callers must pass a string.
			if (data.ToLowerInvariant() == ShownString)
			{
				result = GiftAfterPurchaseTutorialState.Shown;
			}
			return result;
		}

		public static string GetStringByState(GiftAfterPurchaseTutorialState state)
		{
			var result = NotShownString;
			if (state == GiftAfterPurchaseTutorialState.Shown)
			{
				result = ShownString;
			}
			return result;
		}
    }
}
