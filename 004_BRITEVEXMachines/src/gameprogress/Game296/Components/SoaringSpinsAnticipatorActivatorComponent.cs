/*
 * Builds the Soaring Spins anticipator activator by combining two standard activators. One covers
 * "anticipators_bg" and one covers "anticipators"; each gets the slot column count and the same
 * name convention. They are combined in SoaringSpinsReelAnimationActivator, and both containers
 * are stored on the base component.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game296
{
    internal class SoaringSpinsAnticipatorActivatorComponent : AnticipatorActivatorComponent
    {
        protected override IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
        {
            AnimationNameConvention nameConvention = new AnimationNameConvention(GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons);
            AnticipatorsContainer = rootScene.BFSearch<SceneObject>("anticipators");
            AnticipatorsBgContainer = rootScene.BFSearch<SceneObject>("anticipators_bg");
            // The background container feeds the activator named hot, the foreground container the
            // one named cold.
            var hotAnticipator = new AnticipatorActivator( AnticipatorsBgContainer, Params.SlotColumns, nameConvention);
            var coldAnticipator = new AnticipatorActivator( AnticipatorsContainer, Params.SlotColumns, nameConvention);
            return new SoaringSpinsReelAnimationActivator(hotAnticipator, coldAnticipator);
        }
    }
}
