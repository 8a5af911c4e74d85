using Evtero.Actions;
using Evtero.Scene;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame336
{
    /// <summary>
    /// StarsRound's sequence steps in extension form. Move stands here, in the mini game's own namespace, and not on
    /// NewMinigameEngine.Helpers.Act: there it would take the calls of Evtero.Ext.ActionHelpers.Move (which starts the move)
    /// in every file importing both, and hand back an action nobody starts.
    /// </summary>
    internal static class SequenceExtensions
    {
        /// <summary>An action moving the object onto <paramref name="to"/>'s place over <paramref name="duration"/> ms (from <paramref name="from"/>'s when given).</summary>
        public static AbstractIntervalAction Move(this SceneObject obj, SceneObject to, int duration = 0, SceneObject from = null)
        {
            return Act.Move(obj, to, duration, from);
        }
    }
}
