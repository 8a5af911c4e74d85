/*
 * Sends animated draws of expanding wild ids to the wild icon model and leaves static and other
 * icons to the base renderer. The row is derived from the y position. The model picks the loop or
 * per-row expand wrapper by the action currently playing, and a loop wrapper's y is reduced by
 * whole rows.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Systems;

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds
{
    internal class ExpandingWildsUpdateRenderSystem : UpdateRenderSystem
    {
        private readonly InternalReelsConfig _config;
        private readonly ExpandingWildsIconModel _wildsIconModel;


        public ExpandingWildsUpdateRenderSystem(Engine entitiesEngine, InternalReelsConfig config, IIconModel iconModel,
            IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject)
            : base(entitiesEngine, config, iconModel, iconRenderObject, animIconRenderObject)
        {
            _config = config;
            // Checked here so later lookups through _wildsIconModel rely on a valid cast.
            if (!(iconModel is ExpandingWildsIconModel))
                throw new Exception("ExpandingWildsUpdateRenderSystem accepts only ExpandingWildsIconModel or derived models");

            _wildsIconModel = (ExpandingWildsIconModel) iconModel;
        }


        protected override IconsInfo GetIconInfo(int reel, int drawId, Vector2D drawablePosition, bool animated, AbstractIntervalAction currentAction = null)
        {
            // Wilds missing from ExpandingWilds got no wrappers, so they stay on the base path.
            if (!animated || !_wildsIconModel.ExpandingWilds.Contains(drawId))
                return base.GetIconInfo(reel, drawId, drawablePosition, animated, currentAction);

            return GetWildIconInfo(drawId, drawablePosition, currentAction);
        }


        private IconsInfo GetWildIconInfo(int drawId, Vector2D drawablePosition, AbstractIntervalAction currentAction)
        {
            bool isLoop;

            // With a symbol height of 100 and y 205, the row is Math.Round(2.05) = 2.
            var drawableLine = (int) Math.Round(drawablePosition.Y / _config.SymbolSize.Y);
            var icon = _wildsIconModel.Icon(drawId, drawableLine, currentAction, out isLoop);

            // Continuing that example, a loop icon gets y 205 - 200 = 5 while an expand icon keeps
            // 205. The icon is null when no wrapper plays currentAction.
            var locY = drawablePosition.Y - (isLoop ? _config.SymbolSize.Y*drawableLine : 0.0f);
            return new IconsInfo {Icon = icon, Id = drawId, Position = new Vector2D(drawablePosition.X, locY)};
        }
    }
}
