/*
 * Extends reel animation so that expanding-wild icons get their own scene object for each row.
 * StartAnimation and StopAnimation each read the entity's draw index and reel number, then find
 * its row by scanning the entity cache for that reel. Draw indices listed in ExpandingWilds take a
 * wild object from the ExpandingWildsIconModel, and all others take the base scene icon. The named
 * action on that object is started or stopped across the entities filtered by ProcessAnimation.
 * The entity then gains or loses a DrawAnimation component holding that action.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.Systems;

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds
{
    internal class ExpandingWildsAnimationSystem : AnimationSystem
    {
        private readonly Index _drawIndex;
        private readonly Index _reelIndex;
        private readonly ExpandingWildsIconModel _wildsIconModel;
        private readonly IArrayHolder<Entity> _processAnimationEntities;
        private readonly IEntityCache _entityCache;
        private readonly int _reelCount;

        public ExpandingWildsAnimationSystem(IEntityCache entityCache, Engine entitiesEngine, IIconModel iconModel, int reelCount)
            :base(entitiesEngine, iconModel)
        { 
            _entityCache = entityCache;
            _reelCount = reelCount;
            // Any other icon model is rejected with a plain Exception, so callers must pass
            // ExpandingWildsIconModel or a subclass.
            if(!(iconModel is ExpandingWildsIconModel))
                throw new Exception("ExpandingWildsAnimationSystem accepts only ExpandingWildsIconModel or derived models");
            _wildsIconModel = (ExpandingWildsIconModel) iconModel;
            _drawIndex = entitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            _reelIndex = entitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            // The ProcessAnimation entity holder is fetched once here, and its Array is read again
            // on each start or stop call.
            var indexProcessAnimation = entitiesEngine.GetComponentIndex(ComponentNames.ProcessAnimation);
            var filterProcessAnimation = entitiesEngine.GetFilterByIndex(indexProcessAnimation);
            _processAnimationEntities = entitiesEngine.GetEntities(filterProcessAnimation);
        }

        public override bool StartAnimation(Entity entity, FastString animation)
        {
            var drawIndex = entity.Get<int>(_drawIndex);
            var reelNumber = entity.Get<int>(_reelIndex);
            // Reel numbers outside 0 to reelCount − 1 return false before the cache is indexed;
            // for example, reel 5 with 5 reels returns false.
            if(reelNumber < 0 || reelNumber >= _reelCount)
                return false;
            var iconCount = _entityCache[reelNumber].Length;
            // If the entity is not found in the reel's cache, lineIndex ends equal to iconCount,
            // one past the last row, and is passed on unchanged.
            var lineIndex = 0;
            for(; lineIndex < iconCount; lineIndex++)
            {
                if(_entityCache[reelNumber, lineIndex] == entity)
                    break;
            }

            var obj = _wildsIconModel.ExpandingWilds.Contains(drawIndex) ? GetWildIcon(drawIndex, lineIndex, animation) : GetSceneIcon(reelNumber, drawIndex);
            AbstractIntervalAction action;
            // The method returns false without touching the entity when no object is found or the
            // object has no action under this name.
            if (obj == null || !obj.Actions.TryGetValue(animation, out action))
                return false;

            var filterEntities = _processAnimationEntities.Array;
            StartAnimations(obj, filterEntities, action);
            // The started action is attached to the entity as DrawAnimation, and StopAnimation
            // removes that component after stopping.
            entity.AddComponent(ComponentNames.DrawAnimation, action);
            return true;
        }

        /// <summary>
        /// Follows the same lookup as StartAnimation. The name must resolve to an action on the
        /// same object, otherwise false is returned and DrawAnimation is left in place.
        /// </summary>
        public override bool StopAnimation(Entity entity, FastString animation)
        {
            var drawIndex = entity.Get<int>(_drawIndex);
            var reelNumber = entity.Get<int>(_reelIndex);
            if(reelNumber < 0 || reelNumber >= _reelCount)
                return false;
            var iconCount = _entityCache[reelNumber].Length;
            var lineIndex = 0;
            for (; lineIndex < iconCount; lineIndex++)
            {
                if (_entityCache[reelNumber, lineIndex] == entity)
                    break;
            }

            var obj = _wildsIconModel.ExpandingWilds.Contains(drawIndex) ? GetWildIcon(drawIndex, lineIndex, animation) : GetSceneIcon(reelNumber, drawIndex);
            AbstractIntervalAction action;
            if (obj == null || !obj.Actions.TryGetValue(animation, out action))
                return false;

            var filterEntities = _processAnimationEntities.Array;
            StopAnimations(obj, filterEntities, action);
            entity.RemoveComponent(ComponentNames.DrawAnimation);
            return true;
        }

        /// <summary>
        /// Subclasses can override this to choose a different wild object per row. By default it
        /// asks the icon model using the draw index, the row and the animation name.
        /// </summary>
        protected virtual Evtero.Scene.SceneObject GetWildIcon(int drawIndex, int lineIndex, FastString animationName)
        {
            return _wildsIconModel.Icon(drawIndex, lineIndex, animationName);
        }
    }
}
