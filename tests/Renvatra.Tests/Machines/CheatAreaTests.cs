/*
 * Tests CheatArea placed under an icons holder at (100, 50) by sending touch events to the holder.
 * Each reel is 80 wide, so an x of 100 + k × 80 + 10 lands on reel k.
 */
using BRITEVEX.Machines.UI.Controls;
using BRITEVEX.Shared.API.Model.Game;
using Evtero;
using Evtero.Events;
using Evtero.Input;
using Evtero.Scene;
using Xunit;

namespace Renvatra.Tests.Machines
{
    public class CheatAreaTests
    {
        // Reels of 80x300 whose holder stands at (100, 50).
        private static SceneObject ReelsWithCheatArea(int reelCount, out CheatArea area)
        {
            var platform = new TestPlatform();
            var game = new Game(platform);
            var iconsHolder = new SceneObject(game);
            iconsHolder.Model.Position = new Vector2D(100, 50);
            area = new CheatArea(game, new Size(80, 300), reelCount);
            iconsHolder.AddChild(area);
            game.AddComponent(iconsHolder);
            game.Run();
            platform.FrameWindow.Frame();
            return iconsHolder;
        }

        /// <summary>
        /// A finger touch at the given point; every other argument is the same for each touch.
        /// </summary>
        private static Touch At(int x, int y)
        {
            return new Touch(TouchDeviceType.Finger, true, 1, new Point(x, y), 0);
        }

        [Fact]
        public void A_vertical_swipe_over_a_reel_spins_and_picks_that_reels_cheat_a_sideways_one_or_a_tap_does_not()
        {
            var holder = ReelsWithCheatArea(5, out var area);
            int swipes = 0;
            area.Swipe += () => swipes++;

            // x = 270 is on reel 2 of 5. A downward swipe there raises Swipe and picks Scatter.
            holder.SendEvent(new SwipeEvent(At(100 + 2 * 80 + 10, 100), SwipeDirection.Down));
            Assert.Equal(1, swipes);
            Assert.Equal(SpinCheat.Scatter, area.Cheat);

            // The cheat is reset to Default, so the expected None below comes from the events that
            // follow.
            area.Cheat = SpinCheat.Default;
            var sideways = new SwipeEvent(At(110, 100), SwipeDirection.Left);
            holder.SendEvent(sideways);
            var tap = new TouchEvent(At(110, 100));
            holder.SendEvent(tap);
            // x = 510 is reel 5, past the five reels, so this swipe is not counted.
            holder.SendEvent(new SwipeEvent(At(100 + 5 * 80 + 10, 100), SwipeDirection.Up));

            Assert.Equal(1, swipes);
            Assert.Equal(SpinCheat.None, area.Cheat);
            // Neither the sideways swipe on reel 0 nor the tap is accepted.
            Assert.False(sideways.IsAccepted);
            Assert.False(tap.IsAccepted);
        }

        [Fact]
        public void A_long_touch_raises_the_custom_cheat_only_over_the_device_reel()
        {
            var holder = ReelsWithCheatArea(3, out var area);
            int longTouches = 0;
            area.LongTouch += () => longTouches++;

            // With three reels, only reel 2 raises LongTouch; reel 0 does not.
            holder.SendEvent(new LongTouchEvent(At(110, 100)));
            Assert.Equal(0, longTouches);
            holder.SendEvent(new LongTouchEvent(At(100 + 2 * 80 + 10, 100)));
            Assert.Equal(1, longTouches);
        }
    }
}
