/*
 * Adds a looping background sound to the default bet-selection popup and reformats its minimum-bet
 * text with a game-specific resource string. The sound node is looked up during
 * InitializeComponents. It is switched to "play" ahead of the base start animation and back to
 * "default" after the base bet-click animation. The lookup must therefore have run before either
 * animation is built; the lambdas only read the node when the actions execute.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Content;
using Evtero.Fsm;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.BetSelection;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.BetSelection
{
	public class FortuneReelBetSelectionPopup : DefaultBetSelectionPopup
	{
		/// <summary>
		/// Filled only by InitializeComponents; stays null until then.
		/// </summary>
		private ControlNode _bgSound;

		public FortuneReelBetSelectionPopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager)
			: base(rootSceneObject, contentManager)
		{
		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();
			_bgSound = _sceneObject.FindById<ControlNode>("sound_bg");
		}

		protected override AbstractIntervalAction GetStartAnimation()
		{
			return new SeriesAction(
				new ChangeStateAction("play", () => _bgSound.StateMachine, false),
				base.GetStartAnimation());
		}

		protected override string GetFormattedText(double minTotalBet)
		{
			// The base text, already formatted from the minimum total bet, is placed into the
			// resource's format slot.
			return string.Format(AppResources.FortunesOfGoldReelBet, base.GetFormattedText(minTotalBet));
		}

		protected override AbstractIntervalAction GetOnBetClickAnimation(int selectionNumber)
		{
			return new SeriesAction(
				base.GetOnBetClickAnimation(selectionNumber),
				new ChangeStateAction("default", () => _bgSound.StateMachine, false));
		}
	}
}
