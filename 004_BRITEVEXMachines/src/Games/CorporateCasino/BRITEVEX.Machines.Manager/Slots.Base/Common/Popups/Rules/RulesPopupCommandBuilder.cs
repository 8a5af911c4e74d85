/*
 * Builds the command that shows a RulesPopup loaded from a configured path. It chooses between the
 * context's shared showing behavior and a separate behavior built for this popup.
 */
using System.Threading.Tasks;

using Evtero.Scene.V3;

using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;

using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.Popups.Rules
{
	public class RulesPopupCommandBuilder : IShowPopupCommandBuilder
	{
		private readonly string _popupPath;

		public RulesPopupCommandBuilder(string popupPath)
		{
			_popupPath = popupPath;
		}

		public ICommandWithResult<Task> Build(IShowPopupCommandContext context, IShowPopupEventInfo showPopupEventInfo)
		{
			// With a global view context the default behavior is reused. Otherwise a new behavior
			// with HideOnStart and ReleaseContext is built for this popup alone.
			var behavior = context.IsUseGlobalViewContext 
				? context.DefaultShowingBehavior 
				: new GenericShowingBehavior<AbstractNode>
					{
						Flags = ShowingBehaviorOptions.HideOnStart | ShowingBehaviorOptions.ReleaseContext
					};

			return new ShowUnitPopupCommand<RulesPopup>(
				context.Controller,
				context.LoadingOverlayFactory,
				new SimpleFloatingPopupInitializeCommand<RulesPopup>(_popupPath, context.MachineUiFactory, showPopupEventInfo),
				context.StopTokenSource,
				behavior);
		}
	}
}
