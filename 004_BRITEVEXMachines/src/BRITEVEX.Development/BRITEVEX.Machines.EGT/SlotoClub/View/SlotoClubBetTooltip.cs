/*
 * Drives a bottom-panel bet tooltip scene by sending named events to the state machines of two
 * nodes found in the scene. A show call first switches the outer container to its spins-tooltip
 * state and then picks the eligible or not-eligible text state. The not-eligible case also fills
 * in the minimum bet. Each show then starts a one-shot timer whose expiry calls Hide. Hide returns
 * the container to its default state and tears down any live timer.
 */
using ContentSystem;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.SlotoClub.View
{
	[SceneResource("SlotoClub/Tooltips/sceneSlotoClubBottomPanelTooltip@.object", ScreenConstructor.ResolutionScaleStaticDependHor, SceneVersion.V1)]
	public class SlotoClubBetTooltip : UIControlV3
	{
		private const int ShowingTime = 3000;

		private GameTimer _autoHideTimer;

		public ControlNode _bottomTooltipContainer;

		public ControlNode _textContainer;

		public MultilineBitmapTextNode _clubPointsBySpinningTxt;

		public SlotoClubBetTooltip(ContainerNode rootNode, IHierarchicContentManager contentManager)
			: base(rootNode, contentManager)
		{
		}

		public void ShowEligibleTooltip()
		{
			BottomTooltipContainer_ShowSpinsTooltip();
			TextContainer_ShowEligible();
			InitAutoHideTimer();
		}

		public void ShowNotEligibleTooltip(double minEligibleBet)
		{
			BottomTooltipContainer_ShowSpinsTooltip();
			TextContainer_ShowNotEligible();
			// The text is set after the state event, filling the resource format string with the
			// minimum bet rendered by the comma-separated helper.
			_clubPointsBySpinningTxt.TextBlockRenderer.Text = string.Format(AppResources.SlotoClubBetTooltip, TypeExtensions.ToCommaSeparatedString(minEligibleBet));
			InitAutoHideTimer();
		}

		/// <summary>
		/// A new one-shot timer is created on each show; its Elapsed handler is Hide, which unhooks
		/// itself and clears the field when it runs.
		/// </summary>
		private void InitAutoHideTimer()
		{
			_autoHideTimer = new GameTimer(ShowingTime, Game.FramePulse, GameTimer.TimerMode.OneShot);
			_autoHideTimer.Elapsed += Hide;
			_autoHideTimer.Start();
		}

		public void Hide()
		{
			BottomTooltipContainer_Default();
			// The null check lets Hide run when no timer was started, or after the timer already
			// fired and cleared itself; then only the default event is sent.
			if (_autoHideTimer != null)
			{
				_autoHideTimer.Stop();
				_autoHideTimer.Elapsed -= Hide;
				_autoHideTimer = null;
			}
		}

		public void Destroy()
		{
			// Hide runs first so the timer is stopped and unhooked before the control is disposed.
			Hide();
			Dispose();
		}

		public void BottomTooltipContainer_Default()
		{
			_bottomTooltipContainer.StateMachine.SendEvent(new ParamEvent<string>("default"));
		}

		public void BottomTooltipContainer_ShowSpinsTooltip()
		{
			_bottomTooltipContainer.StateMachine.SendEvent(new ParamEvent<string>("ShowSpinsTooltip"));
		}

		public void TextContainer_ShowNotEligible()
		{
			_textContainer.StateMachine.SendEvent(new ParamEvent<string>("ShowNotEligible"));
		}

		public void TextContainer_ShowEligible()
		{
			_textContainer.StateMachine.SendEvent(new ParamEvent<string>("ShowEligible"));
		}

		protected override void InitializeComponents()
		{
			// Nodes are looked up by id in nesting order, each search scoped to the node found
			// before it, and all lookups finish before base initialization runs.
			_bottomTooltipContainer = base._sceneObject.FindById<ControlNode>("BottomTooltipContainer");
			_textContainer = _bottomTooltipContainer.FindById<ControlNode>("TextContainer");
			_clubPointsBySpinningTxt = _textContainer.FindById<MultilineBitmapTextNode>("ClubPointsBySpinningTxt");
			base.InitializeComponents();
		}
	}
}
