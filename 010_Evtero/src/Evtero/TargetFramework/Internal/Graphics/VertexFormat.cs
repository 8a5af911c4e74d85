/*
 * Element formats for vertex data: a 2D vector, a Color, or a ColorF.
 */
namespace Evtero.Graphics {
	public enum VertexFormat {
		Vector2D,
		Color,
		ColorF,
	}
}
