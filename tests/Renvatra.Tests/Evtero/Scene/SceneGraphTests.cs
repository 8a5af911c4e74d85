/*
 * Exercises the V3 scene graph. It covers hit testing of taps through a scaled, moved parent,
 * touch handling of buttons and check boxes, child order and lookup by id, a state machine's life
 * tied to the tree, and linear layout. Touches go to the root as a TouchEvent and then an UpEvent.
 * Each test reads the outcome through click handlers, flags, lists or positions. Nodes are built
 * with a null game, which these tests expect to be enough for the paths they cover.
 */
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Fsm;
using Evtero.Input;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using Evtero.Scene.V3.Widgets;
using Xunit;

namespace Renvatra.Tests.Evtero.Scene
{
    public class SceneGraphTests
    {
        private static Touch At(int x, int y)
        {
            // Builds a finger touch at the given point, with the same fixed other arguments each
            // time, so a down and an up at one point match.
            return new Touch(TouchDeviceType.Finger, true, 1, new Point(x, y), 0);
        }

        private static ButtonNode Button(string id, int x, int y)
        {
            // Each button covers 100 by 50 local units from its position.
            var button = new ButtonNode(null) { Id = id, BoundingRect = new Rectangle(0, 0, 100, 50) };
            button.TransformModel.Position = new Vector2D(x, y);
            return button;
        }

        private static void Tap(AbstractNode root, int x, int y)
        {
            // A tap is a down followed by an up at the same point, both sent through the root.
            root.SendEvent(new TouchEvent(At(x, y)));
            root.SendEvent(new UpEvent(At(x, y), At(x, y)));
        }

        [Fact]
        public void A_tap_clicks_the_button_under_it_and_skips_a_hidden_one_on_top()
        {
            var root = new ContainerNode(null);
            var panel = new ContainerNode(null);
            panel.TransformModel.Position = new Vector2D(200, 100);
            panel.TransformModel.Scale = new Vector2D(2, 2);
            var left = Button("left", 0, 0);
            var right = Button("right", 150, 0);
            // Sits exactly on right with a higher DrawOrder, but it is Hidden, so a tap there must
            // reach right.
            var hidden = Button("hidden", 150, 0);
            hidden.DrawOrder = 10;
            hidden.Hidden = true;
            root.AddChild(panel);
            panel.AddChild(left);
            panel.AddChild(right);
            panel.AddChild(hidden);
            string clicked = null;
            foreach (var b in new[] { left, right, hidden })
            {
                var id = b.Id.ToString();
                b.Clicked += () => clicked = id;
            }

            // right button: world x from 200 + 150*2 = 500 to 700, y from 100 to 200
            Tap(root, 520, 150);
            Assert.Equal("right", clicked);

            clicked = null;
            // World x 450 falls between left, which spans 200 to 400 (200 + 0 * 2, then 100 * 2
            // wide), and right, which starts at 500.
            Tap(root, 450, 150); // between the two buttons
            Assert.Null(clicked);
        }

        [Fact]
        public void A_touch_released_outside_or_on_a_disabled_button_does_not_click()
        {
            var root = new ContainerNode(null);
            var button = Button("ok", 0, 0);
            root.AddChild(button);
            int clicks = 0;
            button.Clicked += () => clicks++;

            root.SendEvent(new TouchEvent(At(10, 10)));
            // A press inside the button marks it as checked while it is held.
            Assert.True(button.Checked);
            // The release at 300, 300 lies outside the 100 by 50 rect, so the press ends without a
            // click.
            root.SendEvent(new UpEvent(At(10, 10), At(300, 300)));
            Assert.False(button.Checked);

            // A disabled button is expected to ignore a full tap, so clicks stays 0.
            button.Disabled = true;
            Tap(root, 10, 10);

            Assert.Equal(0, clicks);
        }

        [Fact]
        public void A_check_box_keeps_its_state_between_touches_and_toggles_on_each_click()
        {
            var root = new ContainerNode(null);
            var box = new CheckBoxNode(null) { BoundingRect = new Rectangle(0, 0, 40, 40) };
            root.AddChild(box);
            var states = new System.Collections.Generic.List<int>();
            box.StateChanged += states.Add;

            root.SendEvent(new TouchEvent(At(5, 5)));
            // The box toggles only on release, so the press alone leaves it unchecked.
            Assert.False(box.Checked);
            root.SendEvent(new UpEvent(At(5, 5), At(5, 5)));
            Assert.True(box.Checked);
            Tap(root, 5, 5);

            Assert.False(box.Checked);
            // StateChanged reported 1 after the first click and 0 after the second.
            Assert.Equal(new[] { 1, 0 }, states);
        }

