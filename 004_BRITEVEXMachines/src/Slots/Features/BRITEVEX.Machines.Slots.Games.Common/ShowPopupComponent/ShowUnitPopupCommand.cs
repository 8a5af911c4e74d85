/*
 * Command whose Execute starts showing a popup on a controller and exposes the show task as
 * Result. The popup itself is built by running an initialize command inside the factory callback
 * given to CreateAndShowPopup.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent
{
  public class ShowUnitPopupCommand<T> : ICommandWithResult<Task> where T : PopupV3<Evtero.Unit>
  {
    private readonly ControllerBase _controller;
    private readonly IOverlayFactory _loadingOverlayFactory;
    private readonly ICommandWithResult<T> _initializePopupCommand;
    private readonly Func<CancellationToken> _stopTokenSource;
    private readonly IShowingBehavior<AbstractNode> _showingBehavior;
    
    public ShowUnitPopupCommand(ControllerBase controller, IOverlayFactory loadingOverlayFactory, ICommandWithResult<T> initializePopupCommand, Func<CancellationToken> stopTokenSource, IShowingBehavior<AbstractNode> showingBehavior = null)
    {
      _controller = controller;
      _loadingOverlayFactory = loadingOverlayFactory;
      _initializePopupCommand = initializePopupCommand;
      _stopTokenSource = stopTokenSource;
      _showingBehavior = showingBehavior;
    }
    
    public void Execute()
    {
      // The stop token is fetched now, at execute time. The view context argument is null, and the
      // showing behavior may be null as well.
      Result = _controller.CreateAndShowPopup(_loadingOverlayFactory, ProcessInitializePopupCommand, null, _showingBehavior, _stopTokenSource());
    }

    private T ProcessInitializePopupCommand()
    {
      // Result is read right after Execute, so the initialize command has to set it synchronously.
      _initializePopupCommand.Execute();
      return _initializePopupCommand.Result;
    }


    /// <summary>
    /// Null until Execute has run.
    /// </summary>
    public Task Result { get; private set; }
  }
}
