/*
 * Finds the shared wild render object and four per-reel render objects in the root scene. It then
 * installs a BloodyWinsWildActivator built from them as the game environment's wild activator.
 */
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Scene;
using Evtero.Entities;
using Evtero.Execution;
using Evtero.Execution.Actions;
using Evtero.Logging;

using ReelsEngine;

using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game43
{
    class BloodyWinsWildActivatorComponent : WildActivatorComponent
    {
        private const int WildCount = 4;

        protected override void OnInitialize()
        {
            var render = GameEnvironment.RootScene.FindById<SceneObject>("render_iconWild");
            var reels = new SceneObject[WildCount];
            for (int i = 0; i < WildCount; i++)
            {
                // Looks up ids render_icon_0 through render_icon_3. A missing id leaves whatever
                // FindById returns in that slot.
                reels[i] = GameEnvironment.RootScene.FindById<SceneObject>(string.Format("render_icon_{0}", i));
            }

            GameEnvironment.WildActivator = new BloodyWinsWildActivator(render, reels, GameEnvironment);
        }
    }
}
