/*
 * Looks up the render_iconWild object and four render_icon_N objects in the root scene. It hands
 * them, with the environment, to a new HippieHippoWildActivator stored in
 * GameEnvironment.WildActivator.
 */
using SYDENOR.Common.Controllers.Infra;
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.DynamicBonus;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game263
{
    class HippieHippoWildActivatorComponent : WildActivatorComponent
    {
        /// <summary>
        /// Fixed number of render_icon_N objects looked up, indexed 0 to 3, independent of the slot
        /// column count.
        /// </summary>
        private const int WildCount = 4;
        
        protected override void OnInitialize()
        {
            var arrow = GameEnvironment.RootScene.FindById<SceneObject>("render_iconWild");
            var icons = new SceneObject[WildCount];
            for (var i = 0; i < WildCount; ++i)
            {
                icons[i] = GameEnvironment.RootScene.FindById<SceneObject>(string.Format("render_icon_{0}", i));
            }
            GameEnvironment.WildActivator = new HippieHippoWildActivator(arrow, icons, GameEnvironment);
        }
    }
}
