/*
 * Declares storage exposing set infos as a List of SetConfig, which callers can modify in place
 * through the getter.
 */
using System.Collections.Generic;
using BRITEVEX.SlotoCardsV2.Common.Model.Config;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Common.Storage
{
	internal interface IUnlockShinySetsStorage
	{
		List<SetConfig> SetsInfos { get; }
	}
}
