/*
 * Rules popup that plays its control node's "show" state when started. Clicking the back button
 * closes it through the "hide" state, or closes it at once when no hide state exists.
 */
using System.Linq;

using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Fsm;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

using SYDENOR.Common.UI;

using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using BRITEVEX.Machines.UI;

using IContentManager = Evtero.Content.IHierarchicContentManager;

namespace BRITEVEX.Machines.Slots.Games.Common.Popups.Rules
{
	[MachinesSceneResource]
	public class RulesPopup : PopupV3<Unit>, IStartable
	{
		private readonly ControlNode _controlNode;

		public RulesPopup(
			ContainerNode rootNode, IContentManager contentManager) 
				: base(rootNode, contentManager)
		{	
			// First throws if the scene object has no ControlNode, so the popup cannot be built
			// without one.
			_controlNode = _sceneObject.FindByType<ControlNode>().First();

			var btn = _sceneObject.FindById<ButtonNode>("btn_backToGame");
			if (btn != null)
			{
				btn.Clicked += ClosePopup;
			}
		}

		public virtual void StartAnimation(IShowPopupEventInfo showPopupEventInfo)
		{	
			this.StartAction(new ChangeStateAction("show", () => _controlNode.StateMachine));
		}
		
		protected void OnClosePopup()
		{
			DoClose(Unit.Nothing);
		}

		protected virtual void ClosePopup()
		{
			var hideState = _controlNode.StateMachine?.FindStateById<BaseState>("hide");
			if (hideState == null)
			{
				OnClosePopup();
				return;
			}

			// The handler is attached before the event is sent, so the popup closes once the hide
			// state's enter action finishes.
			hideState.EnterAction.Done += OnClosePopup;

			_controlNode.StateMachine.SendEvent(new ParamEvent<string>("hide"));
		}
	}
}
