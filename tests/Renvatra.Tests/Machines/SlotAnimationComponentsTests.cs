/*
 * Builds slot components by hand over a GameEnvironment, drives them through OnInitialize or Load,
 * and records what they do. The scatter test starts a real GameStateMachine with a scatter
 * response, begins the StopToScatter animation, and checks which spin data reached the plan
 * builder. The icon model tests record the resource paths that are requested. The anim icons test
 * builds a small scene tree and checks where the new layer is attached and where it is placed.
 */
using System;
using System.Collections.Generic;
using Autofac;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using Renvatra.Tests.EvteroNodes;
using Xunit;

namespace Renvatra.Tests.Machines
{
    // Slot components DefaultSlotComponents registers: the scatter animation component hangs the scatter win animation
    // on the state machine's stop-to-scatter transition; the stand-mode icon model loads from the stand's subfolders.
    public class SlotAnimationComponentsTests
    {
        /// <summary>
        /// A fixed layout of 5 reels and 3 lines. Both easings are linear: s + d * t.
        /// </summary>
        private sealed class ReelsConfig : IReelsConfig
        {
            public Vector2D SlotSize { get { return new Vector2D(500, 300); } }
            public Vector2D SymbolSize { get { return new Vector2D(100, 100); } }
            public Vector2D Offset { get { return Vector2D.Zero; } }
            public float FPS { get { return 60; } }
            public int ReelCount { get { return 5; } }
            public int LineCount { get { return 3; } }
            public Func<float, float, float, float> GetStartEasing(int reelIndex) { return (t, s, d) => s + d * t; }
            public Func<float, float, float, float> GetStopEasing(int reelIndex) { return (t, s, d) => s + d * t; }
        }

        /// <summary>
        /// Plain settable properties, so that a test can set only the spin configs it needs.
        /// </summary>
        private sealed class GameConfig : IGameConfig
        {
            public IStaticConfig StaticConfig { get; set; }
            public IAnticipationConfig AnticipationConfig { get; set; }
            public ISpinConfig RegularSpinConfig { get; set; }
            public ISpinConfig FreeSpinConfig { get; set; }
            public ISpinConfig GiftSpinConfig { get; set; }
        }

        /// <summary>
        /// Records the arguments of each scatter animation request. It returns an EmptyAction, so
        /// beginning the transition animation plays nothing.
        /// </summary>
        private sealed class RecordingPlanBuilder : BaseActionPlanBuilder
        {
            public readonly List<object[]> ScatterPlans = new List<object[]>();

            /// <summary>
            /// Every other dependency is passed as null, and the two int lists are passed empty.
            /// </summary>
            public RecordingPlanBuilder(ReelEngine engine)
                : base(engine, null, null, null, null, null, null, new List<int>(), new List<int>(), null)
            {
            }

            public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config,
                IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
            {
                ScatterPlans.Add(new object[] { winLines, viewReels, config, sounds });
                return new EmptyAction();
            }
        }

        /// <summary>
        /// Makes the protected OnInitialize callable, so the component hooks into the machine
        /// without the usual component startup.
        /// </summary>
        private sealed class ScatterAnimation : BRITEVEX.Machines.Slots.Components.Animations.ScatterAnimationComponent
        {
            public void Init()
            {
                OnInitialize();
            }
        }

        /// <summary>
        /// The pulse is never raised, so no frames pass during this test.
        /// </summary>
        private sealed class Pulse : IFramePulse
        {
            public event Action<float> FramePulsate = delegate { };
        }

