/*
 * Builds a show-popup command for a fixed popup path and popup type. Each Build loads the event
 * data and the context services into one reused initialize command, then wraps that command in a
 * ShowUnitPopupCommand that shows the popup on the context's controller.
 */
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Settings;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Sharing.API.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common
{
  internal class CustomizablePopupCommandBuilder<TPopupV3> : IShowPopupCommandBuilder where TPopupV3 : PopupV3<Evtero.Unit>, IStartable, IShareable
  {
    private readonly string _popupPath;
    private readonly IShowPopupInitializeCommandWithData<TPopupV3> _initializeCommand;

    public CustomizablePopupCommandBuilder(string popupPath, IShowPopupInitializeCommandWithData<TPopupV3> initializeCommand)
    {
      _popupPath = popupPath;
      _initializeCommand = initializeCommand;
    }

    public ICommandWithResult<Task> Build(IShowPopupCommandContext context, IShowPopupEventInfo showPopupEventInfo)
    {
      // Every Build shares this one initialize command instance, so this call replaces the data
      // that any earlier Build set.
      _initializeCommand.SetData(_popupPath, showPopupEventInfo, context.MachineUiFactory, context.ShareAction, context.MachinePopupSharingSettings);
      return new ShowUnitPopupCommand<TPopupV3>(context.Controller, context.LoadingOverlayFactory, _initializeCommand, context.StopTokenSource);
    }
  }
}
