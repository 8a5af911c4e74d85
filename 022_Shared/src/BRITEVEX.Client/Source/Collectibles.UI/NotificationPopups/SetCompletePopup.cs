/*
 * Shows the popup for a finished card set. It loads the set image, counts the coin reward up from
 * 1,000 to the granted amount, and plays the headline, prize and sound state-machine animations in
 * order. Callers chain the optional WithShareCheckboxState and then SetData before the popup is
 * shown, because OnShow uses the amount that SetData stored. For branded sets, a table keyed by
 * album id picks a customizer, which writes the message back through SetBrandInfoMessage. The
 * check button, the close button and the back button all start the coin-fly and balance-indication
 * sequence.
 */
using ContentSystem.Assets;
using ContentSystem.Scenes;
using EventBus;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using BRITEVEX.CoinsFlyAnimation.Api.Settings;
using BRITEVEX.CommonViews;
using BRITEVEX.CommonViews.BalanceAnimation;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Shared.Collectibles.Settings;
using BRITEVEX.Shared.Collectibles.UI.NotificationPopups.Customizers;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.TextResources;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups
{
	using CollectiblesSettings = BRITEVEX.Shared.Collectibles.Settings.CollectiblesSettings;

	/// <summary>
	/// Registers the standard and puzzle set scene files for XHDPI; the node ids looked up in
	/// InitializeComponents must exist in the loaded scene.
	/// </summary>
	[MultiSceneResource(SceneVersion.XHDPI, "Collectibles/Popups/FinishSet/sceneCollectiblesSetPopup@.object",
		"Collectibles/Popups/FinishSet/sceneCollectiblesPuzzleSetPopup@.object")]
	[SceneResource("Collectibles/Popups/FinishSet/sceneCollectiblesSetPopup@.object", ScreenConstructor.SharedCM, SceneVersion.XHDPI)]
	public class SetCompletePopup : PopupV3<SharingPopupResult>, IBalanceIndication
	{
		/// <summary>
		/// Built in the constructor with this popup passed as both indication arguments;
		/// CheckBtnClicked awaits its ShowAnim as its last step, and Dispose releases it.
		/// </summary>
		public BalanceIndicationAnimator BalanceIndicationAnimator;

		/// <summary>
		/// Start value of the counter: SetData shows 1,000 at once, and PerformAnimation counts
		/// from there to the reward, e.g. from 1,000 up to 50,000 for a 50,000 reward.
		/// </summary>
		private const int AnimateWinAmountFrom = 1000;

		private readonly WebImageNode _webImageControl;
		private readonly SlotoCardsUrlResolver _slotoCardsUrlResolver;
		private readonly IEventBusPublisher _eventBusPublisher;
		private CheckBoxStateDecorator _checkBoxStateDecorator;
		/// <summary>
		/// Set by SetData and read only when OnShow starts the counter, so SetData must be called
		/// before the popup is shown.
		/// </summary>
		private long _amount;
		/// <summary>
		/// Becomes true only after the whole intro animation has finished; until then
		/// CloseWithResult reports Cancel even if the share box is checked.
		/// </summary>
		private bool _shareWasShown;

		/// <summary>
		/// Scene nodes that InitializeComponents fills by id; each one is found under a parent node
		/// assigned earlier in that method.
		/// </summary>
		public ControlNode _collectiblesSetPopup;
		public ControlNode _introSound;
		public ControlNode _counterSound;
		public ControlNode _pickedSound;
		public ControlNode _transformSound;
		public ContainerNode _dialog;
		public ControlNode _finishAnim;
		public ControlNode _prizes;
		public ControlNode _headLine;
		public ButtonNode _closeBtn;
		public CheckBoxNode _ckx_share;
		public ButtonNode _checkBtn;
		public ContainerNode _coinIcon;
		public BitmapTextNode _amountTxt;
		public BitmapTextNode _brandedInfo;
		public RenderTargetNode _logo;
		public ControlNode _stars;
		public RenderTargetNode _titleAnim;
		public RenderTargetNode _titleAnim_;
		public ContainerNode _setIcon;

		/// <summary>
		/// Maps an album id to the customizer for its branded sets; an album without an entry keeps
		/// the default branded text. The collection initializer adds the keys one at a time, so two
		/// albums with the same id would throw during construction.
		/// </summary>
		private readonly Dictionary<int, ISetCompletePopupCustomizer> _albumToPopupCustomizerMap = new Dictionary
			<int, ISetCompletePopupCustomizer>
		{
			{CollectiblesSettings.FirstCollection.ThirdAlbum.Id, new SetCompletePopupCollection2018ThirdAlbumCustomizer()},
			{CollectiblesSettings.FirstCollection.FourthAlbum.Id, new SetCompletePopupCollection2018FourthAlbumCustomizer()},
			{CollectiblesSettings.SecondCollection.FirstAlbum.Id, new SetCompletePopupCollection2019FirstAlbumCustomizer()},
			{CollectiblesSettings.SecondCollection.SecondAlbum.Id, new SetCompletePopupCollection2019SecondAlbumCustomizer()},
			{CollectiblesSettings.SecondCollection.ThirdAlbum.Id, new SetCompletePopupCollection2019ThirdAlbumCustomizer()},
			{CollectiblesSettings.SecondCollection.FourthAlbum.Id, new SetCompletePopupCollection2019FourthAlbumCustomizer()}
		};

		/// <summary>
		/// The body uses _setIcon, _checkBtn and _closeBtn, so InitializeComponents must have
		/// assigned them before it runs.
		/// </summary>
		public SetCompletePopup(ContainerNode rootNode, WebImageLoader webImageLoader, IHierarchicContentManager contentManager,
			BalanceIndicationSettings balanceIndicationSettings, SlotoCardsUrlResolver slotoCardsUrlResolver,
			IEventBusPublisher eventBusPublisher) : base(rootNode, contentManager)
		{
			_slotoCardsUrlResolver = slotoCardsUrlResolver;
			_eventBusPublisher = eventBusPublisher;
			BalanceIndicationAnimator = new BalanceIndicationAnimator(balanceIndicationSettings, BalanceIndicationScreen.CollectiblesFinishSet, this, this, true, 0.8f);
			_webImageControl = new WebImageNode(rootNode.Game, webImageLoader, true);
			// The web image is placed inside the set icon node, so the downloaded set picture
			// appears under the logo node.
			_setIcon.AddChild(_webImageControl);
			// Close uses the same handler as check, so closing also plays the coin collection
			// sequence instead of dismissing at once.
			_checkBtn.Clicked += CheckBtnClicked;
			_closeBtn.Clicked += CheckBtnClicked;
		}

		/// <summary>
		/// Optional; binds the share checkbox to the stored setting. If this is never called,
		/// _checkBoxStateDecorator stays null and OnShow and Dispose skip it. Returns this for
		/// chaining.
		/// </summary>
		public SetCompletePopup WithShareCheckboxState(SettingProperty<bool> shareValueHolder)
		{
			_checkBoxStateDecorator = new CheckBoxStateDecorator(shareValueHolder, _ckx_share);
			return this;
		}

		/// <summary>
		/// Loads the set image through the resolver's mobile URL, shows the counter's start value,
		/// stores the reward and updates the branded text; returns this for chaining.
		/// </summary>
		public SetCompletePopup SetData(SetModel setModel, long value)
		{
			_webImageControl.Url = _slotoCardsUrlResolver.GetImageUrlWithMobileUrlPostfix(setModel.ImageUrlTemplate);
			_amountTxt.TextLineRenderer.Text = string.Format(AppResources.CoinsAmountText, AnimateWinAmountFrom.ToCommaSeparatedString());
			_amount = value;
			UpdateWildCardBadge(setModel);
			return this;
		}

		public void SetBrandInfoMessage(string message)
		{
			_brandedInfo.TextLineRenderer.Text = message;
		}

		/// <summary>
		/// A branded set shows brandedInfo and lets its album's customizer set the text; for an
		/// unmapped album the text stays as it was. An unbranded set hides the label.
		/// </summary>
		private void UpdateWildCardBadge(SetModel setModel)
		{
			if (setModel.IsBranded)
			{
				_brandedInfo.Hidden = false;
				var customizer = TryGetCustomizer(setModel);
				customizer?.Customize(this, setModel);
			}
			else
			{
				_brandedInfo.Hidden = true;
			}
		}

		private ISetCompletePopupCustomizer TryGetCustomizer(SetModel setModel)
		{
			// TryGetValue leaves result null when the album id has no entry, and the caller
			// handles that with ?.
			_albumToPopupCustomizerMap.TryGetValue(setModel.AlbumId, out var result);
			return result;
		}

		/// <summary>
		/// The checkbox state is synced before the animation starts, and _shareWasShown is set only
		/// after the awaited animation ends.
		/// </summary>
		public override async void OnShow()
		{
			base.OnShow();
			_checkBoxStateDecorator?.UpdateCheckBoxState();
			await PerformAnimation(_amount);
			_shareWasShown = true;
		}

		protected override void OnBackButton()
		{
			CheckBtnClicked();
		}

		/// <summary>
		/// Stops the intro sound, starts the coin fly from the coin icon over the event bus, then
		/// waits for the prizes state change before running the balance indication.
		/// </summary>
		private async void CheckBtnClicked()
		{
			IntroSound_Off();
			TransformSound_Play();
			_eventBusPublisher.Publish("SM.Arena:Coins", "StartCoinsAnimation", CoinsFlyAnimationSettingsFactory.DefaultFromNode(_coinIcon));
			await _prizes.PostStateMachineEventAsync("ShowCoinsPrizes");
			await BalanceIndicationAnimator.ShowAnim();
		}

		/// <summary>
		/// Plays the intro sound, awaits the headline appearance, shows the prizes with the counter
		/// sound, and interpolates the counter from 1,000 to winAmount over a duration of 3000
		/// driven by FramePulse. It then shows the static headline, the card-and-coins animation
		/// and the picked sound.
		/// </summary>
		private async Task PerformAnimation(long winAmount)
		{
			IntroSound_Play();
			await _headLine.PostStateMachineEventAsync("ShowAppearanceGoodJob");
			Prizes_ShowPrizes();
			CounterSound_Play();
			using (var animator = new Animator(FramePulse))
			{
				await animator.LinearInterpolationAsync(3000,
					AnimateWinAmountFrom, winAmount, v =>
					{
						// Reformats the coins label for every interpolated value, e.g. 1,000, then
						// 25,500 partway, then 50,000 at the end.
						_amountTxt.TextLineRenderer.Text = string.Format(AppResources.CoinsAmountText, v.ToCommaSeparatedString());
					});
			}
			HeadLine_StaticGoodJob();
			FinishAnim_ShowCardAndCoinsAnim();
			PickedSound_Play();
		}

		public void FadeOutAction()
		{
			CollectiblesSetPopup_ShowSetPopupFadeOut();
		}

		public void MoneyAnim()
		{
		}

		public void PlayCoinsSound()
		{
		}

		public void DisableButtons()
		{
			// Only the check button is disabled; the close and back buttons still reach
			// CheckBtnClicked.
			_checkBtn.Disabled = true;
		}

		public void CloseWithResult()
		{
			// HasShared requires both a finished intro and a checked share box; any other state
			// closes with Cancel.
			DoClose(_shareWasShown && _ckx_share.Checked ? SharingPopupResult.HasShared : SharingPopupResult.Cancel);
		}

		public BalanceIndicationConfiguration GetBalanceIndicationConfiguration()
		{
			return new BalanceIndicationConfiguration();
		}

		protected override void Dispose(bool disposing)
		{
			// The managed parts are released only when disposing is true; the decorator may be
			// null if WithShareCheckboxState was never called.
			if (disposing)
			{
				_checkBoxStateDecorator?.Dispose();
				BalanceIndicationAnimator.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// These wrappers post named events to the scene's state machines; each string must match
		/// an event name in the scene file.
		/// </summary>
		public void CollectiblesSetPopup_ShowSetPopup()
		{
			_collectiblesSetPopup.PostStateMachineEvent("ShowSetPopup");
		}

		public void CollectiblesSetPopup_ShowSetPopupFadeOut()
		{
			_collectiblesSetPopup.PostStateMachineEvent("ShowSetPopupFadeOut");
		}

		public void FinishAnim_HideCardAndCoinsAnim()
		{
			_finishAnim.PostStateMachineEvent("HideCardAndCoinsAnim");
		}

		public void FinishAnim_ShowCardAndCoinsAnim()
		{
			_finishAnim.PostStateMachineEvent("ShowCardAndCoinsAnim");
		}

		public void Ckx_share_NoSoundHover()
		{
			_ckx_share.PostStateMachineEvent("noSoundHover");
		}

		public void Ckx_share_YesSoundHover()
		{
			_ckx_share.PostStateMachineEvent("yesSoundHover");
		}

		public void Ckx_share_Up()
		{
			_ckx_share.PostStateMachineEvent("up");
		}

		public void CheckBtn_NoSoundHover()
		{
			_checkBtn.PostStateMachineEvent("noSoundHover");
		}

		public void CheckBtn_YesSoundHover()
		{
			_checkBtn.PostStateMachineEvent("yesSoundHover");
		}

		public void CheckBtn_Up()
		{
			_checkBtn.PostStateMachineEvent("up");
		}

		public void Prizes_HidePrizes()
		{
			_prizes.PostStateMachineEvent("HidePrizes");
		}

		public void Prizes_ShowPrizes()
		{
			_prizes.PostStateMachineEvent("ShowPrizes");
		}

		public void Prizes_ShowCoinsPrizes()
		{
			_prizes.PostStateMachineEvent("ShowCoinsPrizes");
		}

		public void HeadLine_HideHeadLine()
		{
			_headLine.PostStateMachineEvent("HideHeadLine");
		}

		public void HeadLine_ShowAppearanceGoodJob()
		{
			_headLine.PostStateMachineEvent("ShowAppearanceGoodJob");
		}

		public void HeadLine_StaticGoodJob()
		{
			_headLine.PostStateMachineEvent("StaticGoodJob");
		}

		public void Stars_Start()
		{
			_stars.PostStateMachineEvent("Start");
		}

		public void Stars_Loop()
		{
			_stars.PostStateMachineEvent("loop");
		}

		public void CloseBtn_NoSoundHover()
		{
			_closeBtn.PostStateMachineEvent("noSoundHover");
		}

		public void CloseBtn_YesSoundHover()
		{
			_closeBtn.PostStateMachineEvent("yesSoundHover");
		}

		public void CloseBtn_Up()
		{
			_closeBtn.PostStateMachineEvent("up");
		}

		public void IntroSound_Off()
		{
			_introSound.PostStateMachineEvent("off");
		}

		public void IntroSound_Play()
		{
			_introSound.PostStateMachineEvent("play");
		}

		public void IntroSound_SoundGoodjob()
		{
			_introSound.PostStateMachineEvent("sound_goodjob");
		}

		public void IntroSound_SoundGameLogo()
		{
			_introSound.PostStateMachineEvent("sound_game_logo");
		}

		public void IntroSound_SoundStamp()
		{
			_introSound.PostStateMachineEvent("sound_stamp");
		}

		public void IntroSound_SoundBackground()
		{
			_introSound.PostStateMachineEvent("sound_background");
		}

		public void CounterSound_Off()
		{
			_counterSound.PostStateMachineEvent("off");
		}

		public void CounterSound_Play()
		{
			_counterSound.PostStateMachineEvent("play");
		}

		public void PickedSound_Off()
		{
			_pickedSound.PostStateMachineEvent("off");
		}

		public void PickedSound_Play()
		{
			_pickedSound.PostStateMachineEvent("play");
		}

		public void PickedSound_SoundPicked2()
		{
			_pickedSound.PostStateMachineEvent("sound_picked2");
		}

		public void TransformSound_Off()
		{
			_transformSound.PostStateMachineEvent("off");
		}

		public void TransformSound_Play()
		{
			_transformSound.PostStateMachineEvent("play");
		}

		protected override void InitializeComponents()
		{
			// Lookups run from the scene root downward, so each parent node is assigned before its
			// children are searched; base.InitializeComponents runs last.
			_collectiblesSetPopup = _sceneObject.FindById<ControlNode>("CollectiblesSetPopup");
			_introSound = _sceneObject.FindById<ControlNode>("IntroSound");
			_counterSound = _sceneObject.FindById<ControlNode>("CounterSound");
			_pickedSound = _sceneObject.FindById<ControlNode>("PickedSound");
			_transformSound = _sceneObject.FindById<ControlNode>("TransformSound");
			_dialog = _collectiblesSetPopup.FindById<ContainerNode>("dialog");
			_finishAnim = _dialog.FindById<ControlNode>("FinishAnim");
			_prizes = _dialog.FindById<ControlNode>("Prizes");
			_headLine = _dialog.FindById<ControlNode>("HeadLine");
			_closeBtn = _dialog.FindById<ButtonNode>("CloseBtn");
			_ckx_share = _finishAnim.FindById<CheckBoxNode>("ckx_share");
			_checkBtn = _finishAnim.FindById<ButtonNode>("CheckBtn");
			_coinIcon = _finishAnim.FindById<ContainerNode>("CoinIcon");
			_amountTxt = _prizes.FindById<BitmapTextNode>("AmountTxt");
			_brandedInfo = _prizes.FindById<BitmapTextNode>("brandedInfo");
			_logo = _headLine.FindById<RenderTargetNode>("logo");
			_stars = _headLine.FindById<ControlNode>("stars");
			_titleAnim = _headLine.FindById<RenderTargetNode>("TitleAnim");
			_titleAnim_ = _headLine.FindById<RenderTargetNode>("TitleAnim_");
			_setIcon = _logo.FindById<ContainerNode>("SetIcon");
			base.InitializeComponents();
		}
	}
}
