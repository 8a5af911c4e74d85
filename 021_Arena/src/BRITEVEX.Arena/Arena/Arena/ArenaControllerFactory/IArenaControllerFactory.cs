/*
 * Declares a factory that builds an ArenaGamesController from its parameters and a view context.
 */
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.AutofacExtensions.Controllers;

namespace BRITEVEX.Arena.Arena.Arena
{
	public interface IArenaControllerFactory
	{
		ArenaGamesController CreateController(ArenaGamesController.Parameters parameters, IViewContext viewContext);
	}
}
