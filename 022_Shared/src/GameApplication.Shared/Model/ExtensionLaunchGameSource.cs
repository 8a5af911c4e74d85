/*
 * Extension methods that record where a game launch came from, by setting the current source
 * fields on a LaunchGameSource and appending entries to its launch stack. Create works on the
 * given source itself when it is not null, and swaps its stack for a copied list before appending.
 * AddItemInLaunchStack appends to the existing list in place.
 */
using System.Collections.Generic;

namespace BRITEVEX.Games.API.Model
{
	public static class ExtensionLaunchGameSource
	{
		public static LaunchGameSource Create(this LaunchGameSource source, int gameId, GameLaunchSource launchSource, string launchSourceAdditionalId = "", string originId = "")
		{
			// When source is not null, that same object is changed and returned; a new object is
			// built only for a null source.
			var launchGameSource = source ?? new LaunchGameSource(launchSource, launchSourceAdditionalId, originId);
			launchGameSource.LaunchSource = launchSource;
			launchGameSource.LaunchSourceAdditionalId = launchSourceAdditionalId;
			launchGameSource.OriginId = originId;
			// Copying the stack keeps later appends out of any list that other code still holds
			// from the source.
			launchGameSource.LaunchStack = source != null ? new List<LaunchGameSource>(source.LaunchStack) : new List<LaunchGameSource>();
			launchGameSource.LaunchStack.Add(new LaunchGameSource(launchSource, launchSourceAdditionalId, originId));
			// A slot entry is added unless gameId is -1 or already equals the additional id; for
			// example, gameId 42 with additional id "42" adds nothing more, while additional id ""
			// adds a Slot entry "42".
			if (gameId != -1 && gameId.ToString() != launchSourceAdditionalId) {
				launchGameSource.LaunchStack.Add(new LaunchGameSource(GameLaunchSource.Slot, gameId.ToString(), ""));
			}
			return launchGameSource;
		}

		public static void AddItemInLaunchStack(this LaunchGameSource launchGameSource, GameLaunchSource launchSource, string launchSourceAdditionalId = "", string originId = "")
		{
			// A null source is ignored rather than created, unlike Create.
			if (launchGameSource == null) {
				return;
			}
			launchGameSource.LaunchSource = launchSource;
			launchGameSource.LaunchSourceAdditionalId = launchSourceAdditionalId;
			launchGameSource.OriginId = originId;
			launchGameSource.LaunchStack.Add(new LaunchGameSource(launchSource, launchSourceAdditionalId, originId));
		}
	}
}
