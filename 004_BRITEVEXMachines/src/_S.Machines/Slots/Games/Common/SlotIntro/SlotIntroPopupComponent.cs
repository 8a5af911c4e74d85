/*
 * Shows an intro popup as the animation of the InitToIdle state machine transition. OnInitialize
 * registers the builder lazily. Each build loads the popup scene object, offsets it by the reel
 * container position and fades it in on the topmost feature layer. It returns a series that waits
 * for the popup's show state, switches it to default, and then disposes the showing behaviour and
 * the popup resource in that order.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using ReelsEngine.Base.Actions;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.SlotIntro
{
    public class SlotIntroPopupComponent : SlotComponentBase
    {
        #region methods

        protected override void OnInitialize()
        {
            StateMachineExtensions.SetLazyAnimation<InitToIdle<SpinResponseEx>>(
                           StateMachine.InitToIdle,
                           BuildInitToIdleAnimation);
        }

        private AbstractIntervalAction BuildInitToIdleAnimation()
        {
            if (DisposeToken.IsCancellationRequested)
            {
                // Once disposal is requested no popup is created, and an empty action is returned
                // in its place.
                return new EmptyIntervalAction();
            }

            var introPopupResource = new ResourceReference(new SceneObjectResourceSource(SceneFactory, @"slot/popups/slotIntro/scene.object"));
            introPopupResource.Create();

            var introView = introPopupResource.Instance;
            introView.TransformModel.Position += Scenes.ReelSceneContainer.Model.Position; // для первого барабана

            var viewBehavior = ShowingBehaviors<AbstractNode>.FadeShowingBehavior()
                .ConfigureFade(settings => settings.FadeCoefficient = .8f);
            // The returned disposable is kept for the series below, which disposes it after the
            // popup reaches its default state.
            IDisposable showingBehaviourDisposable = viewBehavior.Show(Scenes.FeatureTopMost, introView);

            // The control node found here supplies the state machine on which the show and default
            // states below run.
            var introControlNode = introView.FindByControl();

            return new SeriesAction(
                new WaitStateAction("show", () => introControlNode.StateMachine),
                new ChangeStateAction("default", () => introControlNode.StateMachine),
                new FuncIntervalAction(() => showingBehaviourDisposable.DisposeIfNotNull(), true),
                new DisposeResourceAction(introPopupResource)
            );
        }

        #endregion methods
    }
}
