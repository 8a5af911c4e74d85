/*
 * Render system for icon reels in which each entity carries a line index as well as a reel index.
 * The constructor rebuilds the filter and the drawable set so they require the line component.
 * GetReel combines the reel and line pair into one linear index.
 */
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.Systems;
using BRITEVEX.Machines.Slots.Games.Common;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.IconReel
{
    public class IconReelUpdateRenderSystem : UpdateRenderSystem
    {
        private readonly Index lineIndex;
        
        public IconReelUpdateRenderSystem(Engine entitiesEngine, InternalReelsConfig config, IIconModel iconModel, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject) : base(entitiesEngine, config, iconModel, iconRenderObject, animIconRenderObject)
        {
            lineIndex = entitiesEngine.GetComponentIndex(ComponentNames.LineIndex);
            // The filter now also requires the line component, so only entities that have it are
            // drawn.
            Filter = entitiesEngine.GetFilterByIndex(DrawIndex, PosIndex, ReelIndex, lineIndex);
            Drawable = entitiesEngine.GetEntities(Filter);
        }

        protected override int GetReel(Entity entity)
        {
            var reelId = entity.Get<int>(ReelIndex);
            var lineId = entity.Get<int>(lineIndex);

            // ReelCount is passed as the dimension, so each reel and line pair maps to its own
            // linear index instead of sharing the reel's index.
            return LinearMatrixUtils.GetLinearIndex(reelId, lineId, Config.ReelCount);
        }
    }
}
