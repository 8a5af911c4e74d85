/*
 * Builds the game's wild activator at initialization from the scene's wild render object and one
 * render object per configured wild icon, then stores it on the game environment.
 */
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game309
{
    internal class LilGenieWildActivatorComponent : WildActivatorComponent
    {
        protected override void OnInitialize()
        {
            var wildCount = Params.WildIcons.Count;

            var wild = GameEnvironment.RootScene.FindById<SceneObject>("render_iconWild");
            var icons = new SceneObject[wildCount];

            // One object is looked up per entry in Params.WildIcons, by position; for example,
            // three wild icons give render_icon_0, render_icon_1 and render_icon_2.
            for (var i = 0; i < wildCount; i++)
            {
                var icon = GameEnvironment.RootScene.FindById<SceneObject>(string.Format("render_icon_{0}", i));
                icons[i] = icon;
            }

            GameEnvironment.WildActivator = new LilGenieWildActivator(wild, icons, GameEnvironment.IconModel);
        }
    }
}
