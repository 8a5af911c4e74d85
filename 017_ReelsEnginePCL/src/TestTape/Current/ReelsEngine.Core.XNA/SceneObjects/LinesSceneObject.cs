/*
 * Draws a list of colored polylines through one shared renderer. Every line uses the object's
 * world transform, and each line's color is modulated by the scene color. A texture for the
 * renderer can be assigned through a set-only property.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Scene;
using ReelsEngine.Lines;

namespace ReelsEngine.ReelsSceneObjects
{
    public class LinesSceneObject : SceneObject, IReelsLinesObject
    {
        private PolylineRender polylineRenderer;
        private Effect effect;

        public LinesSceneObject(Game game) : base (game, null)
        {
            polylineRenderer = new PolylineRender();
            effect = new ColorModulation(this.RenderSupport);
            DrawableLines = new List<ColoringLine>();
        }
        public PolylineRender PolylineRenderer
        {
            get { return polylineRenderer; }
        }

        public List<ColoringLine> DrawableLines { get; set; }

        public Texture2D Texture
        {
            set { PolylineRenderer.Texture = value; }
        }

        /// <summary>
        /// The effect and alpha blend states are pushed once around the whole loop and popped
        /// afterwards, so all lines share them; with a null list nothing is pushed.
        /// </summary>
        protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
        {
            bool result = false;
            if (DrawableLines != null)
            {
                manager.PushStates(effect, this.RenderSupport.BlendStatesManager.AlphaBlend, null, null, null);
                for (int i = 0, linsCout = DrawableLines.Count; i < linsCout; ++i)
                {
                    // The single renderer is re-pointed at each line's polyline in turn. Each
                    // line's color is multiplied by the scene color, and the result is true if any
                    // `Draw` call returns true.
                    polylineRenderer.Polyline = DrawableLines[i].Line;
                    result |= polylineRenderer.Draw(
                        sceneModel.WorldPosition,
                        sceneModel.Origin,
                        sceneModel.WorldTransform,
                        DrawableLines[i].Color * sceneModel.Color,
                        sceneModel.Size,
                        manager);
                }
                manager.PopStates();
            }

            return result;
        }
    }
}
