/*
 * Exposes a game's ResourceManager and ScreenController to code that needs them.
 */
using SYDENOR.Common.Resources;
using SYDENOR.Common.Screen;

namespace SYDENOR.Common
{
	public interface ISlotsGame
	{
		ResourceManager ResourceManager { get; }
		ScreenController ScreenController { get; }
	}
}
