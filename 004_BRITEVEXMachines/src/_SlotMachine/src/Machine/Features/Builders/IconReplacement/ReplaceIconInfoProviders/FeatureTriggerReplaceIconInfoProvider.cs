/*
 * Collects icon replacement infos from the "ICON_REPLACEMENT" feature triggers of a spin response.
 * Change values whose target icon equals their source icon are skipped.
 */
using JetBrains.Annotations;
using Evtero.Ext;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.IconReplacement;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconReplacement;
using System.Collections.Generic;
using System.Linq;


namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.IconReplacement.ReplaceIconInfoProviders
{
    public class FeatureTriggerReplaceIconInfoProvider : IReplaceIconInfoProvider
    {
        [NotNull]
        public IReadOnlyList<ReplaceIconInfo> CollectIconReplacementInfos(SpinResponseEx currentResponse)
        {
            // A value whose toIcon equals its fromIcon changes nothing and is dropped here.
            var upgradeWinInfos = 
                currentResponse
                    .FeaturesTrigger
                    .ByTriggerType("ICON_REPLACEMENT")
                    .GetChangeIconValues()
                    .Where(info => info.toIcon != info.fromIcon)
                    .ToArrayOrSelf();

            // When nothing is left, a shared empty array is returned and no command is created.
            if (upgradeWinInfos.Length == 0)
            {
                return Core.Utils.Array<ReplaceIconInfo>.Empty;
            }

            // The command gets the remaining change values and the response's icons and builds the
            // result from them.
            var command = new CollectIconReplacementInfoCommand(upgradeWinInfos, currentResponse.Icons);

            return command.GetCommandResult();
        }
    }
}
