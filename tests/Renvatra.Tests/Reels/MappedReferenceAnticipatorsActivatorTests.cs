using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;
using BRITEVEX.Machines.Slots.Games.Common;
using Evtero;
using Evtero.Fsm;
using Evtero.Scene;
using Evtero.Scene.V3;
using ReelsEngine;
using Renvatra.Tests.EvteroNodes;
using Xunit;

namespace Renvatra.Tests.Reels
{
    // MappedReferenceAnticipatorsActivator shows an icon's anticipation through the anticipator (a V3 control node) of the
    // icon it is mapped to, placed over the reel, and stops only what it started: a stop for an icon it never started
    // leaves the anticipator running; the stop of a started one takes it off the reels and back to its default state.
    public class MappedReferenceAnticipatorsActivatorTests
    {
        private sealed class Config : IReelsConfig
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

        private readonly StateMachine _machine = new StateMachine(null);
        private readonly BaseState _idle = new BaseState { Id = "default" };
        private readonly BaseState _show = new BaseState { Id = "show" };
        private readonly ControlNode _anticipator;
        private readonly ReferenceAnticipatorsRenderObject _render = new ReferenceAnticipatorsRenderObject(null);
        private readonly MappedReferenceAnticipatorsActivator _activator;

        public MappedReferenceAnticipatorsActivatorTests()
        {
            _machine.AddState(_idle);
            _machine.AddState(_show);
            _machine.AddTransition(new ParamEventTransition(_show, "show"));
            _machine.AddTransition(new ParamEventTransition(_idle, "default"));
            _anticipator = new ControlNode(null) { StateMachine = _machine };
            _machine.Start();
            new SceneObject(null).AddChild((SceneObject)_anticipator);
            var engine = new ReelEngine(new NodeTestGame().Game, null, null, null, new Config(), null);
            engine.Initialize();
            _activator = new MappedReferenceAnticipatorsActivator(new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(5, 2) },
                new Dictionary<int, ControlNode> { { 2, _anticipator } }, new AnimationNameConvention(), _render, new Vector2D(10, 0)) { Engine = engine };
        }

        [Fact]
        public void A_mapped_icon_places_the_anticipator_of_the_icon_it_maps_to_and_only_its_own_stop_takes_it_off()
        {
            _activator.Start(new ReelActivatorParameters(1, 0, 5));
            var shown = Assert.Single(_render.Anticipators);
            Assert.Equal(1, shown.Reel);
            Assert.Equal(new Vector2D(110, 0), shown.Position);
            _anticipator.PostStateMachineEvent("show");

            _activator.Stop(new ReelActivatorParameters(1, 0, 7));
            Assert.Single(_render.Anticipators);

            _activator.Stop(new ReelActivatorParameters(1, 0, 5));
            Assert.Empty(_render.Anticipators);
            Assert.Same(_idle, _machine.GetActiveStates()[0]);
        }

        // A V3 anticipator stands in the base's list as its host scene object: the show event and the duration are the node's.
        [Fact]
        public void A_started_anticipator_plays_its_show_state_and_gives_its_duration()
        {
            _activator.Start(new ReelActivatorParameters(1, 0, 5));

            Assert.Same(_show, _machine.GetActiveStates()[0]);
            Assert.Equal(0f, _activator.AnimationDuration(new ReelActivatorParameters(1, 0, 5)));
        }
    }
}
