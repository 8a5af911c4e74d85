namespace Evtero
{
	/// <summary>Something that renders itself (into its own target) before the frame's drawing.</summary>
	public interface IRenderable
	{
		void Render(GameTime time);
	}
}
