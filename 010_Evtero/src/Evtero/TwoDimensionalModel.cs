/*
 * Plain mutable state for a 2D drawable: position, origin, transform, color and size, starting
 * with an identity transform and white color.
 */
namespace Evtero
{
	public class TwoDimensionalModel
	{
		public TwoDimensionalModel()
		{
			Transform = Matrix2D.Identity;
			Color = Color.White;
		}

		public Vector2D Position { get; set; }

		public Vector2D Origin { get; set; }

		public Matrix2D Transform { get; set; }

		public Color Color { get; set; }

		public Size Size { get; set; }
	}
}
