namespace Evtero.Graphics.States
{
	/// <summary>
	/// A projection the renderers draw with (RenderSupport.DefaultProjectionState makes it the device's coordinate system).
	/// </summary>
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
