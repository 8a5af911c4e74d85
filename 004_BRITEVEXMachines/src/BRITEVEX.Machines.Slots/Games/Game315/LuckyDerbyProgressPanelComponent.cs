/*
 * Specialises the progress panel for Game315 with a skip button taken from the skip bottom panel.
 * A skip ends the progress animation and sound and sets the final value at once. The bottom-panel
 * action lists switch the skip button on when the bottom panel is disabled and off when it is
 * enabled again. Reaching progress runs the base reset explicitly, while this class's own reset
 * override only zeroes the points.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero.Actions;
using Evtero.Ext;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Machines.Slots.Games.Game315
{
	internal class LuckyDerbyProgressPanelComponent : ProgressPanelComponent
	{
		private readonly ProgressPanelSkipBottomPanelComponent _skipBottomPanel;

		public LuckyDerbyProgressPanelComponent(MachinesEventAggregator eventAggregator,
			ProgressPaneldBalanceComponent balanceComponent,
			ProgressPanelSkipBottomPanelComponent skipBottomPanel, SYDENOR.Common.Screen.ScreenController screenController) : base(eventAggregator, balanceComponent,
			new ProgressPanelConstants(20, 2), screenController)
		{
			_skipBottomPanel = skipBottomPanel;
		}

		protected override void OnStart()
		{
			base.OnStart();
			_skipBottomPanel.SkipButtonPresenter.SkipTriggered += OnSkipTriggered;
			ProgressReached += OnProgressReached;
		}

		private Task OnProgressReached(SpinResponseEx spinResponseEx)
		{
			base.ResetProgressPanel();
			return TaskUtils.CompletedTask;
		}

		protected override void OnStop()
		{
			_skipBottomPanel.SkipButtonPresenter.SkipTriggered -= OnSkipTriggered;
			ProgressReached -= OnProgressReached;
			base.OnStop();
		}

		private void OnSkipTriggered()
		{
			_progressBarAnimation.End();
			GameEnvironment.ReelEngine.StopAnimation(_lastAnimationEntity,string.Empty);

			GameEnvironment.IconModel
				.GetIconSound(ProgressPanelConstants.IconIndex)
				.Stop();

			Slider.PostStateMachineEvent(_panelConstants.SliderShineAnimation);
			// When _points is 0 the bar shows _pointsMax; otherwise it shows the current count, so
			// 7 shows 7.
			SetProgressValue(_points == 0 ? _pointsMax : _points);
		}

		protected override void DisableBottomPanel(List<AbstractIntervalAction> actions)
		{
			base.DisableBottomPanel(actions);
			actions.Add(new FuncAction(() => _skipBottomPanel.SkipButtonPresenter.Enable(), true));
		}

		protected override void EnableBottomPanel(List<AbstractIntervalAction> actions)
		{
			// Disabling the skip button is queued before the base actions, while
			// DisableBottomPanel queues enabling it after them.
			actions.Add(new FuncAction(() => _skipBottomPanel.SkipButtonPresenter.Disable(), true));
			base.EnableBottomPanel(actions);
		}

		protected override void ResetProgressPanel()
		{
			_points = 0;
		}

		protected override void ViewPortOffsetChanged(float offset)
		{
			// A positive offset selects panel 0; zero or a negative offset selects panel 1.
			_activePanel = offset > 0 ? 0 : 1;
			AdjustPanel();
		}

		protected override void SetSizePanel()
		{
			_eventAggregator
				.ViewPortOffsetReplay
				.WeakSubscribe(this, (o, p) => o.ViewPortOffsetChanged(p));
		}
	}
}
