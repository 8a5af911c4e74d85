/*
 * Wraps a win animation in a multiplier celebration. The fs_allwins popup scene is built once at
 * initialization and fetched again for each attached action. Its "multip" texts get the
 * multiplier, then the popup and its "party" particle node are handed to two render objects: one
 * on the root scene and one on the popups scene. After FlyDelay the particles fly to the bottom
 * panel's total-win text, the total win is set, and the particles return to their default state.
 * The bottom panel is disabled for the whole sequence and re-enabled at the end. Finally the
 * particles' position and both render objects are reset.
 */
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using Evtero.Ext;
using MinigameEngine.Infrastructure.Executor.CustomAction;
using ReelsEngine;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.Helpers;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.Services.Resources;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Events;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    internal class PeterPanFreeSpinMermaidFeatureComponent : SlotComponentBase
    {
        /// <summary>
        /// Wait after the show state starts before the particles fly. It is also subtracted from
        /// the show-state duration in the parallel wait, so that branch ends when the show state
        /// ends. For example, a show duration of 3000 leaves a 2250 wait running beside the 750
        /// flight.
        /// </summary>
        private const int FlyDelay = 1550;
        private const int FlyDyration = 750;
        private const string FsPopupPath = "popups/fs_allwins/scene.object";
        private const string ShowState = "show";
        private const string AnimState = "anim";
        private const string PartyKey = "party";
        private const string MultipKey = "multip";
        private const string DefaultState = "default";

        private readonly PeterPanProgressPanelSkipBottomPanelComponent _bottomPanelComponent;
        private readonly MachinesEventAggregator _eventAggregator;

        private PeterPanRendernMermaidFeatureObject _featureSceneObject;
        private PeterPanRendernMermaidFeatureObject _particleSceneObject;

        private IReelsLinesObject _lineRender;

        public PeterPanFreeSpinMermaidFeatureComponent(PeterPanProgressPanelSkipBottomPanelComponent bottomPanelComponent, MachinesEventAggregator eventAggregator)
        {
            _bottomPanelComponent = bottomPanelComponent;
            _eventAggregator = eventAggregator;
        }

        protected override void OnInitialize()
        {
            _lineRender = GameEnvironment.LineRenderObject;
            // Built here so the later ResourceManager.Get call in AttachMultiplierAction finds the
            // scene.
            ResourceManager.Build<SceneObject>(FsPopupPath);
            _featureSceneObject = new PeterPanRendernMermaidFeatureObject(GameEnvironment.RootScene.Game, GameEnvironment.RootScene.ContentManager);
            GameEnvironment.RootScene.AddChild(_featureSceneObject);
            // One more than the highest draw order in the root scene at initialization, so it
            // draws over those objects. Objects added later are not taken into account.
            _featureSceneObject.DrawOrder = GameEnvironment.RootScene.FindByType<SceneObject>().Select(o => o.DrawOrder).Max() + 1;
            _featureSceneObject.Model.Position = new Vector2D(0f, 0f);
            _particleSceneObject = new PeterPanRendernMermaidFeatureObject(Scenes.PopupsScene.Game, Scenes.PopupsScene.ContentManager);
            Scenes.PopupsScene.AddChild(_particleSceneObject);
            // This object sits in the popups scene but takes its draw order from the bottom-panel
            // scene, so the particles draw over that panel.
            _particleSceneObject.DrawOrder = Scenes.BottomPanelScene.FindByType<SceneObject>().Select(o => o.DrawOrder).Max() + 1;
            _particleSceneObject.Model.Position = new Vector2D(0f, 0f);
        }

        public AbstractIntervalAction AttachMultiplierAction(AbstractIntervalAction animation, int multiplier, double winAmount)
        {
            SceneObject multiplierObject = ResourceManager.Get<SceneObject>(FsPopupPath);
            SceneObject particles = multiplierObject.BFSearch<SceneObject>(PartyKey);
            // Read once when the action is attached, not when it runs.
            float showDuration = multiplierObject.FindStateDuration(ShowState);

            // Saved because MoveToPosition moves the particle node itself, and the final step
            // restores this position.
            Vector2D currentParticlePosition = particles.Model.Position;

            // Steps run in order. The LazyAction computes the flight target only when it starts,
            // so it uses the total-win text's layout at that moment rather than at attach time.
            return new SeriesAction(
                 new FuncAction(() => _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing), true),
                 animation,
                 Line.ClearLines(_lineRender),
                 new FuncAction(() =>
                 {
                     // Every text with id "multip" gets the same value. For example, multiplier 3
                     // writes "X3".
                     foreach (var multiplierText in multiplierObject.FindAllById<Evtero.Scene.TextSceneObject>(MultipKey))
                     {
                         multiplierText.Text = string.Format("X{0}", multiplier);
                     }

                     // Setting FeatureObject reparents the object under a wrapper, and this object
                     // then draws that wrapper from now on.
                     _featureSceneObject.FeatureObject = multiplierObject;
                     _particleSceneObject.FeatureObject = particles;
                     multiplierObject.PostStateMachineEvent(ShowState);
                 }, true),
                 new EmptyAction().WithDuration(FlyDelay),
                 new FuncAction(() => particles.PostStateMachineEvent(AnimState), true),
                 new ParallelAction(
                     new SeriesAction(
                         new LazyAction(() => new MoveToPosition(particles, CalculateTargetPosition(particles)).WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(FlyDyration)),
                         new FuncAction(() => _bottomPanelComponent.SetTotalWin(winAmount), true),
                         new FuncAction(() => particles.PostStateMachineEvent(DefaultState), true)),
                     new EmptyAction().WithDuration(showDuration - FlyDelay)),
                 new FuncAction(() => _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing), true),
                 new FuncAction(() =>
                 {
                     // Restoring the position lets the next call start the flight from the same
                     // place. Nulling FeatureObject stops both render objects drawing.
                     particles.Model.Position = currentParticlePosition;
                     _featureSceneObject.FeatureObject = null;
                     _particleSceneObject.FeatureObject = null;
                 }, true)
            );
        }

        private Vector2D CalculateTargetPosition(SceneObject particles)
        {
            SceneObject totalWinObject = _bottomPanelComponent.GetTotalWinObject();
            // The target is offset from the text's world position by 70% of its width and 25% of
            // its height. For example, a 200×40 text gives +140, +10. The result is converted into
            // the particles' parent space because Model.Position is local to that parent.
            Vector2D globalPosition = totalWinObject.Model.WorldPosition + new Vector2D(totalWinObject.Model.Size.Width * 0.7f, totalWinObject.Model.Size.Height * 0.25f);
            return particles.SceneParent.TransformWorldToLocal(globalPosition);
        }
    }
}
