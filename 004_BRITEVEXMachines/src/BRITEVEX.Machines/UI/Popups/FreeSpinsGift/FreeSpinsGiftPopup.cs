/*
 * Popup that tells the player about free or gift spins and closes with no result value when the
 * start button is pressed. A caller picks the message with one of the two With methods. Each
 * method sets the title and count text and moves the Pages state machine to the matching page.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Machines.UI.Popups.FreeSpinsGift
{
	[SceneResource("Popups/FreeSpinsGiftsPopup/sceneFreeSpinsGiftsPopup@.object", ScreenConstructor.SimpleControl)]
	public class FreeSpinsGiftPopup : Popup<Unit>
	{
		#region Fields
		protected TextSceneObject _titleText;

		protected Button _startBtn;

		protected TextSceneObject _tITLE_0;

		protected SceneObject _pages;

		protected TextSceneObject _btnName;

		#endregion
		#region Constructors
		/// <summary>
		/// The fields used here are assigned only in InitializeComponents, so they must already be
		/// filled when this body runs.
		/// </summary>
		public FreeSpinsGiftPopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
			_btnName.Text = AppResources.Popups_btnName_Start;
			_startBtn.Clicked += () => DoClose(Unit.Nothing);
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Returns this so the call can be chained after construction. For example, a count of 5
		/// puts "5" in TITLE_0 and posts ShowPage1.
		/// </summary>
		public FreeSpinsGiftPopup WithFreeSpinsCount(int count)
		{
			_titleText.Text = AppResources.Popups_title_YouHaveWon;
			_tITLE_0.Text = count.ToString();
			Pages_ShowPage1();
			return this;
		}

		/// <summary>
		/// Same as WithFreeSpinsCount, but with the other title resource and ShowPage2.
		/// </summary>
		public FreeSpinsGiftPopup WithGiftSpisCount(int count)
		{
			_titleText.Text = AppResources.Popups_title_Your;
			_tITLE_0.Text = count.ToString();
			Pages_ShowPage2();
			return this;
		}
		#endregion

		public void Pages_ShowPage2()
		{
			_pages.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPage2"));
		}

		public void Pages_ShowPage1()
		{
			_pages.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPage1"));
		}

		protected override void InitializeComponents()
		{
			_titleText = _sceneObject.FindById<TextSceneObject>("TitleText");
			_startBtn = _sceneObject.FindById<Button>("StartBtn");
			_tITLE_0 = _sceneObject.FindById<TextSceneObject>("TITLE_0");
			_pages = _sceneObject.FindById<SceneObject>("Pages");
			// BtnName is searched under the start button, not under the root scene.
			_btnName = _startBtn.FindById<TextSceneObject>("BtnName");
			base.InitializeComponents();
		}
	}
}
