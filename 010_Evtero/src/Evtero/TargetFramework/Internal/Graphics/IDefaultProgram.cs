/*
 * Default program inputs: a color, mask parameters and a texture fix vector, with brightness,
 * contrast, saturation and hue set together in one SetParams call.
 */
namespace Evtero.Graphics {
	public interface IDefaultProgram: IProgram {
		ColorF Color { set; }
		void SetParams(float brightness, float contrast, float saturation, float hue);
		MaskParameters MaskParameters { set; }
		Vector2D TexFixVector { set; }
	}
}
