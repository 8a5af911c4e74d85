/*
 * Collects icon replacement infos from the current spin response and returns them as a read-only
 * list.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconReplacement;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.IconReplacement.ReplaceIconInfoProviders
{
	public interface IReplaceIconInfoProvider
	{
        IReadOnlyList<ReplaceIconInfo> CollectIconReplacementInfos(SpinResponseEx currentResponse);
	}
}
