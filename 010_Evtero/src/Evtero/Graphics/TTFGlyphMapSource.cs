/*
 * Hands out TTF glyph maps over one font resource. It creates at most one glyph sheet for
 * premultiplied alpha and one for straight alpha, and shares each sheet across every map it
 * returns. It holds a reference on the resource and on each sheet and releases them all on
 * dispose.
 */
namespace Evtero.Graphics
{
    public class TTFGlyphMapSource : GraphicsResource
    {
        private readonly TTFResource _resource;
        private TTFGlyphSheet _premultipliedSheet;
        private TTFGlyphSheet _straightSheet;

        public TTFGlyphMapSource(TTFResource resource, IGraphicsDevice graphicsDevice)
            : base(graphicsDevice)
        {
            _resource = resource;
            _resource.AddReference();
        }

        public TTFGlyphMap GetGlyphMap(bool premultipliedAlpha)
        {
            var sheet = premultipliedAlpha
                ? _premultipliedSheet ?? (_premultipliedSheet = NewSheet(true))
                : _straightSheet ?? (_straightSheet = NewSheet(false));
            // Each call builds a new map object; only the sheet is shared.
            return new TTFGlyphMap(sheet, _resource, GraphicsDevice);
        }

        private TTFGlyphSheet NewSheet(bool premultipliedAlpha)
        {
            var sheet = new TTFGlyphSheet(GraphicsDevice, premultipliedAlpha);
            // This reference is the source's own and is dropped in Dispose.
            sheet.AddReference();
            return sheet;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_premultipliedSheet != null)
                    _premultipliedSheet.Release();
                if (_straightSheet != null)
                    _straightSheet.Release();
                _resource.Release();
            }
            base.Dispose(disposing);
        }
    }
}
