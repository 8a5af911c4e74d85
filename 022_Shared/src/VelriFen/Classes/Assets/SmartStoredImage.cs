/*
 * Wraps a StoredImage and reloads its texture data from the stream each time the graphics device
 * raises DeviceReady. Dispose unsubscribes from the device first and then releases the image.
 */
using Evtero.Graphics;
using Evtero;

namespace SYDENOR.Common.Image
{
    public class SmartStoredImage : System.IDisposable
    {
        private readonly Game _game;
        private readonly StoredImage _image;

        public SmartStoredImage(Game game, Texture2D texture, System.IO.Stream stream)
        {
            _game = game;
            _image = new StoredImage(_game, texture, stream);

            game.GraphicsDevice.DeviceReady += OnDeviceReady;
        }

        private void OnDeviceReady()
        {
            _image.TryRestore();
        }

        public void Dispose()
        {
            _game.GraphicsDevice.DeviceReady -= OnDeviceReady;
            _image.Dispose();
        }
    }
}
