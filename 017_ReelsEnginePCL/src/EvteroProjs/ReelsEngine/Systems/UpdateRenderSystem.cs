/*
 * Rebuilds the two icon draw lists from entity state on every update. Both lists are emptied
 * first, so they hold only the current pass. Then each entity that has drawable, position and reel
 * components, is visible, and has an id other than -1 is turned into an IconsInfo. It goes to the
 * animated list when it carries a DrawAnimation action and to the static list otherwise.
 * Subclasses can override how the reel and the info are derived and can replace the filter and
 * entity set through protected accessors.
 */
using System;
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using Evtero.Scene;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;

namespace ReelsEngine.Systems
{
    public class UpdateRenderSystem : AbstractSystem
    {
        private Filter filter;
        private readonly Index drawIndex;
        private readonly Index posIndex;
        private readonly Index reelIndex, visibleIndex, animationIndex, velocityIndex;
        private IArrayHolder<Entity> drawable;
        /// <summary>
        /// Held only to be exposed to subclasses through Config.
        /// </summary>
        private readonly InternalReelsConfig config;

        private readonly IIconModel iconModel;
        private readonly IReelsIconsObject iconRenderObject;
        private readonly IReelsIconsObject animIconRenderObject;

        public UpdateRenderSystem(Engine entitiesEngine, InternalReelsConfig config, IIconModel iconModel, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject)
            : base(entitiesEngine)
        {
            this.config = config;
            this.iconModel = iconModel;
            this.iconRenderObject = iconRenderObject;
            this.animIconRenderObject = animIconRenderObject;

            drawIndex = entitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            posIndex = entitiesEngine.GetComponentIndex(ComponentNames.Position);
            reelIndex = entitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            animationIndex = entitiesEngine.GetComponentIndex(ComponentNames.DrawAnimation);
            visibleIndex = entitiesEngine.GetComponentIndex(ComponentNames.Visible);
            velocityIndex = entitiesEngine.GetComponentIndex(ComponentNames.Velocity);
            filter = entitiesEngine.GetFilterByIndex(drawIndex, posIndex, reelIndex);
            drawable = entitiesEngine.GetEntities(filter);
        }
        
        /// <summary>
        /// Settable so a subclass can swap the filter; Update reads the drawable field, so a new
        /// filter takes effect in Update only if Drawable is replaced too.
        /// </summary>
        protected Filter Filter { get { return filter; } set { filter = value; } }
        protected IArrayHolder<Entity> Drawable { get { return drawable; } set { drawable = value; } }
        protected Index DrawIndex { get { return drawIndex; } }
        protected Index PosIndex { get { return posIndex; } }
        protected Index ReelIndex { get { return reelIndex; } }
        protected InternalReelsConfig Config { get { return config; } }

        /// <summary>
        /// Virtual hook; the base reads the ReelIndex component, and the result picks the icon
        /// through IIconModel.Icon.
        /// </summary>
        protected virtual int GetReel(Entity entity)
        {
            return entity.Get<int>(reelIndex);
        }

        /// <summary>
        /// Writes the Visible component that Update checks before drawing; false makes Update skip
        /// the entity.
        /// </summary>
        public void SetVisible(Entity entity, bool isVisible)
        {
            entity.Set(visibleIndex, isVisible);
        }
        
        public override void Update(GameTime time)
        {
            var e = drawable.Array;
            // Clearing before the loop stops icons from earlier updates piling up in the shared
            // lists.
            if (animIconRenderObject.DrawableIcons.Count > 0)
            {
                animIconRenderObject.DrawableIcons.Clear();
            }
            if (iconRenderObject.DrawableIcons.Count > 0)
            {
                iconRenderObject.DrawableIcons.Clear();
            }
            for (uint i = 0; i < e.Length; ++i)
            {
                var visible = e[i].Get<bool>(visibleIndex);
                if (!visible)
                {
                    continue;
                }
                var idReel = e[i].Get<int>(drawIndex);
                // An id of -1 marks an entity with nothing to draw.
                if (idReel == -1)
                {
                    continue;
                }
                var reel = GetReel(e[i]);
                Vector2D velocity = e[i].Get<Vector2D>(velocityIndex);
                Vector2D pos = e[i].Get<Vector2D>(posIndex);
                // A stationary icon is snapped to whole pixels by truncation toward zero, so
                // (12.7, -3.4) draws at (12, -3); a moving icon keeps its fractional position.
                Vector2D drawablePosition = velocity.Equals(Vector2D.Zero)
                                          ? new Vector2D((int)pos.X, (int)pos.Y)
                                          : pos;
                var anim = e[i].Get<AbstractIntervalAction>(animationIndex);
                // A null DrawAnimation action selects the static list and a non-static icon
                // request; any action selects the animated list.
                if (anim == null)
                {
                    var info = GetIconInfo(reel, idReel, drawablePosition, false);
                    iconRenderObject.DrawableIcons.Add(info);
                }
                else
                {
                    var info = GetIconInfo(reel, idReel, drawablePosition, true, anim);
                    animIconRenderObject.DrawableIcons.Add(info);

                }
            }
        }

        /// <summary>
        /// Virtual so subclasses can build the info differently; the running action is passed in
        /// for them, and the base uses only reel, id, position and the animated flag.
        /// </summary>
        protected virtual IconsInfo GetIconInfo(int reel, int drawId, Vector2D drawablePosition, bool animated, AbstractIntervalAction currentAction = null)
        {
            return new IconsInfo
            {
                Icon = iconModel.Icon(reel, drawId, animated),
                Id = drawId,
                Position = drawablePosition
            };
        }
    }
}
