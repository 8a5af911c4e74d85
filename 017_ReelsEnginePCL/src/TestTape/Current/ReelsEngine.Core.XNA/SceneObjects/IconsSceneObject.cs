/*
 * Draws a list of icons, each at its own position. The list can optionally be re-sorted every
 * frame by a comparer before drawing. It also releases the icons when the scene object is
 * deinitialized.
 */
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Scene;
using System.Collections.Generic;

namespace ReelsEngine.ReelsSceneObjects
{
    public class IconsSceneObject : SceneObject, IReelsIconsObject
    {
        protected ImageAdjustModel imageModel;

        public IconsSceneObject(Game game)
            : this(game, null)
        {
        }

        public IconsSceneObject(Game game, IContentManager manager) 
            : base(game, manager)
        {
            // A single image model is prepared once here and shared by every icon's update during
            // drawing.
            imageModel = new ImageAdjustModel();
            imageModel.CalculateWorldParams(null);
            DrawableIcons = new List<IconsInfo>();
        }

        #region IReelsIconsObject Members

        public IComparer<IconsInfo> IconDrawOrderComparer { get; set; }
        public List<IconsInfo> DrawableIcons { get; set; }

        #endregion

        #region SceneObject Members

        /// <summary>
        /// Returns false for a null list. Otherwise the list is sorted in place when a comparer is
        /// set. Each non-null icon is positioned, updated and drawn, and the result is true if any
        /// drawn icon reports `IsInterruptBatch`.
        /// </summary>
        protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
        {
            if (DrawableIcons == null)
                return false;

            if(IconDrawOrderComparer != null)
                DrawableIcons.Sort(IconDrawOrderComparer);

            bool result = false;
            // The count is read once at loop start.
            for (int i = DrawableIcons.Count, j = 0; j < i; ++j)
            {
                var drawable = DrawableIcons[j].Icon;
                if(drawable != null)
                {
                    drawable.Model.Position = DrawableIcons[j].Position;
                    drawable.Update(time, sceneModel, imageModel, null);
                    drawable.Draw(time, manager);
                    result |= drawable.IsInterruptBatch;
                }
                
                
            }
            return result;
        }

        /// <summary>
        /// The base is deinitialized first, then every non-null icon in the list.
        /// </summary>
        public override void Deinitialize()
        {
 	        base.Deinitialize();

            for (int i = DrawableIcons.Count, j = 0; j < i; ++j)
            {
                var icon = DrawableIcons[j].Icon;
                if(icon != null)
                    icon.Deinitialize();
            }
        }

        #endregion
    }
}
