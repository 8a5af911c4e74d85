/*
 * Builds a show-popup command for a simple floating popup loaded from one fixed resource path.
 * Build combines the context's controller, loading overlay factory, UI factory and stop token
 * source with the event info. The result is a ShowUnitPopupCommand whose initializer creates the
 * popup from that path.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	public class SimplePopupCommandBuilder : IShowPopupCommandBuilder
	{
	    private readonly string _popupPath;

        public SimplePopupCommandBuilder(string popupPath)
		{
		    _popupPath = popupPath;
		}

	    public ICommandWithResult<Task> Build(IShowPopupCommandContext context, IShowPopupEventInfo showPopupEventInfo)
	    {
	        return new ShowUnitPopupCommand<SimpleFloatingPopup>(
                context.Controller,
                context.LoadingOverlayFactory, 
                new SimpleFloatingPopupInitializeCommand<SimpleFloatingPopup>(_popupPath, context.MachineUiFactory, showPopupEventInfo),
                context.StopTokenSource
                );
	    }
	}
}
