/*
 * Abstract base for widget styles. It holds the render support, its graphics device and a content
 * manager given at construction, and declares Draw, which draws a widget's model from a
 * StyleOption and reports whether anything was handled.
 */
using Evtero.Content;
using Evtero.Graphics;

namespace Evtero.Scene.Widgets.Styles
{
    public abstract class Style
    {
        private readonly IGraphicsDevice _device;

        private readonly RenderSupport _renderSupport;

        private readonly IContentManager _manager;

        public abstract bool Draw(
            SceneObjectModel model,
            StyleOption styleOption,
            SpriteBatchManager manager);

        protected Style(RenderSupport renderSupport, IContentManager manager)
        {
            _renderSupport = renderSupport;
            _device = renderSupport.GraphicsDevice;
            _manager = manager;
        }

        public IGraphicsDevice GraphicsDevice
        {
            get
            {
                return this._device;
            }
        }

        public IContentManager ContentManager
        {
            get
            {
                return this._manager;
            }
        }

        public RenderSupport RenderSupport
        {
            get
            {
                return this._renderSupport;
            }
        }

        /// <summary>
        /// Empty hooks: styles that own graphics resources create them in LoadGfxContent and
        /// release them in UnLoadGfxContent.
        /// </summary>
        public virtual void LoadGfxContent()
        {

        }

        public virtual void UnLoadGfxContent()
        {

        }
    }
}
