/*
 * Shows a lotto promotion popup in one of four modes: new, don't-forget, coming soon and ready.
 * Callers pick the mode through a chained As* method that returns the popup itself. Each mode
 * posts named events to the state machines of two scene objects, the main promo panel and a
 * day-progress indicator, and may first fill in a text field. A touch hook is added when the popup
 * is shown, and it is removed or disposed on the close paths. Every close path ends in DoClose
 * with Unit.Nothing.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Arena.Arena.LottoBonus
{
	[SceneResource("Popups/LottoNotification/sceneLottoPromo@.object", ScreenConstructor.DeserializeFromXml)]
	public class LottoPromoPopup : Popup<Unit>
	{
		/// <summary>
		/// Created in the constructor with the close button. It is added on show and removed by
		/// ClosePopup. Its Canceled event closes the popup without calling Remove.
		/// </summary>
		private readonly TouchHook _touchHook;

		#region InitializedByAssetsManager
		protected SceneObject _lottoPromo;

		protected TextSceneObject _line2Txt;

		protected TTFSceneObject _nameText;

		protected TextSceneObject _dontForgetTitleTxt;

		protected TextSceneObject _line1Txt;

		protected TextSceneObject _dontForgetLine2Txt;

		protected TextSceneObject _dontForgetLine1Txt;

		protected Button _closeBtn;

		protected SceneObject _progress;

		#endregion

		public LottoPromoPopup(SceneObject rootSceneObject, NavigationStack navigationStack, Navigator navigator) : base(rootSceneObject)
		{
			// _closeBtn must already be assigned when this body runs, because it is passed to the
			// hook here and its Clicked event is subscribed two lines below.
			_touchHook = new TouchHook("LottoPromoPopup", navigator, navigationStack, rootSceneObject.Game.Platform.GameThreadEnvironment, _closeBtn);
			_touchHook.Canceled += () => DoClose(Unit.Nothing);
			_closeBtn.Clicked += ClosePopup;
		}

		protected override void OnBackButton()
		{
			ClosePopup();
		}

		private void ClosePopup()
		{
			_touchHook.Remove();
			DoClose(Unit.Nothing);
		}

		public override void OnShow()
		{
			// Exclusive mode is used while the popup is visible. ClosePopup undoes this with
			// Remove before closing.
			_touchHook.Add(ExclusivityState.Exclusive);
		}

		protected override void Dispose(bool disposing)
		{
			// The hook is disposed before base disposal, whichever close path ran.
			_touchHook.Dispose();
			base.Dispose(disposing);
		}

		public LottoPromoPopup AsNew()
		{
			// The new mode always shows the fourth progress step, whatever day it is.
			Progress_ShowDay4();
			LottoPromo_ShowLottoIntro();
			return this;
		}

		public LottoPromoPopup AsDontForget()
		{
			LottoPromo_ShowDontForget();
			return this;
		}

		public LottoPromoPopup AsSoon(int day)
		{
			// Only days 1 to 4 change the progress indicator. Any other value leaves it in its
			// current state but still formats the text and shows the soon state.
			switch (day)
			{
				case 1:
					Progress_ShowDay1();
					break;
				case 2:
					Progress_ShowDay2();
					break;
				case 3:
					Progress_ShowDay3();
					break;
				case 4:
					Progress_ShowDay4();
					break;
			}

			// For example, day 1 gives 3 with suffix "S", day 3 gives 1 with an empty suffix, and
			// day 4 gives 0, also with an empty suffix because 0 is not greater than 1.
			var daysRemaining = 4 - day;

			_line1Txt.Text = string.Format(AppResources.Popups_sceneLottoPromo_Text_DayToGoFor, daysRemaining, daysRemaining > 1 ? "S" : string.Empty);

			LottoPromo_ShowLottoSoon();

			return this;
		}

		public LottoPromoPopup AsReady(string name)
		{
			// A null or empty name inserts nothing. Any other name gets one leading space before
			// it is inserted into the congratulations format.
			_nameText.Text = string.Format(AppResources.Popups_sceneLottoPromo_Text_Congrats, string.IsNullOrEmpty(name) ? string.Empty : " " + name);

			LottoPromo_ShowLottoReady();

			return this;
		}

		public void LottoPromo_ShowLottoReady()
		{
			_lottoPromo.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLottoReady"));
		}

		public void LottoPromo_ShowLottoSoon()
		{
			_lottoPromo.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLottoSoon"));
		}

		public void LottoPromo_ShowLottoIntro()
		{
			_lottoPromo.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLottoIntro"));
		}

		public void LottoPromo_ShowDontForget()
		{
			_lottoPromo.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDontForget"));
		}

		public void Progress_ShowDay1()
		{
			_progress.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDay1"));
		}

		public void Progress_ShowDay3()
		{
			_progress.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDay3"));
		}

		public void Progress_ShowDay2()
		{
			_progress.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDay2"));
		}

		public void Progress_ShowDay4()
		{
			_progress.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDay4"));
		}

		protected override void InitializeComponents()
		{
			// The promo panel is looked up first because every later lookup searches beneath it
			// rather than beneath the root. The base call runs last, after all the fields are set.
			_lottoPromo = _sceneObject.FindById<SceneObject>(FastString.Make("LottoPromo"));
			_line2Txt = _lottoPromo.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
			_nameText = _lottoPromo.FindById<TTFSceneObject>(FastString.Make("NameText"));
			_dontForgetTitleTxt = _lottoPromo.FindById<TextSceneObject>(FastString.Make("DontForgetTitleTxt"));
			_line1Txt = _lottoPromo.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
			_dontForgetLine2Txt = _lottoPromo.FindById<TextSceneObject>(FastString.Make("DontForgetLine2Txt"));
			_dontForgetLine1Txt = _lottoPromo.FindById<TextSceneObject>(FastString.Make("DontForgetLine1Txt"));
			_closeBtn = _lottoPromo.FindById<Button>(FastString.Make("CloseBtn"));
			_progress = _lottoPromo.FindById<SceneObject>(FastString.Make("Progress"));
			base.InitializeComponents();
		}
	}
}
