/*
 * Builds the command that shows a popup of type T. An initialize command gets the popup path, the
 * event info, the UI factory and the sharing action and settings. It is wrapped in a show command
 * that also receives the controller, the loading overlay factory and the stop token source, all
 * taken from the context. The builder keeps only the path, so one instance can build a fresh
 * command for each event.
 */
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common
{
    internal class DefaultPopupCommandBuilder<T>: IShowPopupCommandBuilder where T: PopupV3<Evtero.Unit>, IStartable, IShareable
    {
        protected readonly string _popupPath;

        public DefaultPopupCommandBuilder(string popupPath)
        {
            _popupPath = popupPath;
        }

        public ICommandWithResult<System.Threading.Tasks.Task> Build(IShowPopupCommandContext context, IShowPopupEventInfo showPopupEventInfo)
        {
            var showUnitPopupCommand = new ShowUnitPopupCommand<T>(context.Controller,
                context.LoadingOverlayFactory,
                new DefaultShowPopupInitializeCommand<T>(_popupPath, showPopupEventInfo,
                    context.MachineUiFactory,
                    context.ShareAction,
                    context.MachinePopupSharingSettings), 
                context.StopTokenSource);
            return showUnitPopupCommand;
        }
    }
}
