/*
 * Wraps one waypoint scene object, switching it between default, active and fade-out states and
 * showing its points value.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame337.Rounds
{
    public class WaypointItem
    {
        private readonly SceneObject _waypoint;

        public WaypointItem(SceneObject waypoint)
        {
            _waypoint = waypoint;
        }

        /// <summary>
        /// Active and fade-out return tasks so callers can await the animation; default is set
        /// without waiting.
        /// </summary>
        public Task ActiveState()
        {
            return _waypoint.ToStateAsync("active");
        }

        public void DefaultState()
        {
            _waypoint.ToState("default");
        }

        public Task FadeState()
        {
            return _waypoint.ToStateAsync("fade_out");
        }

        public void SetPoints(int points)
        {
            _waypoint.ChangeText(points);
        }
    }
}
