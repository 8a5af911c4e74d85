/*
 * Scales a move duration linearly with the world distance between two scene objects, so a distance
 * of 1287 takes 2000.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame264.Rounds
{
    using Evtero;
    using Evtero.Scene;
    using System;

    public static class CalcHelper
    {
        private const int GhostDistance = 1287;
        private const int GhostMoveDuration = 2000;

        public static Int32 CalcDuration(SceneObject from, SceneObject to)
        {
            var distance = Vector2D.Distance(from.Model.WorldPosition, to.Model.WorldPosition);
            // For example, a distance of 643.5 gives 643.5 × 2000 / 1287 = 1000.
            return (int)Math.Round(distance * GhostMoveDuration / GhostDistance, 0);
        }
    }
}
