/*
 * Builds the icon model as a SeparateAnticipationIconModel from the icon and sound scenes, the
 * base name convention, the slot column count and the anticipation icons listed in the game
 * config's anticipation settings.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
    internal class SeparateAnticipationIconModelComponent : IconModelComponent
    {
        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new SeparateAnticipationIconModel(icons, sounds, CreateIconNameConvention(), FastString.Empty,
                Params.SlotColumns,
                GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons);
        }
    }
}
