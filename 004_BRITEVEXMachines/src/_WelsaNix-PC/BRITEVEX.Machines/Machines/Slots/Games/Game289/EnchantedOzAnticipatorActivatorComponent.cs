/*
 * Builds two anticipation activators: one for the "anticipators" container and one for the
 * "anticipators_bg" container. Both share a naming convention built from the base anticipation
 * icons plus the first set of additional icons. A composite wraps the two, so one activation
 * drives foreground and background together.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
    internal class EnchantedOzAnticipatorActivatorComponent : AnimatedTransitionsAnticipatorActivatorComponent
    {
        protected override IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
        {
            AnticipatorsContainer = rootScene.BFSearch<SceneObject>(FastString.Make("anticipators"));
            AnticipatorsBgContainer = rootScene.BFSearch<SceneObject>(FastString.Make("anticipators_bg"));

            // Only the first entry of AdditionalAnticipationIcons is used.
            var additionalAnticipationIcons = GameEnvironment.GameConfig.AnticipationConfig.AdditionalAnticipationIcons[0];
            // The array is sized to hold both lists; for example, 2 base icons and 1 additional
            // icon give 3 slots.
            var allAnticipationIcons = new int[GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons.Length + additionalAnticipationIcons.Length];
            
            GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons.CopyTo(allAnticipationIcons, 0);
            // The additional icons start right after the base icons, so with 2 base icons the
            // additional one lands at index 2.
            additionalAnticipationIcons.CopyTo(allAnticipationIcons, GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons.Length);

            var namingConvention = new AnimatedTransitionsNameConvention(allAnticipationIcons);

            Activators.Add(
                new AnimatedTransitionsAnticipatorActivator(AnticipatorsContainer, Params.SlotColumns, namingConvention));
            Activators.Add(
               new AnimatedTransitionsAnticipatorActivator(AnticipatorsBgContainer, Params.SlotColumns, namingConvention));
            // The composite is built from the first two entries of Activators.
            return new CompositeReelAnimationActivator(
                new IReelAnimationActivator[] { Activators[0], Activators[1] }
                );
        }
    }
}
