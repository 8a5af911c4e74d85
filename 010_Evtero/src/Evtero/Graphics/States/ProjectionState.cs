/*
 * Immutable wrapper exposing a projection description and its rectangle.
 */
namespace Evtero.Graphics.States
{
	public class ProjectionState
	{
		public ProjectionState(ProjectionDescription description)
		{
			Description = description;
		}

		public ProjectionDescription Description { get; private set; }

		public RectangleF Projection
		{
			get { return Description.Projection; }
		}
	}
}
