/*
 * Builds a FaceliftBottomPanelController over a hand-made scene tree and checks how the scoreboard
 * placeholder's state machine drives the bottom-fade events. The machine is advanced only by the
 * test's own frame pulse. Its Show and Hide states each enter with a 300 ms empty action, so one
 * Frame(300) carries a transition through. Simple factories hand the controller the prepared panel
 * and build only BottomSideController children, and a one-thread platform backs the game the UI
 * factory needs. The test toggles the placeholder, then dispatches the close event and watches the
 * state move through Hiding to Hidden.
 */
using System;
using Autofac;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Actions;
using Evtero.Android;
using Evtero.Fsm;
using Evtero.Graphics;
using Evtero.Input;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using Evtero.Scene.V3.Widgets;
using Evtero.Threading;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using SM.Segmentation.API;
using SM.StaticAssetsLoadingSettings;
using BRITEVEX.Arena.Arena.Events;
using BRITEVEX.Arena.Panels;
using BRITEVEX.Arena.Panels.Bottom;
using BRITEVEX.Arena.Panels.Bottom.SlotoClub;
using BRITEVEX.Arena.Panels.UI;
using BRITEVEX.AutofacExtensions.Factories;
using Xunit;

namespace Renvatra.Tests.Arena
{
    public class FaceliftBottomPanelPlaceholderTests
    {
        /// <summary>
        /// Advances its subscribers, here the state machine, only when the test calls Frame, so
        /// time passes in exact steps.
        /// </summary>
        private class Pulse : IFramePulse
        {
            public event Action<float> FramePulsate;

            public void Frame(float milliseconds)
            {
                FramePulsate?.Invoke(milliseconds);
            }
        }

        /// <summary>
        /// Builds a plain container with the given id and children in order, as Node does for a
        /// fresh ContainerNode.
        /// </summary>
        private static ContainerNode Container(string id, params AbstractNode[] children)
        {
            var node = new ContainerNode(null) { Id = id };
            foreach (var child in children)
                node.AddChild(child);
            return node;
        }

        /// <summary>
        /// Names a node that is already made and adds children in order, so typed nodes such as
        /// buttons, layouts and widgets can take their place in the tree.
        /// </summary>
        private static T Node<T>(T node, string id, params AbstractNode[] children) where T : ContainerNode
        {
            node.Id = id;
            foreach (var child in children)
                node.AddChild(child);
            return node;
        }

        private static BitmapTextNode Text(string id) => new BitmapTextNode(null) { Id = id };

        // The panel on its test scene, as the UI factory hands it to the controller.
        private class PanelImplementor : IUIFactoryImplementor
        {
            public ContainerNode Scene;
            /// <summary>
            /// Every Create call, whatever path or type is asked for, returns a new
            /// FaceliftBottomPanel over the one prepared scene; the cast throws if T does not fit.
            /// </summary>
            public T Create<T>(string path, SceneVersion version, bool initialize, ILifetimeScope scope) where T : IDisposableOwner =>
                (T)(object)new FaceliftBottomPanel(Scene, null, null);
            public void WithScope(ILifetimeScope scope) { }
        }

        private class SideControllers : IControllerFactory
        {
            /// <summary>
            /// The plain CreateEx overloads return null; only the overload with a typed parameter
            /// builds a controller.
            /// </summary>
            public ControllerBuilder<T> CreateEx<T>(ILifetimeScope scope = null) where T : ControllerBase => null;
            public ControllerBuilder<T> CreateEx<T>(object parameter, ILifetimeScope scope = null) where T : ControllerBase => null;
            /// <summary>
            /// Builds a BottomSideController from the parameter through an object cast and passes
            /// this factory on to it.
            /// </summary>
            public ControllerBuilder<T> CreateEx<T, TParam>(TParam parameter, ILifetimeScope scope = null) where T : ControllerBase =>
                new ControllerBuilder<T>((T)(ControllerBase)new BottomSideController((BottomSideController.Parameters)(object)parameter, null, this, null));
        }

        /// <summary>
        /// Reports every feature disabled, features already updated and the inner circle
        /// unavailable; its events are never raised.
        /// </summary>
        private class Features : IFeatureProvider, IInnerCircleAvailableSettings
        {
            public event Action FeatureUpdated = () => { };
            public event Action ActiveFeatureSetChanged = () => { };
            public bool IsFeaturesUpdated => true;
            public bool IsSegmentIdEnabled(GameFeature feature) => false;
            public bool IsFeatureEnabled(GameFeature feature) => false;
            public bool IsFeatureIdEnabled(GameFeatureString featureId) => false;
            public void DisableFeature(GameFeature feature) { }
            public bool AssetsLoaded { get; set; }
            public bool IsAvailable => false;
        }

