/*
 * Manages two buttons, each paired with a progress bar that serves as its tooltip. A click fills
 * the bar, waits 3000 and empties it again; a touch release while it is open switches straight to
 * emptying. Scene objects are found in OnInitialize by the names in the overridable label and
 * tooltip properties. A HoldAction makes the buttons untouchable outside idle and during auto
 * spins. OnDispose ends any running animation and detaches the handlers.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games;

namespace BRITEVEX.Machines.Slots.NoWinLinesSlot.Components
{
    /// <summary>
    /// Компонент управления тултипами двух кнопок.
    /// На этом моменте, стоит пояснить термин тултип:
    /// Это некоторая фраза, написанная на закрытом 
    /// Полупрозрачном окне, появляющемся напротив
    /// определенной кнопки
    /// </summary>
    public class NoWinLinesTooltipComponent : SlotComponentBase
    {
        private readonly Game _game;

        private NoWinLinesPopupButtonBundle _leftButton;
        private NoWinLinesPopupButtonBundle _rightButton;
        private HoldAction _enableAction;

        /// <summary>
        /// Subclasses override these names to bind other scene objects; the names are turned into
        /// FastString and looked up in OnInitialize.
        /// </summary>
        [CanBeNull]
        protected virtual string LeftLabel {get { return "leftLabel"; }}
        [CanBeNull]
        protected virtual string LeftTooltip {get { return "leftTooltip"; }}
        [CanBeNull]
        protected virtual string RightLabel {get { return "rightLabel"; }}
        [CanBeNull]
        protected virtual string RightTooltip {get { return "rightTooltip"; }}

        public NoWinLinesTooltipComponent(Game game)
        {
            _game = game;
        }

        /// <summary>
        /// Этот класс-бандлирует кнопку и показывает дополнительный прогресс-бар возле кнопки
        /// </summary>
        private class NoWinLinesPopupButtonBundle : IDisposable
		{
			/// <summary>
			/// Time for a full run from the bar's current value to Max, or from Max to Min; a
			/// partial run takes a proportional share of it.
			/// </summary>
			private const float Duration = 500f;
			private readonly ProgressBar _progressBar;
			private readonly ActionActivator _actionActivator;
			private readonly AbstractIntervalAction _showAction;
			private readonly AbstractIntervalAction _hideAction;
			private readonly Game _game;
			private readonly Button _button;
			/// <summary>
			/// Set by a click and cleared when the sequence ends or a touch release cuts it short;
			/// clicks while it is set are ignored.
			/// </summary>
			private bool _isOpening;

			public NoWinLinesPopupButtonBundle(Game game, Button button, ProgressBar progressBar, IFramePulse pulse)
			{
				_game = game;
				_button = button;
				_progressBar = progressBar;
				_progressBar.Visible = false;
				_actionActivator = new ActionActivator(pulse);
				_button.Clicked += Click;
				_progressBar.Numeric.SetValues(0f, 0f, 100f);

				// The factories read the bar's value when they build the interpolation, so the
				// timing depends on how far the bar has moved.
				_showAction = new LazyAction(ShowAction);
				_hideAction = new LazyAction(HideAction);
			}

		    public void Dispose()
		    {
		        // A running action is ended; otherwise the activator is stopped. Both paths then
		        // detach the touch and click handlers.
		        if (_actionActivator.Action != null)
		            _actionActivator.End();
		        else
		            _actionActivator.Stop();

		        _game.Platform.TouchPanel.Up -= TouchPanelOnUp;
		        _button.Clicked -= Click;
		    }

		    public void Enable()
		    {
		        _button.IsTouchable = true;
		    }

		    public void Disable()
		    {
		        _button.IsTouchable = false;
		    }

		    private void Click()
		    {
		        if (_isOpening)
		        {
		            return;
		        }
		        // The touch handler is attached only while the tooltip is opening or showing, so a
		        // release can close it early.
		        _game.Platform.TouchPanel.Up += TouchPanelOnUp;
		        _isOpening = true;
		        _actionActivator.Action = new SequenceAction(new List<AbstractIntervalAction>
		        {
		            _showAction,
		            new EmptyAction().WithDuration(3000),
		            _hideAction
		        });
		        // When the full sequence finishes, this clears the flag and drops the touch
		        // subscription.
		        _actionActivator.Action.Done += ActionOnDone;
                _actionActivator.Start();
		    }

		    private void ActionOnDone()
		    {
		        _isOpening = false;
		        _game.Platform.TouchPanel.Up -= TouchPanelOnUp;
		    }

		    private void TouchPanelOnUp(Evtero.Input.Touch arg1, Evtero.Input.Touch arg2)
		    {
		        _game.Platform.TouchPanel.Up -= TouchPanelOnUp;
		        // Replaces the running sequence with the hide action, starting from wherever the
		        // bar stopped. For example, at value 40 it empties in 500*40/100 = 200.
		        _actionActivator.Action = _hideAction;
		        _actionActivator.Start();
		        // Cleared here so the next click can open the tooltip again.
		        _isOpening = false;
		    }

		    private AbstractIntervalAction ShowAction()
		    {
		        // Remaining share of Duration. For example, value 40 of Max 100 gives 500 -
		        // 500*40/100 = 300, so the fill speed stays the same wherever it starts.
		        var delayTime = Duration - Duration*_progressBar.Numeric.Value/_progressBar.Numeric.Max;
		        var interpolation = new InterpolateAction<float>().WithParameters(delayTime, _progressBar.Numeric.Value, _progressBar.Numeric.Max, MathHelper.LinearInterpolation);
		        // Each interpolated step is written back to the bar.
		        interpolation.ValueChange += v => _progressBar.Numeric.Value = v;
		        return new SequenceAction(
		            new FuncAction(() => _progressBar.Visible = true),
		            interpolation
		        );
		    }

		    private AbstractIntervalAction HideAction()
		    {
		        var delayTime = Duration*_progressBar.Numeric.Value/_progressBar.Numeric.Max;
		        var interpolation = new InterpolateAction<float>().WithParameters(delayTime, _progressBar.Numeric.Value, _progressBar.Numeric.Min, MathHelper.LinearInterpolation);
		        interpolation.ValueChange += v => _progressBar.Numeric.Value = v;
		        // The bar is hidden only after it has reached Min.
		        return new SequenceAction(
		            interpolation,
		            new FuncAction(() => _progressBar.Visible = false)
		        );
		    }
		}

        protected override void OnInitialize()
        {
            _leftButton = new NoWinLinesPopupButtonBundle(
                _game,
                GameEnvironment.RootScene.BFSearch<SceneObject>(FastString.Make(LeftLabel)) as Button,
                GameEnvironment.RootScene.BFSearch<SceneObject>((FastString)LeftTooltip) as ProgressBar,
                GameEnvironment.RootScene.FramePulse);

            _rightButton = new NoWinLinesPopupButtonBundle(
                _game,
                GameEnvironment.RootScene.FindById<SceneObject>(FastString.Make(RightLabel)) as Button,
                GameEnvironment.RootScene.BFSearch<SceneObject>((FastString)RightTooltip) as ProgressBar,
                GameEnvironment.RootScene.FramePulse);

            // DisableButtons and EnableButtons are passed to the HoldAction, and Hold is called at
            // once, so the buttons start held until the first Release.
            _enableAction = new HoldAction(DisableButtons, EnableButtons, false);
            _enableAction.Hold();

            // Entering idle and stopping auto spins release the hold; leaving idle and starting
            // auto spins apply it.
            StateMachine.Idle.Entering += _enableAction.Release;
            StateMachine.Idle.Exited += _enableAction.Hold;
            GameEnvironment.SlotState.StartAutospins += _enableAction.Hold;
            GameEnvironment.SlotState.StopAutospins += _enableAction.Release;
        }

        private void EnableButtons()
        {
            _rightButton.Enable();
            _leftButton.Enable();
        }

        private void DisableButtons()
        {
            _rightButton.Disable();
            _leftButton.Disable();
        }

        protected override void OnDispose()
        {
	        // The null checks cover disposal that happens before OnInitialize has created the
	        // bundles.
	        if (_leftButton != null) _leftButton.Dispose();
	        if (_rightButton != null) _rightButton.Dispose();
        }
    }
}
