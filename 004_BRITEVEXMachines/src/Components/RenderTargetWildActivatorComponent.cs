/*
 * Looks up the render_iconWild object and one render_icon_N object per slot column, unless
 * TryInitializeNodes reports success. It then stores the activator returned by the overridable
 * CreateWildActivator in the environment.
 */
using SYDENOR.Common.Controllers.Infra;
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components.DynamicBonus;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
    partial class RenderTargetWildActivatorComponent : WildActivatorComponent
    {
        protected override void OnInitialize()
        {
            if (TryInitializeNodes()) return;
            var arrow = GameEnvironment.RootScene.FindById<SceneObject>("render_iconWild");
            var arrows = new SceneObject[Params.SlotColumns];
            for (int i = 0; i < Params.SlotColumns; i++)
            {
                arrows[i] = GameEnvironment.RootScene.FindById<SceneObject>(string.Format("render_icon_{0}", i));
            }
            GameEnvironment.WildActivator = CreateWildActivator(arrow, arrows);
        }

        /// <summary>
        /// Subclasses can override this to return another activator built from the same render
        /// object and per-column icons.
        /// </summary>
        protected virtual IReelAnimationActivator CreateWildActivator(SceneObject renderer, SceneObject[] wilds)
        {
            return new RenderTargetWildActivator(renderer, wilds);
        }
    }
}
