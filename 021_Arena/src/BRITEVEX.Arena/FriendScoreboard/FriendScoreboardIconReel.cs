/*
 * Shows four scoreboard tiles in fixed slots inside an animated container and spins them up or
 * down like a slot reel. Callers fill slots with Put, start a spin with StartSpinning, and end it
 * either with StopSpinning, which plays the matching stop animation and then snaps to center, or
 * with StopSpinningInstantly. A private State value tracks the current animation phase.
 * _stopSpinningTask lets every caller that asks to stop while a stop is running share the same
 * wait.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Utils;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using ContainerNode = Evtero.Scene.V3.ContainerNode;

namespace BRITEVEX.Arena.FriendScoreboard
{
    /// <summary>
    /// The layout behind these attributes must contain MashineIconsAnimContainer and the four slot
    /// nodes p_0 to p_3.
    /// </summary>
    [SceneResource("Scoreboard/icon_anim.object")]
    [MultiSceneResource(ContentSystem.Scenes.SceneVersion.HaxeMigrationR2, "Scoreboard/icon_anim.object", "Scoreboard/icon_animHaxe.object")]
    public class FriendScoreboardIconReel : UIControlV3
    {
        /// <summary>
        /// Matches the four slots that Placeholder maps; an index outside 0 to 3 throws.
        /// </summary>
        public const int PlaceholdersCount = 4;

        /// <summary>
        /// Starts as Center, the enum's default value.
        /// </summary>
        private State _state;
        /// <summary>
        /// Holds the running stop animation; it starts completed, so nothing waits before the first
        /// stop.
        /// </summary>
        private Task _stopSpinningTask = TaskUtils.CompletedTask;

        public WidgetNode _mashineIconsAnimContainer;

        public ContainerNode _p_3;

        public ContainerNode _p_2;

        public ContainerNode _p_1;

        public ContainerNode _p_0;

        public FriendScoreboardIconReel(ContainerNode rootSceneObject, IHierarchicContentManager contentManager)
            : base(rootSceneObject, contentManager)
        {
        }

        /// <summary>
        /// Each slot holds one tile: old children are removed with TryToDispose before the new node
        /// is added, so At can rely on a single child.
        /// </summary>
        public void Put(int i, ContainerNode node)
        {
            var placeholder = Placeholder(i);
            placeholder.RemoveAllChildren(Evtero.Components.ComponentRemoveMode.TryToDispose);
            placeholder.AddChild(node);
        }

        /// <summary>
        /// Single throws if the slot is empty, for example after ClearPlaceholders, or if it holds
        /// more than one child.
        /// </summary>
        public AbstractNode At(int i)
        {
            return Placeholder(i).Children.Single();
        }

        /// <summary>
        /// A direction other than Up or Down posts nothing and keeps the current state.
        /// </summary>
        public void StartSpinning(SpinDirection direction)
        {
            switch (direction)
            {
                case SpinDirection.Up:
                    StartSpinningUp();
                    break;
                case SpinDirection.Down:
                    StartSpinningDown();
                    break;
            }
        }

        private void StartSpinningUp()
        {
            MashineIconsAnimContainer_UpLoop1();
            _state = State.SpinningUp;
        }

        private void StartSpinningDown()
        {
            MashineIconsAnimContainer_DownLoop1();
            _state = State.SpinningDown;
        }

        /// <summary>
        /// Snaps to center and sets Center at once. A stop animation already under way still calls
        /// Center when its event completes.
        /// </summary>
        public void StopSpinningInstantly()
        {
            Center();
        }

        /// <summary>
        /// From Center this finishes at once, and from a spin it starts the matching stop
        /// animation. While a stop is already running it returns that same task, so two callers
        /// wait for one animation rather than starting a second.
        /// </summary>
        public Task StopSpinning()
        {
            switch (_state)
            {
                case State.Center:
                    return TaskUtils.CompletedTask;
                case State.SpinningUp:
                    return StopSpinningUp();
                case State.SpinningDown:
                    return StopSpinningDown();
                case State.StoppingSpinningUp:
                case State.StoppingSpinningDown:
                    return _stopSpinningTask;
                default:
                    throw new InvalidOperationException();
            }
        }

        public void ClearPlaceholders()
        {
            ClearPlaceholders(Evtero.Components.ComponentRemoveMode.None);
        }

        /// <summary>
        /// Goes over all four slots; the parameterless overload passes None, whereas Put uses
        /// TryToDispose.
        /// </summary>
        public void ClearPlaceholders(Evtero.Components.ComponentRemoveMode removeMode)
        {
            for (int i = 0; i < PlaceholdersCount; ++i)
            {
                Placeholder(i).RemoveAllChildren(removeMode);
            }
        }

        /// <summary>
        /// The state changes before the await, so a StopSpinning call that arrives during the
        /// animation takes the Stopping branch and gets the stored task.
        /// </summary>
        private async Task StopSpinningUp()
        {
            _state = State.StoppingSpinningUp;
            _stopSpinningTask = CenterAfterTransitionToState("upStop");
            await _stopSpinningTask;
        }

        private async Task StopSpinningDown()
        {
            _state = State.StoppingSpinningDown;
            _stopSpinningTask = CenterAfterTransitionToState("downStop");
            await _stopSpinningTask;
        }

        /// <summary>
        /// Waits for the state machine to finish the stop event, then posts center and records
        /// Center.
        /// </summary>
        private async Task CenterAfterTransitionToState(string state)
        {
            await _mashineIconsAnimContainer.PostStateMachineEventAsync(state);
            Center();
        }

        private void Center()
        {
            MashineIconsAnimContainer_Center();
            _state = State.Center;
        }

        /// <summary>
        /// Maps an index to its slot node, from 0 for _p_0 up to 3 for _p_3.
        /// </summary>
        private ContainerNode Placeholder(int i)
        {
            switch (i)
            {
                case 0:
                    return _p_0;
                case 1:
                    return _p_1;
                case 2:
                    return _p_2;
                case 3:
                    return _p_3;
                default:
                    throw new ArgumentOutOfRangeException("i", i, "No placeholder with such index");
            }
        }

        /// <summary>
        /// The Stopping states let StopSpinning tell a stop in progress from a spin and return the
        /// shared task.
        /// </summary>
        private enum State
        {
            Center,
            SpinningUp,
            SpinningDown,
            StoppingSpinningUp,
            StoppingSpinningDown
        }

        /*
        * Embedded methods for controlling StateMachines' state machines and for controlling animations, timelines, show
        * and hide renderers from ScreenResourceCompiler-generated C# API classes. Don't edit this section of the code
        * manually
        * ↓
        */

        public void MashineIconsAnimContainer_Center() { _mashineIconsAnimContainer.PostStateMachineEvent("center"); }

        public void MashineIconsAnimContainer_DownLoop1() { _mashineIconsAnimContainer.PostStateMachineEvent("downLoop1"); }

        public void MashineIconsAnimContainer_DownLoop2() { _mashineIconsAnimContainer.PostStateMachineEvent("downLoop2"); }

        public void MashineIconsAnimContainer_DownStop() { _mashineIconsAnimContainer.PostStateMachineEvent("downStop"); }

        public void MashineIconsAnimContainer_UpLoop1() { _mashineIconsAnimContainer.PostStateMachineEvent("upLoop1"); }

        public void MashineIconsAnimContainer_UpLoop2() { _mashineIconsAnimContainer.PostStateMachineEvent("upLoop2"); }

        public void MashineIconsAnimContainer_UpStop() { _mashineIconsAnimContainer.PostStateMachineEvent("upStop"); }

        /*
        * ↑
        * Embedded methods for controlling StateMachines' state machines and for controlling animations, timelines, show
        * and hide renderers from ScreenResourceCompiler-generated C# API classes. Don't edit this section of the code
        * manually
        */


        protected override void InitializeComponents()
        {
            // The four slots are looked up beneath the animated container, which therefore has to
            // be bound first.
            _mashineIconsAnimContainer = _sceneObject.FindById<WidgetNode>("MashineIconsAnimContainer");
            _p_3 = _mashineIconsAnimContainer.FindById<ContainerNode>("p_3");
            _p_2 = _mashineIconsAnimContainer.FindById<ContainerNode>("p_2");
            _p_1 = _mashineIconsAnimContainer.FindById<ContainerNode>("p_1");
            _p_0 = _mashineIconsAnimContainer.FindById<ContainerNode>("p_0");
            base.InitializeComponents();
        }
    }
}