        [Fact]
        public void Children_keep_draw_order_and_are_found_by_id()
        {
            var root = new ContainerNode(null);
            var a = new ContainerNode(null) { Id = "a", DrawOrder = 5 };
            var b = new ControlNode(null) { Id = "b", DrawOrder = 1 };
            var c = new ControlNode(null) { Id = "c", DrawOrder = 5 };
            root.AddChild(a);
            root.AddChild(b);
            root.AddChild(c);
            var deep = new BitmapTextNodeStandIn();
            a.AddChild(deep);

            // Children are ordered by DrawOrder, and equal values keep the order they were added
            // in, so a stays ahead of c.
            Assert.Equal(new[] { "b", "a", "c" }, root.Children.Select(n => n.Id.ToString()));
            // Changing DrawOrder after the node was added sorts the children again.
            b.DrawOrder = 9;
            Assert.Equal(new[] { "a", "c", "b" }, root.Children.Select(n => n.Id.ToString()));
            Assert.Same(c, root.FindById<ControlNode>("c"));
            // a is a ContainerNode rather than a ControlNode, so the typed lookup finds nothing.
            Assert.Null(root.FindById<ControlNode>("a"));
            // The breadth-first search goes below the direct children to reach the grandchild.
            Assert.Same(deep, root.BfSearch<AbstractNode>("deep"));

            // Removing a clears its Parent and takes its whole subtree out of later lookups.
            root.RemoveChild(a);
            Assert.Null(a.Parent);
            Assert.Null(root.FindById<AbstractNode>("deep"));
        }

        private class BitmapTextNodeStandIn : AbstractNode
        {
            public BitmapTextNodeStandIn() : base(null) { Id = "deep"; }
        }

        private class Pulse : IFramePulse
        {
            /// <summary>
            /// A pulse that never fires. This test checks only the start and stop of the machine,
            /// not any timed action.
            /// </summary>
            public event System.Action<float> FramePulsate { add { } remove { } }
        }

        [Fact]
        public void A_control_runs_its_state_machine_while_it_is_in_an_initialized_tree()
        {
            var machine = new StateMachine(new Pulse());
            var idle = new BaseState { Id = "default" };
            machine.AddState(idle);
            machine.AddState(new BaseState { Id = "show", EnterAction = new EmptyAction(250) });
            var root = new ContainerNode(null);
            var control = new ControlNode(null) { StateMachine = machine };
            root.AddChild(control);

            // Initializing the tree is expected to start the control's machine and enter the state
            // with Id default.
            root.Initialize();
            Assert.True(machine.IsRunning);
            Assert.True(idle.IsActive);

            // Leaving the tree is expected to stop the machine.
            root.RemoveChild(control);
            Assert.False(machine.IsRunning);
        }

        [Fact]
        public void A_linear_layout_places_visible_children_in_a_row()
        {
            var row = new LinearLayoutGroupNode(null) { Spacing = 10 };
            var first = new ContainerNode(null) { BoundingRect = new Rectangle(0, 0, 40, 20) };
            var skipped = new ContainerNode(null) { BoundingRect = new Rectangle(0, 0, 99, 99), Hidden = true };
            var second = new ContainerNode(null) { BoundingRect = new Rectangle(0, 0, 30, 30) };
            second.TransformModel.Scale = new Vector2D(2, 2);
            var third = new ContainerNode(null) { BoundingRect = new Rectangle(0, 0, 5, 5) };
            row.AddChild(first);
            row.AddChild(skipped);
            row.AddChild(second);
            row.AddChild(third);

            // Hidden children are skipped. first sits at 0 and is 40 wide. second sits at 40 + 10
            // = 50 and is 30 * 2 = 60 wide when scaled. third sits at 50 + 60 + 10 = 120 and is 5
            // wide. The row is therefore 125 wide and as tall as its tallest child, 60.
            row.Arrange();

            Assert.Equal(0f, first.TransformModel.Position.X);
            Assert.Equal(50f, second.TransformModel.Position.X);
            Assert.Equal(120f, third.TransformModel.Position.X);
            Assert.Equal(new Rectangle(0, 0, 125, 60), row.BoundingRect);
        }
    }
}
