/*
 * Applies an icon-replacement event to the game's single reel engine. Each non-empty entry runs a
 * position-based replacement command, then the event goes on to the base handler.
 */
using System.Linq;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.EntityReplacement;
using BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Components {
    public class IconReplacementSingleEngineComponent : SlotComponentBase {
        protected override bool HandleEvent(IEvent e) {
            if (e is IconReplacementEvent iconReplacementEvent) {
                foreach (var iconReplacementDto in iconReplacementEvent.IconReplacementDtos) {
                    if (iconReplacementDto.SourceIcons.Count > 0) {
                        // Every entry targets GameEnvironment.ReelEngine, so the icons'
                        // GameFieldIndex is ignored here.
                        new ReplaceIconEntitiesByPositionsCommand(GameEnvironment.ReelEngine, iconReplacementDto.TargetIconsId, iconReplacementDto.SourceIcons.Select(i => i.Position).ToArray()).Execute();
                    }
                }
            }
            return base.HandleEvent(e);
        }
    }
}
