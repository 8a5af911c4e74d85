/*
 * Orthogonal projection described by one rectangle; Planes returns the same rectangle as
 * Projection.
 */
namespace Evtero.Graphics.States
{
	public struct ProjectionDescription
	{
		public RectangleF Projection;

		public RectangleF Planes
		{
			get { return Projection; }
		}

		public static ProjectionDescription Orthogonal(RectangleF projection)
		{
			return new ProjectionDescription { Projection = projection };
		}
	}
}
