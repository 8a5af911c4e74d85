/*
 * Draws a list of reel icons directly instead of keeping them as scene children. Update stores the
 * latest GameTime. Draw uses that time: it optionally sorts the list, places each icon at its
 * recorded position, updates it against this node's transform and draws it. Deinitializing the
 * node also deinitializes every non-null icon.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Graphics;
using Evtero.Models;
using Evtero.Components;
using Evtero.Scene.V3;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.UI
{
    public class IconsSceneObject : ControlNode, IReelsIconsObject
    {
        protected ColorCorrectionModel imageModel;
        public GameTime Time;

        public IComparer<IconsInfo> IconDrawOrderComparer { get; set; }

        public List<IconsInfo> DrawableIcons { get; set; }

        public IconsSceneObject(Game game)
            : base(game, 0)
        {
            imageModel = new ColorCorrectionModel();
            imageModel.CalculateWorldParams();

            DrawableIcons = new List<IconsInfo>();
        }

        public override void Draw(RenderContext renderContext)
        {
            if (DrawableIcons == null)
                return;

            if (IconDrawOrderComparer != null)
            {
                // Sorts the shared list in place, so the caller sees the new order too; icons are
                // then drawn in list order.
                DrawableIcons.Sort(IconDrawOrderComparer);
            }
            int count = DrawableIcons.Count;
            for (int i = 0; i < count; i++)
            {
                // Icon is read as a GameComponent; the cast through object treats it as an
                // AbstractNode and throws InvalidCastException if it is not one.
                var icon = (AbstractNode)(object)DrawableIcons[i].Icon;
                if (icon != null)
                {
                    icon.TransformModel.Position = DrawableIcons[i].Position;
                    icon.Update(Time, TransformModel, EmptyModelCollection);

                    icon.Draw(renderContext);
                }
            }
        }

        protected override void OnDeinitialize()
        {
            base.OnDeinitialize();
            int elementsCount = DrawableIcons.Count;
            for (int i = 0; i < elementsCount; i++)
            {
                GameComponent icon = DrawableIcons[i].Icon;
                if (icon != null)
                {
                    icon.Deinitialize();
                }
            }
        }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            base.Update(time, transformModel, customModels);
            // Saved for Draw, which passes it to each icon's Update; before the first Update it
            // holds its default.
            Time = time;
        }
    }
}
