using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.UI;
using Xunit;

namespace Renvatra.Tests.Machines
{
    public class TickableObjectTests
    {
        private sealed class TickCounter : SceneObject
        {
            public int Ticks;
            public TickCounter(Game game) : base(game, null) { }
            protected override void UpdateSelf(GameTime time) { Ticks++; }
        }

        // The slot hangs its sounds and panels on the tickable object so they keep ticking in the game's frames
        // while the reel scene is stopped; SlotController turns it off while the scene runs and disposes it at the end.
        [Fact]
        public void Tickable_object_ticks_its_children_in_game_frames_while_active_and_not_after_dispose()
        {
            var platform = new TestPlatform();
            var game = new Game(platform);
            var tickable = new TickableObject(game);
            var sound = new TickCounter(game);
            tickable.AddChild(sound);
            game.Run();

            platform.FrameWindow.Frame();
            Assert.Equal(1, sound.Ticks);

            tickable.Active = false;
            platform.FrameWindow.Frame();
            Assert.Equal(1, sound.Ticks);

            tickable.Active = true;
            platform.FrameWindow.Frame();
            Assert.Equal(2, sound.Ticks);

            tickable.Dispose();
            Assert.DoesNotContain(tickable, game.Components.All);
            platform.FrameWindow.Frame();
            Assert.Equal(2, sound.Ticks);
        }
    }
}
