/*
 * Mixes the older SceneObject tree and the V3 node tree in both directions and checks that a
 * member of one tree is updated, drawn in draw order, hit-tested and removed inside the other.
 * Each test builds a small tree on a NodeTestGame, adds the root as a game component and drives
 * one frame by hand. Drawing is recorded as ids in a shared list, and touches are counted on the
 * objects. The sound tests convert a player node and an older sound object into each other and
 * follow the state of the one player behind them.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.AudioPlayers;
using Evtero.Components;
using Evtero.Events;
using Evtero.Graphics;
using Evtero.Input;
using Evtero.Scene;
using Evtero.Scene.V3;
using Renvatra.Tests.EvteroNodes;
using Xunit;

namespace Renvatra.Tests.EvteroBridge
{
    public class SceneGenerationsBridgeTests
    {
        /// <summary>
        /// Records its id when drawn, so the test can read the draw order from the shared list.
        /// </summary>
        private sealed class DrawnSceneObject : SceneObject
        {
            private readonly List<string> _drawn;

            public DrawnSceneObject(Game game, string id, List<string> drawn) : base(game)
            {
                Id = id;
                _drawn = drawn;
            }

            /// <summary>
            /// Returns false after recording, so the test relies only on the recorded id.
            /// </summary>
            protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
            {
                _drawn.Add(Id.ToString());
                return false;
            }
        }

        /// <summary>
        /// Records its id when drawn and counts the touches that land inside its 10 by 10 bounds.
        /// </summary>
        private sealed class TouchNode : AbstractNode
        {
            private readonly List<string> _drawn;

            public TouchNode(Game game, string id, List<string> drawn) : base(game)
            {
                Id = id;
                _drawn = drawn;
                BoundingRect = new Rectangle(0, 0, 10, 10);
            }

            public int Touches;

            public override void Draw(RenderContext renderContext)
            {
                _drawn.Add(Id.ToString());
            }

            /// <summary>
            /// Only a touch inside the bounds is counted and accepted, and the event is accepted
            /// only when it is counted.
            /// </summary>
            public override void DispatchEvent(Event e)
            {
                var touch = e as TouchEvent;
                if (touch != null && IsInPoint(touch.Touch.Location))
                {
                    Touches++;
                    e.Accept();
                }
            }
        }

        /// <summary>
        /// A player with nothing to rewind, so its state changes come only from the base class.
        /// </summary>
        private sealed class TestPlayer : AbstractPlayer
        {
            protected override void Rewind()
            {
            }
        }

        /// <summary>
        /// Hands out one fixed player, so the test can check that the converted node uses that same
        /// instance.
        /// </summary>
        private sealed class SceneSound : BaseSoundSceneObject
        {
            public readonly TestPlayer OwnPlayer = new TestPlayer();

            public SceneSound(Game game) : base(game, null, ComponentLifeMode.Scene)
            {
            }

            protected override AbstractPlayer CreatePlayer(string soundName)
            {
                return OwnPlayer;
            }
        }

        /// <summary>
        /// Builds a finger touch at the given screen point, to be sent into a tree by SendEvent.
        /// </summary>
        private static TouchEvent TouchAt(int x, int y)
        {
            return new TouchEvent(new Touch(TouchDeviceType.Finger, true, 1, new Point(x, y), 0));
        }

        [Fact]
        public void A_scene_object_in_a_V3_tree_is_updated_drawn_in_order_and_hit_tested_under_its_node_and_leaves_with_it()
        {
            var host = new NodeTestGame();
            var drawn = new List<string>();
            var root = new ContainerNode(host.Game);
            // Offsets everything below the root by (100, 50).
            root.TransformModel.Position = new Vector2D(100, 50);
            // Hidden, so front is never drawn even though its draw order of 2 would place it last.
            root.AddChild(new TouchNode(host.Game, "front", drawn) { DrawOrder = 2, Hidden = true });
            var panel = new DrawnSceneObject(host.Game, "panel", drawn) { DrawOrder = 1, IsTouchable = true, TouchableArea = new Rectangle(0, 0, 10, 10) };
            panel.Model.Position = new Vector2D(20, 20);
            int touches = 0;
            panel.Touch += (o, t) => touches++;
            root.AddChild(panel);
            // The panel is added twice, yet the child count below stays at 3, so the repeated add
            // is ignored.
            root.AddChild(panel);
            root.AddChild(new TouchNode(host.Game, "back", drawn));
            host.Game.AddComponent(root);

            host.Frame();
            root.SendEvent(TouchAt(5, 5));
            // The panel sits at world (120, 70) with a 10 by 10 touch area, so (125, 75) lands on
            // it and (5, 5) does not.
            root.SendEvent(TouchAt(125, 75));

            Assert.Equal(3, root.Children.Count);
            // back keeps the default draw order and panel has order 1, so back is drawn first.
            Assert.Equal(new[] { "back", "panel" }, drawn);
            Assert.Equal(new Vector2D(120, 70), panel.Model.WorldPosition);
            Assert.Equal(1, touches);
            Assert.True(panel.IsInitialized);

            // Removing in Dispose mode also disposes the panel, not only detaches it.
            root.RemoveChild(panel, ComponentRemoveMode.Dispose);
            Assert.Equal(2, root.Children.Count);
            Assert.True(panel.IsDisposed);
        }

        [Fact]
        public void A_V3_node_in_a_scene_object_tree_and_the_canvas_of_a_scene_object_are_updated_drawn_and_hit_tested_there()
        {
            var host = new NodeTestGame();
            var drawn = new List<string>();
            var root = new SceneObject(host.Game);
            root.Model.Position = new Vector2D(100, 50);
            var button = new TouchNode(host.Game, "button", drawn);
            button.TransformModel.Position = new Vector2D(20, 20);
            root.AddChild(button);
            // A SceneObject converts to a ContainerNode, its canvas, which can hold V3 nodes.
            ContainerNode canvas = root;
            var onCanvas = new TouchNode(host.Game, "onCanvas", drawn) { DrawOrder = -1 };
            canvas.AddChild(onCanvas);
            canvas.DrawOrder = -1;
            host.Game.AddComponent(root);

            host.Frame();
            // The button sits at world (120, 70), so (125, 75) hits it, and (105, 55) falls on
            // onCanvas at the root origin (100, 50).
            root.SendEvent(TouchAt(125, 75));
            root.SendEvent(TouchAt(105, 55));

            Assert.Same(canvas, (ContainerNode)root);
            // Converting the same node to a SceneObject twice must give the same instance.
            Assert.Same((SceneObject)button, (SceneObject)button);
            // The canvas and onCanvas both have draw order -1, so onCanvas is drawn before the
            // button.
            Assert.Equal(new[] { "onCanvas", "button" }, drawn);
            Assert.Equal(1, button.Touches);
            Assert.Equal(1, onCanvas.Touches);
            Assert.True(button.IsInitialized);

            // A plain removal deinitializes the button but does not dispose it.
            root.RemoveChild(button);
            Assert.False(button.IsInitialized);
            root.Dispose();
            // The button was already removed, so disposing the root does not reach it, while
            // onCanvas, still on the canvas, is disposed.
            Assert.False(button.IsDisposed);
            Assert.True(onCanvas.IsDisposed);
        }
    
        [Fact]
        public void A_sound_node_taken_as_a_sound_scene_object_plays_and_stops_its_own_looping_player_and_hangs_in_an_old_tree_as_that_one_host()
        {
            var host = new NodeTestGame();
            var sound = new SoundPlayerNode(host.Game);
            // The node converted to an older sound object, taken before the node is put in a tree.
            BaseSoundSceneObject early = sound;
            var player = new TestPlayer { Looping = true };
            sound.Player = player;
            var root = new SceneObject(host.Game);
            root.AddChild(sound);
            host.Game.AddComponent(root);

            early.Play();
            Assert.Equal(PlayerState.Playing, player.State);
            Assert.True(player.Looping);
            // The node appears among the old tree's components as the same converted instance.
            Assert.Same(early, root.Components.All[0]);

            // Deinitializing the tree stops the player behind the converted object.
            root.Deinitialize();
            Assert.Equal(PlayerState.Stopped, player.State);
        }
    
        [Fact]
        public void An_older_sound_taken_as_a_sound_node_is_played_stopped_and_initialized_through_that_one_node()
        {
            var host = new NodeTestGame();
            var old = new SceneSound(host.Game);
            // The older sound converted to a node, so it can be added to a V3 tree.
            SoundPlayerNode node = old;
            var root = new ContainerNode(host.Game);
            root.AddChild(node);
            host.Game.AddComponent(root);

            ((SoundPlayerNode)old).Play();
            // Playing through the conversion starts the player, and the node reports the player
            // from CreatePlayer.
            Assert.Equal(PlayerState.Playing, node.State);
            Assert.Same(old.OwnPlayer, node.Player);

            root.RemoveChild(node);
            // Removing the node from the tree disposes that player and deinitializes the older
            // object.
            Assert.Equal(PlayerState.Disposed, old.OwnPlayer.State);
            Assert.False(old.IsInitialized);
        }
    }
}
