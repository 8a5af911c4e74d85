/*
 * Keeps a texture together with the stream its data came from, so that the texture can be reloaded
 * later. The constructor takes a reference on the texture and Dispose releases it; the stream is
 * disposed only when the texture itself raises Disposed.
 */
using Evtero.Content;
using Evtero.Graphics;
using Evtero;
using Evtero.Utils;

namespace SYDENOR.Common.Image
{
    public class StoredImage : System.IDisposable
    {
        private readonly Game _game;
        private readonly System.IO.Stream _stream;
        public readonly Texture2D Texture;

        public StoredImage(Game game, Texture2D texture, System.IO.Stream stream)
        {
            _game = game;
            _stream = stream;
            Texture = texture;
            Texture.AddReference();
            Texture.Disposed += OnTextureDisposed;
        }

        /// <summary>
        /// Returns false without reading when the texture is already disposed; otherwise it marks
        /// the context ready and reloads the pixel data from _stream through TextureReader.
        /// </summary>
        public bool TryRestore()
        {
            if (Texture.IsDisposed == false)
            {
                Texture.ContextReady();
                var context = new TypeReaderContext(_stream, new ResourceInfo(typeof(Texture2D), "Texture"), 
                    new ContentReaderSupport(_game, null, null));
                new TextureReader().ReadObject(context, Texture);
                return true;
            }
            return false;
        }

        public void Dispose()
        {
            Texture.Release();
        }

        private void OnTextureDisposed(DisposableResource graphicsResource)
        {
            _stream.Dispose();
        }
    }
}
