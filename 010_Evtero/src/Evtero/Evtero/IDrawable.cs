/*
 * Contract for objects that load and unload graphics content and draw through a
 * SpriteBatchManager, ordered by DrawOrder.
 */
using Evtero.Graphics;

namespace Evtero
{
	public interface IDrawable
	{
		bool Visible { get; }

		int DrawOrder { get; set; }

		void LoadGfxContent();

		void UnloadGfxContent();

		void Draw(GameTime time, SpriteBatchManager manager);
	}
}
