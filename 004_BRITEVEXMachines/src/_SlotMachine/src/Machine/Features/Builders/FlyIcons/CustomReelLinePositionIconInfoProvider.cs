/*
 * Gets icon position infos for the given ids by handing them, together with the current response's
 * icons, to a GetIconInfosOnViewReelsCommand and returning its result.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.FlyIcons
{
    public class CustomReelLinePositionIconInfoProvider : IReelLineIconInfoProvider
    {
        public IReadOnlyList<ReelLinePositionIconInfo> GetReelLinePositionIconInfos(int[] iconIds, IResponseFeatureContext featureContext)
        {
            // A new command is built on each call, so nothing is kept between calls.
            var command = new GetIconInfosOnViewReelsCommand(iconIds, featureContext.CurrentResponse.Icons);

            return command.GetCommandResult();
        }
    }
}
