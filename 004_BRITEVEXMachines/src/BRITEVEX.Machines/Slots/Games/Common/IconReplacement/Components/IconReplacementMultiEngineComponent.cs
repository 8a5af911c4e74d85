/*
 * Applies an icon-replacement event on a machine with several reel engines. Each entry runs a
 * position-based replacement command on the engine picked by the game field of its first source
 * icon. The event is then passed on to the base handler.
 */
using System.Linq;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.EntityReplacement;
using BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Components {
    public class IconReplacementMultiEngineComponent : SlotComponentBase {
        private readonly DefaultMultiEngineReelEngineComponent _reelEngineComponent;

        public IconReplacementMultiEngineComponent(DefaultMultiEngineReelEngineComponent reelEngineComponent) {
            _reelEngineComponent = reelEngineComponent;
        }

        protected override bool HandleEvent(IEvent e) {
            if (e is IconReplacementEvent iconReplacementEvent) {
                foreach (var iconReplacementDto in iconReplacementEvent.IconReplacementDtos) {
                    if (iconReplacementDto.SourceIcons.Count > 0) {
                        // Using only the first icon's GameFieldIndex relies on every icon in an
                        // entry sharing one field, as the builder ensures. The index must be a
                        // valid key or index into ReelEngines.
                        new ReplaceIconEntitiesByPositionsCommand(_reelEngineComponent.ReelEngines[iconReplacementDto.SourceIcons[0].GameFieldIndex], iconReplacementDto.TargetIconsId, iconReplacementDto.SourceIcons.Select(i => i.Position).ToArray()).Execute();
                    }
                }
            }
            // The base handler is called whether or not the event was an icon replacement.
            return base.HandleEvent(e);
        }
    }
}
