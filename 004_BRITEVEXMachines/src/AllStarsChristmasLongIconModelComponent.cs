/*
 * Builds a LongIconModel for this game, then routes each id in
 * AllStarsChristmasConstants.SnowballWilds to the value 23 in both its static and animated icon
 * mappings.
 */
namespace BRITEVEX.Machines.Slots.Games.Game321
{
    using Evtero;
    using Evtero.Scene;

    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Games.Common;

    using ReelsEngine;

    internal class AllStarsChristmasLongIconModelComponent : DividedIconModelComponent
    {
        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            var model = new LongIconModel(icons, sounds, this.CreateIconNameConvention(), this.Params.LongIcons, new[] { (FastString)string.Empty });

            // Both mappings get the same value, so static and animated lookups of a snowball wild
            // agree.
            foreach (var id in AllStarsChristmasConstants.SnowballWilds)
            {
                model.StaticIconsMapping[id] = 23;
                model.AnimatedIconsMapping[id] = 23;
            }

            return model;
        }
    }
}
