/*
 * Base for a component that reacts to the slot state machine's scatter state. During
 * initialization it runs the Init hook and sets its view context. On start it subscribes its
 * entering, entered and exited handlers, and on stop it removes them. Subclasses override the
 * empty hooks, which receive the current and previous spin responses.
 */
using System.Linq;
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.Bonus.StateMachine;
using ReelsEngine.GameControllers.Interfaces;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using SYDENOR.Common.View;

namespace BRITEVEX.Machines.Slots.Games.Common.ScatterMiniBonus {
	public abstract class ExternalScatterMinigameTemplateComponent : SlotComponentBase {
		protected readonly IOverlayFactory OverlayFactory;
		protected readonly ScatterMinigameRequestorComponent ScatterMinigameRequestor;
		/// <summary>
		/// Takes the first configured scatter icon; First throws if the list is empty.
		/// </summary>
		protected int ScatterIconIndex => Params.ScatterIcons.First();

		/// <summary>
		/// Reads the scatter flag from the current response of the request state, not the scatter
		/// state.
		/// </summary>
		public bool IsScatterMiniGame => StateMachine.MakeRequest.CurrentResponse.IsScatter;

		protected ExternalScatterMinigameTemplateComponent(ScatterMinigameRequestorComponent scatterMinigameRequestor
			, IOverlayFactory overlayFactory) {
			ScatterMinigameRequestor = scatterMinigameRequestor;
			OverlayFactory = overlayFactory;
		}

		protected override void OnInitialize() {
			// Init runs before the view context is set and before base initialization.
			Init();
			SetViewContext(GameViewContext);
			base.OnInitialize();
		}

		protected override void OnStart() {
			StateMachine.Scatter.ParamedEntering += ScatterEntering;
			StateMachine.Scatter.ParamedEntered += ScatterEntered;
			StateMachine.Scatter.ParamedExited += ScatterExited;
		}

		protected override void OnStop() {
			StateMachine.Scatter.ParamedEntering -= ScatterEntering;
			StateMachine.Scatter.ParamedEntered -= ScatterEntered;
			StateMachine.Scatter.ParamedExited -= ScatterExited;
		}

		protected virtual void Init() {
		}

		protected virtual void ScatterEntering(
			SpinResponseEx current,
			SpinResponseEx previous) {
		}

		protected virtual void ScatterEntered(
			SpinResponseEx current,
			SpinResponseEx previous) {
		}

		protected virtual void ScatterExited(
			SpinResponseEx current,
			SpinResponseEx previous) {
		}
	}
}
