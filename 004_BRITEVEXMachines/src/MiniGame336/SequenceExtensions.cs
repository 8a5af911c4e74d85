/*
 * Extension that lets a scene object build its own move action toward another object, passing the
 * optional duration and start object on to the helper.
 */
using Evtero.Scene;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame336
{
    internal static class SequenceExtensions
    {
        public static AbstractIntervalAction Move(this SceneObject obj, SceneObject to, int duration = 0, SceneObject from = null)
        {
            return Act.Move(obj, to, duration, from);
        }
    }
}
