/*
 * Intro popup for the standalone tournament. It closes with PlayNow, ConnectToFacebook or ShowInfo
 * depending on the button pressed, or through the base close-button handling. The avatar container
 * is emptied at construction so a caller can add its own sprite with WithAva.
 */
using Evtero;
using Evtero.Graphics;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Machines.Tournamania.View
{
	[SceneResource("IngameTournamania/StandaloneIntroPopup/sceneUserPopup@.object", ScreenConstructor.SimpleControl)]
	public class StandaloneIntroPopup : Popup<IntroPopupResult>
	{
		#region Fields

		protected Button _playNowBtn;

		protected TextSceneObject _line2Txt;

		protected TextSceneObject _line1Txt;

		protected TextSceneObject _line3Txt;

		protected Button _closeBtn;

		protected Button _infoButton;

		protected Button _connectBtn;

		protected SceneObject _userAva;

		protected TextSceneObject _btnName;

		#endregion

		#region Constructors

		/// <summary>
		/// All buttons used here are assigned in InitializeComponents, so they must already be
		/// found when this body runs.
		/// </summary>
		public StandaloneIntroPopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
			this.HandleCloseButton(_closeBtn);
			_playNowBtn.Clicked += () => DoClose(IntroPopupResult.PlayNow);
			_connectBtn.Clicked += () => DoClose(IntroPopupResult.ConnectToFacebook);
			_infoButton.Clicked += () => DoClose(IntroPopupResult.ShowInfo);

			_btnName.Text = AppResources.Popups_btnName_PlayNow;
			// Removes whatever children the scene gives the avatar container, leaving room for the
			// sprite added by WithAva.
			_userAva.RemoveAllChildren();
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Only the constructor clears the container, so each call adds one more sprite child. The
		/// new sprite takes the container's size and adjusts to its frame pixel size; the method
		/// returns this for chaining.
		/// </summary>
		public StandaloneIntroPopup WithAva(SpriteFrameSheet sprite)
		{
			var ava = new SpriteSceneObject(Game, ContentManager);
			ava.NormalSprite.SpriteFrameSheet = sprite;
			ava.NormalSprite.DimensionSource = DimensionSource.FramePixelSizeAdjustable;

			ava.Model.Size = this._userAva.Model.Size;

			_userAva.AddChild(ava);
			return this;
		}

		#endregion

		protected override void InitializeComponents()
		{
			_playNowBtn = _sceneObject.FindById<Button>("PlayNowBtn");
			_line2Txt = _sceneObject.FindById<TextSceneObject>("Line2Txt");
			_line1Txt = _sceneObject.FindById<TextSceneObject>("Line1Txt");
			_line3Txt = _sceneObject.FindById<TextSceneObject>("Line3Txt");
			_closeBtn = _sceneObject.FindById<Button>("CloseBtn");
			_infoButton = _sceneObject.FindById<Button>("InfoButton");
			_connectBtn = _sceneObject.FindById<Button>("ConnectBtn");
			_userAva = _sceneObject.FindById<SceneObject>("UserAva");
			// BtnName is searched inside the play-now button, not under the root scene.
			_btnName = _playNowBtn.FindById<TextSceneObject>("BtnName");
			base.InitializeComponents();
		}
	}
}
