/*
 * Something that can render itself for a given game time.
 */
namespace Evtero
{
	public interface IRenderable
	{
		void Render(GameTime time);
	}
}
