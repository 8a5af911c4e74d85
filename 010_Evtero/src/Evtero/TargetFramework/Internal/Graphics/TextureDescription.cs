/*
 * Describes a texture by its size, a color, and whether its alpha is premultiplied.
 */
namespace Evtero.Graphics {
	public struct TextureDescription: IGraphicsResourceDescription {
		public Size Size;
		public Color Color;
		public bool PremultipliedAlpha;
	}
}
