/*
 * Shows the reminder version of the friends-permissions popup. It has the same Next and close
 * buttons, and both end it with no result value. With records two things before returning the
 * popup for chaining: a UI screen path through TrackUI, and an impression event tagged with the
 * reminder dialog type. The Next button's label is set from app resources. Its child lookups
 * mirror those of the first permissions popup, with the button label found beneath the Next
 * button.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Extensions;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Arena.Arena.MegaBonus
{
	[SceneResource("Popups/LobbyPopups/sceneMegaBonusFriendsPermissionsReminder@.object", ScreenConstructor.DeserializeFromXml)]
	public class MegaBonusFriendsPermissionsReminderPopup : Popup<Unit>
	{
		#region InitializedByAssetsManager
		protected TextSceneObject _line2Txt;

		protected TextSceneObject _line1Txt;

		protected Button _nextBtn;

		protected TextSceneObject _line3Txt;

		protected TextSceneObject _line4Txt;

		protected TextSceneObject _titleTxt;

		protected Button _closeBtn;

		protected TextSceneObject _btnName;

		#endregion
		
		public MegaBonusFriendsPermissionsReminderPopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
			// The buttons and the label are used here, so they must already have been found by
			// InitializeComponents before this body runs.
			HandleCloseButton(_closeBtn);
			_nextBtn.Clicked += () => DoClose(Unit.Nothing);
			_btnName.Text = AppResources.Popups_btnName_Next;
		}

		internal Popup<Unit> With(RenvatraAnalytics analytics)
		{
			// The screen path is tracked before the event is logged. The event itself is built
			// lazily through a factory lambda.
			analytics.TrackUI("/Mega-Bonus/FB-20-reminder/");
			analytics.LogEvent(() => new PreLoginFbDialogImpressionSuccess(FbDialogTypes.POST_20_REMINDER));

			return this;
		}

		protected override void InitializeComponents()
		{
			_line2Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
			_line1Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
			_nextBtn = _sceneObject.FindById<Button>(FastString.Make("NextBtn"));
			_line3Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line3Txt"));
			_line4Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line4Txt"));
			_titleTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
			_closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
			// _nextBtn is assigned a few lines earlier, which this nested lookup depends on.
			_btnName = _nextBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
			base.InitializeComponents();
		}
	}
}
