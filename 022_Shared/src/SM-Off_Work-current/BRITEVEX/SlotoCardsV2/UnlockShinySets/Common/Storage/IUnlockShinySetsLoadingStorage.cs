/*
 * Extends the sets storage with a List of loaded message strings.
 */
using System.Collections.Generic;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Common.Storage
{
    internal interface IUnlockShinySetsLoadingStorage : IUnlockShinySetsStorage
    {
		List<string> LoadedMessages { get; }
	}
}
