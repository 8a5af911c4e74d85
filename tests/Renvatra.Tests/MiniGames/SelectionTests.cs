/*
 * Exercises Selection, the engine's pick over a list of touchable scene objects. SelectionResult
 * returns a task that completes when one item gets a touch-up, and the task carries that item's
 * index in the list and the object itself. The first test asks for the task before the touch and
 * also checks what happens to the items. The second test lets go first, so the pick must be kept
 * until it is asked for.
 */
using System.Linq;
using Evtero;
using Evtero.Input;
using Evtero.Scene;
using NewMinigameEngine.Selections;
using Xunit;

namespace Renvatra.Tests.MiniGames
{
    // The new mini-game engine's pick: the item the player lets go of is the selection's result (its index and object);
    // it leaves the pickable items and takes no more touches.
    public class SelectionTests
    {
        [Fact]
        public void TheItemLetGoOfIsThePickAndLeavesThePickableItems()
        {
            var game = new Game(new TestPlatform());
            var items = Enumerable.Range(0, 3).Select(i => new SceneObject(game, null) { IsTouchable = true }).ToList();
            var selection = new Selection(items);
            // One finger touch at a fixed point is used as both arguments of every DoTouchUp call
            // in these tests.
            var touch = new Touch(TouchDeviceType.Finger, true, 1, new Point(5, 5), 0);

            var pick = selection.SelectionResult();
            Assert.False(pick.IsCompleted);
            items[1].DoTouchUp(touch, touch);

            Assert.True(pick.IsCompleted);
            Assert.Equal(1, pick.Result.SelectedIndex);
            Assert.Same(items[1], pick.Result.SelectedObject);
            Assert.False(items[1].IsTouchable);
            Assert.Equal(new[] { items[0], items[2] }, selection.Unselected);
        }

        [Fact]
        public void AnItemLetGoOfBeforeThePickIsAskedForIsThePick()
        {
            var game = new Game(new TestPlatform());
            var items = Enumerable.Range(0, 3).Select(i => new SceneObject(game, null) { IsTouchable = true }).ToList();
            var selection = new Selection(items);
            var touch = new Touch(TouchDeviceType.Finger, true, 1, new Point(5, 5), 0);

            items[2].DoTouchUp(touch, touch);
            var pick = selection.SelectionResult();

            Assert.True(pick.IsCompleted);
            Assert.Equal(2, pick.Result.SelectedIndex);
            Assert.Same(items[2], pick.Result.SelectedObject);
        }
    }
}
