/*
 * Bottom panel for a portrait slot layout, loaded from a scene resource. It shows total bet,
 * balance and total win, and hosts the spin/stop button. Touches on the spin button go through a
 * long-tap filter, with Click as the action, and Click then spins or stops according to the
 * current button state. The base class's spin and stop enable/disable hooks map to numbered visual
 * states on the button's state machine. Scene nodes are looked up by id in InitializeComponents,
 * which must already have run when the constructor body attaches to the spin button.
 */
using System;

using ContentSystem.Scenes;

using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

using SYDENOR.Common.UI;

using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.GameMode.Games.Game10289.Slot
{
	[SceneResource("Panels/BottomInSlot/sceneCastom16x9.object", ScreenConstructor.Hardware, SceneVersion.Max)]
	public class GameModeOzPortraitBottomPanel : AbstractCustomMachineBottomPanel, IBottomBalanceBlock
	{
		private readonly LongTapEventFilter _longTapEventFilter;
		public ButtonNode _spinBtn;
		public BitmapTextNode _totalBetValueTxt;
		public BitmapTextNode _balanseValueTxt;
		public BitmapTextNode _winValueTxt;
		public BitmapTextNode _stopNumberTxt;
		public BitmapTextNode _stopNumberTxtDisabled;

		public GameModeOzPortraitBottomPanel(ContainerNode rootSceneObject, IHierarchicContentManager contentManager)
			: base(rootSceneObject, contentManager)
		{
			_longTapEventFilter = new LongTapEventFilter();
			// Each touch event is handed to the filter together with Click as the action to run.
			_spinBtn.TouchEvent += (w, e) => _longTapEventFilter.TouchEventFilter(e, Click);
		}

		public override bool SpinStopButtonTouchable
		{
			// Touchable is simply the inverse of the button's Disabled flag.
			get => !_spinBtn.Disabled;
			set => _spinBtn.Disabled = !value;
		}

		public override void ChangeTotalWinText(string text)
		{
			_winValueTxt.ChangeText(text);
		}

		public override void ChangeTotalBetText(string text)
		{
			_totalBetValueTxt.ChangeText(text);
		}

		public override void Click()
		{
			switch (SpinButtonState)
			{
				case MachineBottomPanelSpinButtonState.Spin:
					DoSpin();
					break;
				case MachineBottomPanelSpinButtonState.Stop:
					DoStop();
					break;
				default:
					// Any state other than Spin or Stop throws.
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Spin enable and disable use the fourth pair of button states, and stop enable and
		/// disable use the second pair.
		/// </summary>
		protected override void OnSpinEnable()
		{
			SpinBtn_Up4();
		}

		protected override void OnSpinDisable()
		{
			SpinBtn_Dis4();
		}

		protected override void OnStopEnable()
		{
			SpinBtn_Up2();
		}

		protected override void OnStopDisable()
		{
			SpinBtn_Dis2();
		}

		public override BitmapTextNode TotalBetText
		{
			get { return _totalBetValueTxt; }
		}

		public void SetBalance(double amount, bool fractional, bool animate = true)
		{
			// The amount is cast to long, so 1234.99 shows as 1234, and the fractional flag isn't
			// used. The animated path passes 500 as the animation length.
			if (animate)
				_balanseValueTxt.AnimateLongValue((long) amount, 500);
			else
				_balanseValueTxt.ChangeText((long) amount);
		}

		#region ButtonsStateMachines

		public void SpinBtn_Up()
		{
			// Each of these methods sends its string as an event to the button's state machine,
			// which switches the button's look.
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		public void SpinBtn_Dis()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("dis"));
		}

		public void SpinBtn_Up2()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("up2"));
		}

		public void SpinBtn_Dis2()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("dis2"));
		}

		public void SpinBtn_Up3()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("up3"));
		}

		public void SpinBtn_Dis3()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("dis3"));
		}

		public void SpinBtn_Up4()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("up4"));
		}

		public void SpinBtn_Dis4()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("dis4"));
		}

		public void SpinBtn_Up5()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("up5"));
		}

		public void SpinBtn_Dis5()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("dis5"));
		}

		public void SpinBtn_Up6()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("up6"));
		}

		public void SpinBtn_Dis6()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("dis6"));
		}

		#endregion

		protected override void InitializeComponents()
		{
			_spinBtn = _sceneObject.FindById<ButtonNode>("SpinBtn");
			_totalBetValueTxt = _sceneObject.FindById<BitmapTextNode>("TotalBetValueTxt");
			_balanseValueTxt = _sceneObject.FindById<BitmapTextNode>("BalanseValueTxt");
			_winValueTxt = _sceneObject.FindById<BitmapTextNode>("WinValueTxt");
			// The stop-count texts are looked up under the spin button, so the button has to be
			// found first.
			_stopNumberTxt = _spinBtn.FindById<BitmapTextNode>("StopNumberTxt");
			_stopNumberTxtDisabled = _spinBtn.FindById<BitmapTextNode>("StopNumberTxtDisabled");

			base.InitializeComponents();
		}
	}
}