        [Fact]
        public void A_stop_on_scatters_plays_the_scatter_lines_of_that_spin_with_the_regular_spin_config()
        {
            var machine = new GameStateMachine<SpinResponseEx>(new NodeTestGame().Game, new Pulse(), null);
            var planBuilder = new RecordingPlanBuilder(new ReelEngine(null, null, null, null, new ReelsConfig(), null));
            // Two separate SpinConfig instances are created, so Assert.Same can tell whether the
            // regular config or the free spin config was passed.
            var regular = new BRITEVEX.Machines.Slots.Config.SpinConfig(new BRITEVEX.Machines.Slots.Config.Dto.SpinConfig(), 60, 640);
            var free = new BRITEVEX.Machines.Slots.Config.SpinConfig(new BRITEVEX.Machines.Slots.Config.Dto.SpinConfig(), 60, 640);
            var sounds = new BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine.DummySoundModel();
            var component = new ScatterAnimation
            {
                GameEnvironment = new GameEnvironment
                {
                    GameStateMachine = machine,
                    SlotState = new SlotStateProvider(machine),
                    GameConfig = new GameConfig { RegularSpinConfig = regular, FreeSpinConfig = free },
                    RegularSpinSoundModel = sounds,
                    ActionPlanBuilder = planBuilder,
                },
            };
            // Init has to run before DoStart, so that the component is already attached to the
            // machine when the response arrives.
            component.Init();
            var response = new SpinResponseEx
            {
                IsScatter = true,
                FreeSpins = new FreeSpin(),
                WinLines = new List<Line> { new Line() },
                ViewReels = new List<List<int>> { new List<int> { 1, 2, 3 } },
            };
            // IsScatter is true, and the response carries one win line and one column of reels.
            machine.DoStart(response);

            // The scatter plan is only built when the transition animation begins; until then the
            // builder has recorded nothing.
            machine.StopToScatter.Animation.Begin();

            // Exactly one scatter plan is requested. Its lines and reels are the same objects as
            // in the response, not copies.
            var plan = Assert.Single(planBuilder.ScatterPlans);
            Assert.Same(response.WinLines, plan[0]);
            Assert.Same(response.ViewReels, plan[1]);
            // The regular spin config is the one used, even though the response also carries a
            // FreeSpin.
            Assert.Same(regular, plan[2]);
            Assert.Same(sounds, plan[3]);
        }

        /// <summary>
        /// Records only the paths it is given and ignores the type argument.
        /// </summary>
        private sealed class RecordingBuilder : IResourceBuilder
        {
            public readonly List<string> Built = new List<string>();

            public void Build<T>(string path)
            {
                Built.Add(path);
            }
        }

        [Fact]
        public void The_stand_mode_icon_model_loads_icons_and_sounds_from_the_stands_subfolders()
        {
            var builder = new ContainerBuilder();
            builder.RegisterType<StandModeIconModelComponent>();
            // The component is resolved through ComponentFactory from an Autofac container, which
            // registers only this type.
            var component = (IconModelComponent)new ComponentFactory(builder.Build()).Create(typeof(StandModeIconModelComponent));
            component.IconsPathMode = ScenePathMode.Deep;
            var resources = new RecordingBuilder();

            // IconsSubfolder is static and shared by all tests, so the finally block sets it back
            // to null even if Load throws.
            SYDENOR.Common.StandMode.IconsSubfolder = "stand_icons";
            try
            {
                component.Load(resources);
            }
            finally
            {
                SYDENOR.Common.StandMode.IconsSubfolder = null;
            }

            // Only the icons path is placed under the stand subfolder and uses the deep
            // icons/icons layout; the sounds path stays flat at the root.
            Assert.Equal(new[] { "stand_icons/icons/icons.object", "sounds.object" }, resources.Built);
        }

        /// <summary>
        /// Makes the protected OnInitialize callable from the test.
        /// </summary>
        private sealed class AnimIcons : AnimIconRenderObjectComponent
        {
            public AnimIcons(Game game) : base(game) { }

            public void Init()
            {
                OnInitialize();
            }
        }

        [Fact]
        public void The_animated_icons_layer_goes_into_the_anim_icons_holder_at_the_slots_start()
        {
            // The root has two children, looked up by id: "slot_start", which gives the position,
            // and "anim_icons_holder", which becomes the parent.
            var game = new Game(null);
            var root = new global::Evtero.Scene.SceneObject(game, null);
            var start = new global::Evtero.Scene.SceneObject(game, null) { Id = FastString.Make("slot_start") };
            start.Model.Position = new Vector2D(40, 120);
            var holder = new global::Evtero.Scene.SceneObject(game, null) { Id = FastString.Make("anim_icons_holder") };
            root.AddChild(start);
            root.AddChild(holder);
            var component = new AnimIcons(game) { GameEnvironment = new GameEnvironment { RootScene = root } };

            component.Init();

            // Initialization stores the new IconsSceneObject layer on the environment.
            var layer = Assert.IsType<ReelsEngine.ReelsSceneObjects.IconsSceneObject>(component.GameEnvironment.AnimIconRenderObject);
            Assert.Same(holder, layer.SceneParent);
            // The layer takes the position of slot_start, (40, 120), while its parent is the
            // holder.
            Assert.Equal(new Vector2D(40, 120), layer.Model.Position);
        }
    }
}
