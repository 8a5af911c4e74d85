/*
 * Builds a service popup where the user picks a time multiplier of 1, 2, 4 or 8 from four
 * checkboxes, presses reset, or scrolls through a ServicePopupContent made by the UI factory.
 * InitializeComponents finds the child widgets by id. The constructor then labels them, wires the
 * click handlers and puts the content in a scroll area. Clicks keep one speed box pressed and
 * report the result through TimeMultiplicatorChanged, and reset clicks are passed on through
 * ResetClicked.
 */
using System;
using System.Linq;
using BRITEVEX.Arena.Dev.UI.Boxes;
using BRITEVEX.Arena.Dev.UI.Gifts;
using BRITEVEX.Shared.Resources;
using BRITEVEX.UI.TournamentScreens;
using Evtero;
using Evtero.Scene;
using Evtero.Events;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Arena.Dev.UI
{
	[SceneResource("Popups/ServicePopup/sceneServicePopup@.object", ScreenConstructor.ComplexLazy)]
	public class ServicePopup : Popup<Unit>
	{
		protected CheckBox _speedCheckbox3;
		protected CheckBox _speedCheckbox2;
		protected CheckBox _speedCheckbox1;
		protected CheckBox _speedCheckbox0;
		protected SceneObject _scrollBarContainer;
		protected SceneObject _placeItem;
		protected TextSceneObject _titleText;
		protected Button _resetBtn;
		protected Button _closeBtn;
		protected TextSceneObject _speedCheckbox3BtnName;
		protected TextSceneObject _speedCheckbox2BtnName;
		protected TextSceneObject _speedCheckbox1BtnName;
		protected TextSceneObject _speedCheckbox0BtnName;
		protected TextSceneObject _resetBtnBtnName;

		readonly UIFactory _uiFactory;

		/// <summary>
		/// The fields used in this body must already be set by InitializeComponents. Each lambda
		/// captures its checkbox with a fixed multiplier: box 0 reports 1, box 1 reports 2, box 2
		/// reports 4 and box 3 reports 8.
		/// </summary>
		public ServicePopup(SceneObject rootSceneObject, UIFactory uiFactory)
			: base(rootSceneObject)
		{
			_uiFactory = uiFactory;

			HandleCloseButton(_closeBtn);
			_resetBtn.Clicked += ResetBtnOnClicked;
			_speedCheckbox0BtnName.Text = "1X >";
			_speedCheckbox1BtnName.Text = "2X >>";
			_speedCheckbox2BtnName.Text = "4X >>";
			_speedCheckbox3BtnName.Text = "8X >>";
			_speedCheckbox0.Clicked += () => CheckBoxClick(_speedCheckbox0, 1);
			_speedCheckbox1.Clicked += () => CheckBoxClick(_speedCheckbox1, 2);
			_speedCheckbox2.Clicked += () => CheckBoxClick(_speedCheckbox2, 4);
			_speedCheckbox3.Clicked += () => CheckBoxClick(_speedCheckbox3, 8);
			_resetBtnBtnName.Text = AppResources.Popups_btnName_Reset;

			Content = _uiFactory.CreateAndInitialize<ServicePopupContent>();
			SetContent(Content);
		}

		/// <summary>
		/// The content is wrapped in a scroll area as large as the content model. A slider sized to
		/// _scrollBarContainer is made for that area, and the scroll area itself goes into
		/// _placeItem.
		/// </summary>
		void SetContent(ServicePopupContent content)
		{
			var srollArea = new ScrollArea(Game, content.Model.Size);
			srollArea.AddContent(content);

			var sliderContainer = MvcUtils.CreateSliderForScroll(_uiFactory, srollArea, _scrollBarContainer.Model.Size);
			_scrollBarContainer.AddChild(sliderContainer);

			_placeItem.AddChild(srollArea);
		}

		public ServicePopupContent Content { get; private set; }

		/// <summary>
		/// Starting as an empty delegate lets ResetBtnOnClicked invoke it with no subscribers and
		/// no null check.
		/// </summary>
		private Action _resetClicked = () => { };
		public event Action ResetClicked
		{
			add { _resetClicked += value; }
			remove { _resetClicked -= value; }
		}

		void ResetBtnOnClicked()
		{
			_resetClicked();
		}

		/// <summary>
		/// Starts empty for the same reason, so CheckBoxClick can always invoke it.
		/// </summary>
		private Action<int> _timeMultiplicatorChanged = param => { };
		public event Action<int> TimeMultiplicatorChanged
		{
			add { _timeMultiplicatorChanged += value; }
			remove { _timeMultiplicatorChanged -= value; }
		}

		/// <summary>
		/// Runs after the click has toggled sender. If sender is now down, the other three are
		/// released and its speed is reported: clicking 4X while 2X is down releases 2X and reports
		/// 4. If sender was released instead, box 0 is pressed and 1 is reported, so clicking 4X
		/// again falls back to 1X.
		/// </summary>
		void CheckBoxClick(CheckBox sender, int speed)
		{
			var cbs = new [] {_speedCheckbox0, _speedCheckbox1, _speedCheckbox2, _speedCheckbox3};

			if (sender.Down)
			{
				foreach (var cb in cbs.Where(x => x != sender))
				{
					cb.Down = false;
				}
				_timeMultiplicatorChanged(speed);
			}
			else
			{
				_speedCheckbox0.Down = true;
				_timeMultiplicatorChanged(1);
			}
		}

		/// <summary>
		/// The getter returns the multiplier of the first pressed box in order 0 to 3, or 1 if none
		/// is down. The setter only presses the matching box, or box 0 for any value outside 1, 2,
		/// 4 and 8. It releases no other box and raises no event.
		/// </summary>
		public int CurrentTimeMultiplicator
		{
			get
			{
				if (_speedCheckbox0.Down)
				{
					return 1;
				}
				if (_speedCheckbox1.Down)
				{
					return 2;
				}
				if (_speedCheckbox2.Down)
				{
					return 4;
				}
				if (_speedCheckbox3.Down)
				{
					return 8;
				}
				return 1;
			}
			set
			{
				switch (value)
				{
					case 1:
						_speedCheckbox0.Down = true;
						break;
					case 2:
						_speedCheckbox1.Down = true;
						break;
					case 4:
						_speedCheckbox2.Down = true;
						break;
					case 8:
						_speedCheckbox3.Down = true;
						break;
					default:
						_speedCheckbox0.Down = true;
						break;
				}
			}
		}

		/// <summary>
		/// Each of these helpers posts one named event, "disabled" or "up", to the state machine of
		/// one speed checkbox.
		/// </summary>
		public void SpeedCheckbox3_Disabled()
		{
			_speedCheckbox3.StateMachine.PostEvent(new ParamEvent<FastString>("disabled"));
		}

		public void SpeedCheckbox3_Up()
		{
			_speedCheckbox3.StateMachine.PostEvent(new ParamEvent<FastString>("up"));
		}

		public void SpeedCheckbox2_Disabled()
		{
			_speedCheckbox2.StateMachine.PostEvent(new ParamEvent<FastString>("disabled"));
		}

		public void SpeedCheckbox2_Up()
		{
			_speedCheckbox2.StateMachine.PostEvent(new ParamEvent<FastString>("up"));
		}

		public void SpeedCheckbox1_Disabled()
		{
			_speedCheckbox1.StateMachine.PostEvent(new ParamEvent<FastString>("disabled"));
		}

		public void SpeedCheckbox1_Up()
		{
			_speedCheckbox1.StateMachine.PostEvent(new ParamEvent<FastString>("up"));
		}

		public void SpeedCheckbox0_Disabled()
		{
			_speedCheckbox0.StateMachine.PostEvent(new ParamEvent<FastString>("disabled"));
		}

		public void SpeedCheckbox0_Up()
		{
			_speedCheckbox0.StateMachine.PostEvent(new ParamEvent<FastString>("up"));
		}

		/// <summary>
		/// Each BtnName label is searched inside its own checkbox or button, so those parents are
		/// found first.
		/// </summary>
		protected override void InitializeComponents()
		{
			_speedCheckbox3 = _sceneObject.FindById<CheckBox>("SpeedCheckbox3");
			_speedCheckbox2 = _sceneObject.FindById<CheckBox>("SpeedCheckbox2");
			_speedCheckbox1 = _sceneObject.FindById<CheckBox>("SpeedCheckbox1");
			_speedCheckbox0 = _sceneObject.FindById<CheckBox>("SpeedCheckbox0");
			_scrollBarContainer = _sceneObject.FindById<SceneObject>("ScrollBarContainer");
			_placeItem = _sceneObject.FindById<SceneObject>("PlaceItem");
			_titleText = _sceneObject.FindById<TextSceneObject>("TitleText");
			_resetBtn = _sceneObject.FindById<Button>("ResetBtn");
			_closeBtn = _sceneObject.FindById<Button>("CloseBtn");
			_speedCheckbox3BtnName = _speedCheckbox3.FindById<TextSceneObject>("BtnName");
			_speedCheckbox2BtnName = _speedCheckbox2.FindById<TextSceneObject>("BtnName");
			_speedCheckbox1BtnName = _speedCheckbox1.FindById<TextSceneObject>("BtnName");
			_speedCheckbox0BtnName = _speedCheckbox0.FindById<TextSceneObject>("BtnName");
			_resetBtnBtnName = _resetBtn.FindById<TextSceneObject>("BtnName");

			base.InitializeComponents();
		}
	}
}
