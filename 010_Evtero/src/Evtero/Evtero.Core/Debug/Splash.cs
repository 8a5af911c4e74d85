/*
 * Shows one texture stretched over a destination rectangle, loaded by name when graphics content
 * loads. It can draw during the regular frame through the sprite batch manager. It can also draw
 * at once with its own batch and a buffer swap.
 */
using Evtero.Content;
using Evtero.Graphics;

namespace Evtero
{
    public class Splash : DrawableGameComponent
    {
        private readonly IContentManager _contentManager;

        private readonly string _splashName;

        private Texture2D _splash;

        public Splash(Game game, IContentManager contentManager, string splashName)
            : base(game)
        {
            _splashName = splashName;
            _contentManager = contentManager;
            // Defaults to the whole coordinate system, so the texture fills the screen.
            Destination = new RectangleF(0, 0, 
                GraphicsDevice.CoordinateSystem.Width,
                GraphicsDevice.CoordinateSystem.Height);
        }
        public Texture2D Texture
        {
            get { return _splash; }
        }
        public RectangleF Destination { get; set; }

        public Rectangle Source { get; set; }

        public string SplashName { get; set; }

        protected override void LoadComponentGfxContent ()
        {
            base.LoadComponentGfxContent ();
            // Without a name nothing loads, and both draw methods then do nothing.
            if (!string.IsNullOrEmpty (_splashName)) 
            {
                _splash = _contentManager.Load<Texture2D> (_splashName, null);
                // An empty Source means the whole texture is used as the source rectangle.
                if (Source.IsEmpty && _splash != null)
                {
                    Source = new Rectangle(0, 0, _splash._width, _splash._height);
                }
            }
        }

        public void DrawImmediately()
        {
            if (_splash != null)
            {
                // Builds its own batch and swaps buffers itself, so the image appears without
                // waiting for the game's draw pass.
                SpriteBatch sb = new SpriteBatch(Game.RenderSupport);
                sb.Begin();
                sb.Draw(_splash, Destination, Source, Color.White);
                sb.End();
                Game.GraphicsAdapter.SwapBuffers();
            }
        }

        public override void Draw(GameTime time, SpriteBatchManager manager)
        {
            if (_splash != null)
            {
                manager.PushStates(null, null, null, null, null);
                manager.Draw(_splash, Destination, Source, Color.White);
                manager.PopStates();
            }
        }
    }
}
