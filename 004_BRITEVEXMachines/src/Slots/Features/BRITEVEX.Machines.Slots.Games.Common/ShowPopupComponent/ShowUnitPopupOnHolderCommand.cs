/*
 * Shows a popup by adding it as a child of a given holder scene rather than going through a
 * controller; Result completes when the popup raises Closed.
 */
using System;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using System.Threading.Tasks;
using Evtero.Components;
using Core;
using Evtero.Scene.V3;
using Nito.AsyncEx;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent
{
  public class ShowUnitPopupOnHolderCommand<T> : ICommandWithResult<Task> where T : PopupV3<Evtero.Unit>
  {
    private readonly ContainerNode _holderScene;
    private readonly ICommandWithResult<T> _initializePopupCommand;

    public ShowUnitPopupOnHolderCommand(ContainerNode holderScene, ICommandWithResult<T> initializePopupCommand)
    {
      _holderScene = holderScene;
      _initializePopupCommand = initializePopupCommand;
    }

    public void Execute()
    {
      _initializePopupCommand.Execute();
      var popup = _initializePopupCommand.Result;
      _holderScene.AddChild(popup);

      var cs = new TaskCompletionSource();
      Result = cs.Task;

      // Declared before it is assigned so the handler can unsubscribe itself. The handler
      // detaches, removes the popup from the holder in Destroy mode and then completes the task.
      Action<OperationResult<Evtero.Unit>> onClosedActon = null;
      onClosedActon = result =>
      {
        popup.Closed -= onClosedActon;
        _holderScene.RemoveChild(popup, ComponentRemoveMode.Destroy);
        cs.SetResult();
      };

      popup.Closed += onClosedActon;
    }

    public Task Result { get; private set; }
  }
}
