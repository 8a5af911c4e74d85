/*
 * Finds "anticipators_bg" in the root scene, stores it in AnticipatorsBgContainer and wraps one
 * ElvisAnticipatorActivator with one reel per slot column in a composite activator.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game282
{
    class ElvisAnticipatorActivatorComponent : AnticipatorActivatorComponent
    {
        protected override IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
        {
            AnticipatorsBgContainer = rootScene.BFSearch<SceneObject>("anticipators_bg");
            return new CompositeReelAnimationActivator(
                new ElvisAnticipatorActivator(AnticipatorsBgContainer, Params.SlotColumns));
        }
    }
}
