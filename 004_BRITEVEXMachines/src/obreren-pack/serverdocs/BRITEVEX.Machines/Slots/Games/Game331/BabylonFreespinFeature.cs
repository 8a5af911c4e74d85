/*
 * Plays the free-spin intro video on the scene object with id "big_video" and resets it when free
 * spins end or gift spins begin. On recovery into free spins, the state machine's lazy animation
 * runs AnimateFeature next to a shared WaitAction, and that action is held open until the
 * animation releases it. AnimateFeature locks the bottom panel and cheat area, puts a fade behind
 * the video and plays "show" then "cycle". It then unlocks both, removes the fade and hides the
 * reel-0 icons. HideFeature undoes this: it stops the anticipators, returns the video to "default"
 * and shows reel 0 again.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using ReelsEngine.Components;
using SYDENOR.Common.UI.Controls;
using BRITEVEX.Machines.Slots.Components;
using Evtero.Actions;
using Evtero.Entities;
using Filter = Evtero.Entities.Filter;

namespace BRITEVEX.Machines.Slots.Games.Game331
{
    internal class BabylonFreespinFeature : SlotComponentBase
    {
        private readonly MachinesEventAggregator _aggregator;
        /// <summary>
        /// This one instance is reused on every run: BuildAnimateAction resets it and
        /// AnimateFeature releases it.
        /// </summary>
        private readonly WaitAction _waitAction;
        private SceneObject _feature;

        public BabylonFreespinFeature(MachinesEventAggregator aggregator)
        {
            _aggregator = aggregator;
            _waitAction = new WaitAction();
        }

        protected override void OnInitialize()
        {
            // The lookup happens once, so OnInitialize must run before any handler or animation
            // uses _feature.
            _feature = GameEnvironment.RootScene.FindById<SceneObject>("big_video");
        }

        protected override void OnStart()
        {
            // The factory is passed rather than an action, so a new ParallelAction is built each
            // time this recovery transition animates.
            StateMachine.InitToFreeSpinRecovery.SetLazyAnimation<InitToFreeSpinRecovery<Networking.Model.SpinResponseEx>>(BuildAnimateAction);
            StateMachine.EndOfFreeSpins.Entered += HideFeature;
            StateMachine.BeginGiftSpins.Entered += HideFeature;
            GameEnvironment.ReelEngine.SlotsStoped += HideFeatureAnticipators;
        }

        protected override void OnStop()
        {
            StateMachine.EndOfFreeSpins.Entered -= HideFeature;
            StateMachine.BeginGiftSpins.Entered -= HideFeature;
            GameEnvironment.ReelEngine.SlotsStoped -= HideFeatureAnticipators;
        }

        private void HideFeatureAnticipators()
        {
            // On the response that begins free spins, the anticipators are left running.
            if (StateMachine.MakeRequest.CurrentResponse.FreeSpins.IsBegin)
                return;

            for (var reelIndex = 0; reelIndex < GameEnvironment.ReelEngine.ReelConfig.ReelCount; reelIndex++)
            {
                // This stops the anticipator on each reel index from 0 to ReelCount - 1; the three
                // zeros are passed as they stand.
                GameEnvironment.AnticipatorActivator.Stop(new ReelActivatorParameters(reelIndex, 0, 0, 0));
            }
        }

        private void HideFeature()
        {
            HideFeatureAnticipators();
            _feature.PostStateMachineEvent("default");
            SwitchIconsOnReel(0, true);
        }

        private AbstractIntervalAction BuildAnimateAction()
        {
            // Without this reset, a WaitAction already skipped by an earlier run would let the
            // parallel action end at once.
            _waitAction.Skip = false;
            // FuncAction starts AnimateFeature without awaiting its task, so the parallel action
            // ends only through _waitAction.
            return new ParallelAction(new FuncAction(() =>
            {
                AnimateFeature();
            }, true), _waitAction);
        }

        

        public async Task AnimateFeature()
        {
            _aggregator.DisableBottomPanel.OnNext(Evtero.Unit.Nothing);
            _aggregator.DisableCheatArea.OnNext(Evtero.Unit.Nothing);
            var fade = new FadeSceneObject(_feature.Game, _feature.ContentManager, 0.8f);
            _feature.SceneParent.AddChild(fade);
            // The fade takes the video's current order and the video moves up one, so the fade
            // draws just beneath it: 10 becomes fade 10, video 11.
            fade.DrawOrder = _feature.DrawOrder++;
            // "cycle" is posted only after "show" has completed.
            await _feature.PostStateMachineEventAsync("show");
            _feature.PostStateMachineEvent("cycle");

            _aggregator.EnableBottomPanel.OnNext(Evtero.Unit.Nothing);
            _aggregator.EnableChaetArea.OnNext(Evtero.Unit.Nothing);
            _feature.SceneParent.RemoveChild(fade);
            // The reel-0 icons stay hidden until HideFeature shows them again.
            SwitchIconsOnReel(0, false);
            // This release is what lets the lazy transition animation finish.
            _waitAction.Skip = true;
        }

        private void SwitchIconsOnReel(int reel, bool isVisible)
        {
            var visibleIndex = GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Visible);
            var reelIndex = GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            // The filter on the ReelIndex component picks the entities that carry a reel number.
            var filter = GameEnvironment.ReelEngine.EntitiesEngine.GetFilterByIndex(reelIndex);
            var entities = GameEnvironment.ReelEngine.EntitiesEngine.GetEntities(filter);

            foreach (var entity in entities.Array)
            {
                var entityReel = entity.Get<int>(reelIndex);
                // Only entities on the given reel have their Visible component set; all others are
                // left as they are.
                if(entityReel == reel)
                    entity.Set(visibleIndex, isVisible);
            }
        }
    }
}
