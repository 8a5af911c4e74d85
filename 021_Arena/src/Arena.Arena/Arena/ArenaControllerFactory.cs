/*
 * Builds ArenaGamesController instances through the shared controller factory. It passes the
 * caller's parameters and view context and draws the controller on the canvas carried in those
 * parameters.
 */
using Autofac;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Shared.InApp;

namespace BRITEVEX.Arena.Arena.Arena
{
  public class ArenaControllerFactory : IArenaControllerFactory
  {
    private readonly IControllerFactory _controllerFactory;

    public ArenaControllerFactory(IControllerFactory controllerFactory)
    {
      _controllerFactory = controllerFactory;
    }

    public ArenaGamesController CreateController(ArenaGamesController.Parameters parameters, IViewContext viewContext)
    {
      // Build only runs after the context and canvas are attached, so the controller gets
      // parameters, view context and ArenaCanvas before construction finishes.
      return _controllerFactory.CreateEx<ArenaGamesController>(parameters).WithContext(viewContext).WithCanvas(parameters.ArenaCanvas).Build();
    }
  }
}
