/*
 * Mutable holder grouping a position, velocity and offset as public Vector2D fields.
 */
namespace ReelsEngine.Components
{
	using Evtero;

	public class BrakingCalculationInfo
	{
		#region Fields
		public Vector2D Position;
		public Vector2D Velocity;
		public Vector2D Offset;
		#endregion
	}
}
