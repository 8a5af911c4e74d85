/*
 * Helpers for Game341 scene objects: reset every particle system under a root, fly a reusable
 * object from one pin to another, and restart sound objects. Flying moves the object only for the
 * length of the flight. It then restores the object's state and local position, so the same object
 * can fly again on the next pick.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2;
using Evtero.Scheduler;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public static class AmericanEagleExtensions
    {
        public static void ResetParticles(this SceneObject rootObject)
        {
            var pses = rootObject.FindByType<ParticleSceneObject>();
            foreach (var ps in pses)
            {
                ps.Reset();
            }
        }

        public static async Task Flying(this SceneObject obj, SceneObject from, SceneObject to, int duration, string defaultAnim, string visibleAnim)
        {
            var startPos = obj.Model.Position;

            // Model.Position is local, so the start pin's world position is converted into the
            // space of obj's parent.
            obj.Model.Position = obj.SceneParent.TransformWorldToLocal(from.Model.WorldPosition);

            obj.ToState(visibleAnim);

            await obj.MoveAsync(to, duration);

            obj.ToState(defaultAnim);

            obj.Model.Position = startPos;
        }

        public static void PlaySound(this SceneObject soundObj, string offState, string onState)
        {
            if (soundObj != null)
            {
                // Switching to the off state first makes a sound that is already playing start
                // again from the beginning.
                soundObj.ToState(offState);
                soundObj.ToState(onState);
            }
        }

        public static void PlaySound(this SceneObject soundObj)
        {
            soundObj.PlaySound("off", "play");
        }
    }
}
