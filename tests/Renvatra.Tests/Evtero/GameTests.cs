/*
 * Checks the Game loop driven by TestPlatform, whose FrameWindow.Frame raises one frame by hand
 * after Run. Each frame updates the enabled components in UpdateOrder and passes each one a
 * GameTime. Pause skips frames, a Dispose-mode remove disposes the component, ExecuteOnNextFrame
 * and GameTimer wait for the next frame, and a ManualFramePulse added to PulserPass beats only in
 * frames that added it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero;
using Evtero.Components;
using Xunit;

namespace Renvatra.Tests.Evtero
{
    public class GameTests
    {
        /// <summary>
        /// Logs its name and keeps every GameTime it receives, so tests can check both order and
        /// timing.
        /// </summary>
        private sealed class CountingComponent : GameComponent
        {
            private readonly List<string> _log;
            private readonly string _name;
            public readonly List<GameTime> Times = new List<GameTime>();

            public CountingComponent(Game game, List<string> log, string name) : base(game)
            {
                _log = log;
                _name = name;
            }

            public override void Update(GameTime time)
            {
                Times.Add(time);
                _log.Add(_name);
            }
        }

        [Fact]
        public void Each_frame_updates_the_enabled_components_in_update_order()
        {
            var platform = new TestPlatform();
            var game = new Game(platform);
            var log = new List<string>();
            var late = new CountingComponent(game, log, "late") { UpdateOrder = 5 };
            var early = new CountingComponent(game, log, "early") { UpdateOrder = -1 };
            // Never appears in the log, because Enabled is false, whatever its UpdateOrder.
            var off = new CountingComponent(game, log, "off") { Enabled = false };
            game.AddComponent(late);
            game.AddComponent(early);
            game.AddComponent(off);

            // Run initializes the components, but updates come only from the FrameWindow.Frame
            // calls below, since the log ends up with just four entries.
            game.Run();
            Assert.True(late.IsInitialized);
            platform.FrameWindow.Frame();
            platform.FrameWindow.Frame();

            Assert.Equal(new[] { "early", "late", "early", "late" }, log);
            // Frames count from 1, so the second update carries 2, and Game.TotalTime equals the
            // last time handed out.
            Assert.Equal(2, late.Times[1].Frame);
            Assert.True(late.Times[1].TotalTime >= late.Times[0].TotalTime);
            Assert.Equal(late.Times[1].TotalTime, game.TotalTime);
        }

        [Fact]
        public void A_paused_game_skips_frames_and_a_disposing_remove_disposes()
        {
            var platform = new TestPlatform();
            var game = new Game(platform);
            var log = new List<string>();
            var component = new CountingComponent(game, log, "c");
            game.AddComponent(component);
            game.Run();

            game.Pause();
            platform.FrameWindow.Frame();
            Assert.Empty(log);
            game.Resume();
            platform.FrameWindow.Frame();
            Assert.Single(log);

            // Dispose mode removes and disposes the component in one call, and the next frame adds
            // nothing to the log.
            game.RemoveComponent(component, ComponentRemoveMode.Dispose);
            Assert.True(component.IsDisposed);
            platform.FrameWindow.Frame();
            Assert.Single(log);
        }

        [Fact]
        public void Game_timer_waits_in_game_frames()
        {
            var platform = new TestPlatform();
            var game = new Game(platform);
            game.Run();
            bool ranOnNextFrame = false;
            game.ExecuteOnNextFrame(() => ranOnNextFrame = true);
            // A wait of 0 still does not complete immediately; it completes on the next frame
            // pulse, together with the queued action.
            Task wait = GameTimer.Wait(0, game.FramePulse);

            Assert.False(wait.IsCompleted);
            platform.FrameWindow.Frame();

            Assert.True(ranOnNextFrame);
            Assert.True(wait.IsCompleted);
        }

        private sealed class PulsingComponent : GameComponent
        {
            public readonly ManualFramePulse Pulse = new ManualFramePulse();
            public PulsingComponent(Game game) : base(game) { }

            /// <summary>
            /// Adding the pulse to PulserPass during an update is what makes it beat in that frame;
            /// once Enabled is false no update runs, so the second frame adds no beat.
            /// </summary>
            public override void Update(GameTime time)
            {
                Game.PulserPass.Add(Pulse);
            }
        }

        [Fact]
        public void A_manual_pulse_beats_only_in_frames_where_its_component_was_updated()
        {
            var platform = new TestPlatform();
            var game = new Game(platform);
            var component = new PulsingComponent(game);
            int beats = 0;
            component.Pulse.FramePulsate += ms => beats++;
            game.AddComponent(component);
            game.Run();

            platform.FrameWindow.Frame();
            component.Enabled = false;
            platform.FrameWindow.Frame();

            Assert.Equal(1, beats);
        }
    }
}
