/*
 * Flies a text object from one scene object to another. The flyer is placed at the source's world
 * position and switched to "anim". It then moves and scales at the same time over a time set by
 * distance, and is finally reset. There are two flyers: SetText writes the same amount on both,
 * free spins scale to 0.7 and picks to 0.9.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.MiniGame341.FreeSpinGame.Rounds
{
    public class FlyManager
    {
        private readonly SceneObject _freeSpinsFly;
        private readonly SceneObject _picksFly;

        public FlyManager(SceneObject freeSpinsFly, SceneObject picksFly)
        {
            _freeSpinsFly = freeSpinsFly;
            _picksFly = picksFly;
        }

        public void SetText(int amount)
        {
            TextHelpers.ChangeText(_freeSpinsFly, amount);
            TextHelpers.ChangeText(_picksFly, amount);
        }

        public Task DoFlyFreeSpins(SceneObject from, SceneObject to)
        {
            return DoFly(from, to, _freeSpinsFly, 0.7f);
        }

        public Task DoFlyPicks(SceneObject from, SceneObject to)
        {
            return DoFly(from, to, _picksFly, 0.9f);
        }

        private async Task DoFly(SceneObject from, SceneObject to, SceneObject flyer, float scale)
        {
            flyer.Model.Position = from.Model.WorldPosition;
            flyer.ToState("anim");
            var flyDuration = GetFlyDuration(from, to);

            await Task.WhenAll(flyer.MoveAsync(to, flyDuration, null), 
                flyer.ScaleToAsync(new Vector2D(scale, scale), flyDuration));

            // Resetting state, scale and position after the awaited animation lets the same flyer
            // start the next fly from its default setup.
            flyer.ToState("default");
            flyer.Model.Scale = new Vector2D(1, 1);
            flyer.Model.Position = Vector2D.Zero;
        }

        private int GetFlyDuration(SceneObject from, SceneObject to)
        {
            var distance = Vector2D.Distance(from.Model.WorldPosition, to.Model.WorldPosition);
            // The duration grows with distance at a rate of 1000 per 1200 units, rounded to an
            // integer; for example, a distance of 600 gives 500.
            return (int)Math.Round(distance * 1000 / 1200, 0);
        }
    }
}
