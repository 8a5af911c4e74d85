namespace Evtero.Graphics.States
{
	/// <summary>
	/// The game's coordinate system on the screen: an orthogonal projection of a rectangle.
	/// </summary>
	public struct ProjectionDescription
	{
		public RectangleF Projection;

		/// <summary>The projection's planes (left, top, width, height) in game units: the rectangle it projects.</summary>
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