        /// <summary>
        /// Uses one LoadingThread as both the game and the loading environment, with no window,
        /// graphics, storage or input; disposing the platform ends that thread.
        /// </summary>
        private sealed class LoadingPlatform : IPlatform
        {
            public readonly LoadingThread Loading = new LoadingThread("loading");
            public IWindow Window => null;
            public IGraphicsDevice GraphicsDevice => null;
            public IGraphicsAdapter DefaultGraphicsAdapter => null;
            public IThreadEnvironment GameThreadEnvironment => Loading;
            public IThreadEnvironment LoadingThreadEnvironment => Loading;
            public global::Evtero.Storage.IFileSystem FileSystem => null;
            public TouchPanel TouchPanel => null;
            public IInputManager InputManager => null;
            public bool IsDisposed => false;
            public void Dispose() => Loading.Dispose();
        }

        [Fact]
        public void The_controller_fades_the_bottom_while_the_scoreboard_is_up_and_collapses_it_on_the_close_event()
        {
            var pulse = new Pulse();
            // The machine takes its time from the pulse, so nothing in it advances between Frame
            // calls.
            var machine = new StateMachine(pulse);
            machine.AddState(new BaseState { Id = "default" });
            var show = new BaseState { Id = "Show", EnterAction = new EmptyAction(300) };
            var hide = new BaseState { Id = "Hide", EnterAction = new EmptyAction(300) };
            machine.AddState(show);
            machine.AddState(hide);
            // Each ParamEventTransition moves to its state on the event of the same name, "Show"
            // or "Hide".
            machine.AddTransition(new ParamEventTransition(show, "Show"));
            machine.AddTransition(new ParamEventTransition(hide, "Hide"));
            var placeholder = new ControlNode(null) { Id = "ScoreboardPlaceholder", StateMachine = machine };
            machine.Start();

            var root = Container("root",
                Node(new LinearLayoutGroupNode(null), "LeftSide"),
                Node(new LinearLayoutGroupNode(null), "RightSide"),
                Node(new ControlNode(null), "CenterBtn",
                    Node(new ButtonNode(null), "CollectBtn1"), Text("TimeText"), Text("CollectText"), Text("FreeCoinsText"),
                    Text("DaysNumberTxt"), Node(new ControlNode(null), "GreenLine"), Node(new ControlNode(null), "LottoProgressContainer"),
                    Container("CoinsAnimationContainer")),
                Node(new WidgetNode(null), "ExtrasUIIndication", Text("ExtraWhiteWedgeTxt"), Text("ExtraMegaBonusTxt"), Text("ExtraTimeTxt")),
                Node(new WidgetNode(null), "MegaBonanzaContainer"),
                Node(new ButtonNode(null), "BoostMeBtn"),
                Node(new WidgetNode(null), "StarDiceTimer"),
                Node(new ButtonNode(null), "HrPower", Text("HrPowerTxt")),
                Node(new ControlNode(null), "HrTooltipIntro", Text("Line1Txt"), Node(new ButtonNode(null), "GetItNowBatton")),
                Node(new ControlNode(null), "HrTooltipInfo", Text("Line1Txt"), Node(new ButtonNode(null), "ShareBt")),
                Node(new ButtonNode(null), "RewardedVideoBtn", Text("RewardedVideoTxt")),
                Container("ScoreboardHolder"),
                placeholder,
                Node(new ButtonNode(null), "FriendsBtn"),
                Node(new ControlNode(null), "SlotoClubBackground"),
                Node(new ControlNode(null), "ChristmasDecorations"));
            // Created before the try, so finally ends its loading thread even when an assertion
            // fails.
            var platform = new LoadingPlatform();
            try
            {
                var uiFactory = new UIFactory(new PanelImplementor { Scene = root }, new UiControlSceneMetadataResolver(),
                    new IUiControlProcessor[0], new Game(platform));
                var features = new Features();
                // One Features object serves as both the feature provider and the inner-circle
                // settings.
                var controller = new FaceliftBottomPanelController(uiFactory, new SideControllers(), features, features,
                    view => new SlotoClubBottomPanelBackgroundPresenter(view, null, null));
                // Initialize runs before the fade handlers are attached, so only events from the
                // steps below are recorded.
                controller.Initialize();
                var fades = new System.Collections.Generic.List<string>();
                controller.BottomFadeNeeded += () => fades.Add("needed");
                controller.BottomFadeNoLongerNeeded += () => fades.Add("no longer needed");

                // After the toggle and one 300 ms frame, exactly one "needed" has been reported.
                controller.FriendScoreboardView.TogglePlaceholder();
                pulse.Frame(300);
                Assert.Equal(new[] { "needed" }, fades);

                // The close event starts the hide at once and leaves the placeholder Hiding. The
                // next 300 ms frame finishes the Hide state's action, which makes it Hidden and
                // reports the fade no longer needed.
                controller.DispatchDivingEvent(new CloseBottomPanelPlaceholderEvent());
                Assert.Equal(ScoreboardPlaceholderState.Hiding, controller.FriendScoreboardView.BottomPlaceholderState);
                pulse.Frame(300);

                Assert.Equal(ScoreboardPlaceholderState.Hidden, controller.FriendScoreboardView.BottomPlaceholderState);
                Assert.Equal(new[] { "needed", "no longer needed" }, fades);
            }
            finally
            {
                platform.Dispose();
            }
        }
    }
}
