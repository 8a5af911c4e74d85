/*
 * Turns on an extra wild feature when a spin response shows one. When the request state exits, the
 * response's visible reels decide two things: whether a set of icons is added to or removed from
 * the shared wild icon list, and whether the bottom panel and cheat area are disabled. When the
 * reels stop, the same reels choose which "anim_N" event the wild scene object gets. The controls
 * come back once that object's "show" state finishes entering.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Scene;
using Evtero.States;
using BRITEVEX.Machines.CustomEvents;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game297
{
    internal class KingGoldWildFeatureComponent : SlotComponentBase
    {
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private SceneObject _wildFeatureObject;

        public KingGoldWildFeatureComponent(MachinesEventAggregator machinesEventAggregator)
        {
            _machinesEventAggregator = machinesEventAggregator;
        }

        protected override void OnInitialize()
        {
            // The scene object and its "show" state are looked up once here. The Done handler
            // re-enables the controls that MakeRequestExited disabled.
            _wildFeatureObject = GameEnvironment.RootScene.FindById<SceneObject>(In.A.String("wild"));
            _wildFeatureObject.StateMachine.FindStateById(In.A.String("show")).EnterAction.Done += UnBlockControls;
            base.OnInitialize();
        }

        protected override void OnStart()
        {
            GameEnvironment.ReelEngine.SlotsStoped += ReelEngineOnSlotsStoped;
            GameEnvironment.GameStateMachine.MakeRequest.Exited += MakeRequestExited;
            base.OnStart();
        }

        private void ReelEngineOnSlotsStoped()
        {
            AnimateWildFeature();
        }

        private void MakeRequestExited()
        {
            List<List<int>> viewReels = GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse.ViewReels;
            int wildIconIndex = KingGoldHelper.GetWildFeatureIndex(viewReels, Params.WildIcons);
            // A negative index means the response has no wild feature; any index of zero or more
            // means it is present.
            if (wildIconIndex >= 0)
            {
                BlockControls();
                // The icons are added only when none of them is in the list yet, so repeated
                // feature spins add no duplicates.
                if (Params.WildIcons.Count(i => KingGoldHelper.IconsToBecomeWild.Contains(i)) == 0)
                {
                    Params.WildIcons.AddRange(KingGoldHelper.IconsToBecomeWild);
                }
            }
            else
            {
                // Without the feature, each icon from that set that is still listed is removed.
                // The loop enumerates the helper's set, not the list being changed.
                foreach (int forDelete in KingGoldHelper.IconsToBecomeWild.Where(i => Params.WildIcons.Contains(i)))
                {
                    Params.WildIcons.Remove(forDelete);
                }
            }
        }

        private void BlockControls()
        {
            _machinesEventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);
            _machinesEventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
        }

        private void UnBlockControls()
        {
            _machinesEventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
            _machinesEventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
        }

        private void AnimateWildFeature()
        {
            // The index is worked out again from the current response and the wild list as
            // MakeRequestExited left it. For index 2 the posted event is "anim_2".
            int index = KingGoldHelper.GetWildFeatureIndex(
                GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse.ViewReels, Params.WildIcons);
            if (index >= 0)
            {
                PostEventToFeatureObject(_wildFeatureObject, string.Format("anim_{0}", index));
            }
        }

        protected override void OnStop()
        {
            GameEnvironment.ReelEngine.SlotsStoped -= ReelEngineOnSlotsStoped;
            GameEnvironment.GameStateMachine.MakeRequest.Exited -= MakeRequestExited;
            base.OnStop();
        }


        private static void PostEventToFeatureObject(SceneObject featureObject, string state)
        {
            featureObject.StateMachine.PostEvent(new ParamEvent<FastString>(In.A.String(state)));
        }
    }
}
