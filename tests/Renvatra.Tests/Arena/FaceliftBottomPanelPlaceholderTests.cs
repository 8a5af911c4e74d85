using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Fsm;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Arena.Panels.Bottom;
using BRITEVEX.Arena.Panels.UI;
using Xunit;

namespace Renvatra.Tests.Arena
{
    public class FaceliftBottomPanelPlaceholderTests
    {
        private class Pulse : IFramePulse
        {
            public event Action<float> FramePulsate;

            public void Frame(float milliseconds)
            {
                FramePulsate?.Invoke(milliseconds);
            }
        }

        private static ContainerNode Container(string id, params AbstractNode[] children)
        {
            var node = new ContainerNode(null) { Id = id };
            foreach (var child in children)
                node.AddChild(child);
            return node;
        }

        private static T Node<T>(T node, string id, params AbstractNode[] children) where T : ContainerNode
        {
            node.Id = id;
            foreach (var child in children)
                node.AddChild(child);
            return node;
        }

        private static BitmapTextNode Text(string id) => new BitmapTextNode(null) { Id = id };

        [Fact]
        public void TheScoreboardPlaceholderSlidesUpAndCollapsesThroughItsStates()
        {
            var pulse = new Pulse();
            var machine = new StateMachine(pulse);
            machine.AddState(new BaseState { Id = "default" });
            var show = new BaseState { Id = "Show", EnterAction = new EmptyAction(300) };
            var hide = new BaseState { Id = "Hide", EnterAction = new EmptyAction(300) };
            machine.AddState(show);
            machine.AddState(hide);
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
            var panel = new FaceliftBottomPanel(root, null, null);
            var states = new List<ScoreboardPlaceholderState>();
            panel.PlaceholderStateChanged += (previous, current) => states.Add(current);

            var opening = panel.TogglePlaceholder();
            Assert.Equal(ScoreboardPlaceholderState.Showing, panel.BottomPlaceholderState);
            pulse.Frame(300);
            Assert.True(opening.IsCompletedSuccessfully);
            Assert.Equal(ScoreboardPlaceholderState.Shown, panel.BottomPlaceholderState);

            panel.Collapse();
            Assert.Equal(ScoreboardPlaceholderState.Hiding, panel.BottomPlaceholderState);
            pulse.Frame(300);

            Assert.Equal(ScoreboardPlaceholderState.Hidden, panel.BottomPlaceholderState);
            Assert.Equal(new[]
            {
                ScoreboardPlaceholderState.Showing, ScoreboardPlaceholderState.Shown,
                ScoreboardPlaceholderState.Hiding, ScoreboardPlaceholderState.Hidden
            }, states);
        }
    }
}
