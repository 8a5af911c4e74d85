/*
 * Draws a black overlay whose opacity comes from the public Fade field, over the left, top and
 * width of the given rectangle and a share of its height set by scale. Callers can change Fade
 * between frames, and each draw reads its current value.
 */
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Scene;
using RectangleF=Evtero.RectangleF;

namespace BRITEVEX.Machines.MiniGames.MiniGame269.Rounds
{
    public class TaleFadeSceneObject : SceneObject
    {
        private readonly RectangleF _rectangle;

        public float Fade;

        public TaleFadeSceneObject(Game game, IContentManager manager, float fade, float scale, Rectangle coordinateSystem) : base(game, manager)
        {
            Fade = fade;
            // Scale is rounded up to a whole percent before it is applied, so a scale of 0.333
            // becomes 0.34, and a height of 600 gives 204.
            _rectangle = new RectangleF(coordinateSystem.Left, coordinateSystem.Top, coordinateSystem.Width,
                (float)(coordinateSystem.Height * System.Math.Ceiling((scale * 100)) / 100));

            IsTouchable = false;
        }

        protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
        {
            var states = manager.PeekStates();
            // Alpha blending is set and any effect is cleared only for this draw, so the overlay
            // shows through as a plain tint.
            states.BlendState = RenderSupport.BlendStatesManager.AlphaBlend;
            states.Effect = null;

            manager.PushStates(states);

            // The byte cast drops the fraction, so a Fade of 0.5 gives an alpha of 127.
            manager.Draw(null, _rectangle, Rectangle.Empty, new Color(0, 0, 0, (byte)(255 * Fade)));
          
            // Popping the state restores the blend state and effect that were active before, so
            // later drawing is unaffected.
            manager.PopStates();

            return true;
        }
    }
}
