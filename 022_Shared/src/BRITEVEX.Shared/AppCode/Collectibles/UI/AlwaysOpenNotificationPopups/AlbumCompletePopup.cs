/*
 * Shows a popup for a completed collectibles album. It loads two cover images from URLs, plays a
 * scripted intro of state-machine events and sounds, and counts a coin amount up on screen.
 * Callers configure it through the fluent With methods and PrepareCoverImages. OnShow then runs
 * the intro in order, awaiting the album fade-in and the count-up before posting the final
 * card-and-coins event. The close and check buttons both stop the background and fireworks sounds,
 * run CoinsAnimAction and await the balance indication animation. The popup result comes from
 * CloseWithResult, which reads the share checkbox.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Core;
using Evtero;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;
using SYDENOR.Common;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using BRITEVEX.CommonViews;
using BRITEVEX.CommonViews.BalanceAnimation;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.TextResources;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;

namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups
{
    [SceneResource(@"Collectibles/Popups/FinishAlbum/sceneCollectiblesAlbumPopup@.object", ScreenConstructor.SharedCM)]
    public class AlbumCompletePopup : PopupV3<SharingPopupResult>
        , IBalanceIndication
    {
        /// <summary>
        /// Starting value of the coin count-up in OnShow; the displayed number moves from here to
        /// _amount.
        /// </summary>
        private const int AnimateWinAmountFrom = 50000;
        /// <summary>
        /// Duration passed to LinearInterpolationAsync for that count-up.
        /// </summary>
        private const int CoinsAnimationDuration = 3000;

        /// <summary>
        /// Created in the constructor and added under their holder containers; PrepareCoverImages
        /// sets their URLs and waits for both to load.
        /// </summary>
        private readonly WebImageNode _coverInsideImage;
        private readonly WebImageNode _coverOutsideImage;

        /// <summary>
        /// Set only by WithShareCheckboxState and null otherwise, which is why OnShow and Dispose
        /// use the null-conditional call.
        /// </summary>
        private CheckBoxStateDecorator _checkBoxStateDecorator;

        /// <summary>
        /// Final coin total set by WithAmount; it stays 0 if that is never called, so the count-up
        /// then ends at 0.
        /// </summary>
        private long _amount;

        /// <summary>
        /// Run on each check or close button click before the balance animation; the empty default
        /// lets it be invoked without a null check.
        /// </summary>
        public Action CoinsAnimAction = () => { };

        public BalanceIndicationAnimator BalanceIndicationAnimator;

        /// <summary>
        /// These scene nodes are resolved by id in InitializeComponents; the wrapper methods
        /// further down post state-machine events to them.
        /// </summary>
        public ControlNode
            _album,
            _soundAlbum,
            _soundBackground,
            _soundCounter,
            _soundFireworks,
            _finishAnim,
            _collectiblesAlbumPopUp;

        public CheckBoxNode _ckx_share;
        public ButtonNode _checkBtn;

        public ContainerNode
            _coinIcon,
            _book_page_holder,
            _outside_cover_holder;

        public BitmapTextNode _additionalText;

        public ControlNode
            _coinPrize,
            _enjoyText,
            _headline,
            _amountSpark;

        public ButtonNode _closeBtn;
        public BitmapTextNode _amountTxt;

        /// <summary>
        /// The body subscribes to _closeBtn and _checkBtn and adds children to the holder
        /// containers, all of which are only assigned in InitializeComponents, so that lookup must
        /// already have run. Both buttons route to the same handler, and neither closes the popup
        /// itself.
        /// </summary>
        public AlbumCompletePopup(ContainerNode rootNode, IHierarchicContentManager contentManager,
            BalanceIndicationSettings balanceIndicationSettings, WebImageLoader webImageLoader)
            : base(rootNode, contentManager)
        {
            BalanceIndicationAnimator = new BalanceIndicationAnimator(balanceIndicationSettings,
                BalanceIndicationScreen.CollectiblesFinishAlbum, this, this, true, 0.8f);

            _closeBtn.Clicked += CheckBtnClicked;
            _checkBtn.Clicked += CheckBtnClicked;

            _coverInsideImage = new WebImageNode(Game, webImageLoader) {SuppressEarlyClean = true};
            _book_page_holder.AddChild(_coverInsideImage);
            _coverOutsideImage = new WebImageNode(Game, webImageLoader) {SuppressEarlyClean = true};
            _outside_cover_holder.AddChild(_coverOutsideImage);
        }

        public AbstractNode CoinIcon => _coinIcon;

        /// <summary>
        /// Being async void, callers cannot await this method or observe its exceptions. Refreshing
        /// the decorator first makes the checkbox show the stored share value before the intro
        /// starts.
        /// </summary>
        public override async void OnShow()
        {
            _checkBoxStateDecorator?.UpdateCheckBoxState();

            Headline_StaticHeadLine();

            AmountSpark_ShowAmountSpark();

            SoundAlbum_Start();

            // Awaiting the fade-in keeps the counter and background sounds from starting until
            // this state-machine event completes.
            await _collectiblesAlbumPopUp.PostStateMachineEventAsync("ShowFadeInAlbumPopUp");

            SoundCounter_Play();
            SoundBackground_Play();

            // The animator is disposed once the count-up finishes. Example: with _amount 1,250,000
            // the text steps from 50000 up to 1,250,000 over CoinsAnimationDuration, and each
            // value is formatted into AppResources.CoinsAmountText.
            using (Animator animator = new Animator(FramePulse))
            {
                await animator.LinearInterpolationAsync(
                    CoinsAnimationDuration,
                    AnimateWinAmountFrom,
                    _amount,
                    amount => { _amountTxt.TextLineRenderer.Text = string.Format(AppResources.CoinsAmountText, amount.ToCommaSeparatedString()); });
            }

            // Posted only after the count-up completes; the share checkbox, check button and coin
            // icon all sit under this _finishAnim node.
            FinishAnim_ShowCardAndCoinsAnim();
            SoundFireworks_Play();
        }

        /// <summary>
        /// Shared handler for both buttons: it silences background and fireworks sounds, runs
        /// CoinsAnimAction, then awaits the balance indication animation. The result is set
        /// separately through CloseWithResult.
        /// </summary>
        private async void CheckBtnClicked()
        {
            SoundBackground_Off();
            SoundFireworks_Off();
            CoinsAnimAction();
            await BalanceIndicationAnimator.ShowAnim();
        }

        public AlbumCompletePopup WithAmount(long amount)
        {
            _amount = amount;
            return this;
        }

        /// <summary>
        /// Null or empty text hides the extra line and switches the prize and enjoy texts to their
        /// two-line layouts. Any other text is shown with the three-line layouts. Example:
        /// WithAdditionalText(null) hides _additionalText and posts ShowCoinPrizeTwoLines and
        /// ShowEnjoyTextTwoLines.
        /// </summary>
        public AlbumCompletePopup WithAdditionalText(string text)
        {
            bool isEmpty = string.IsNullOrEmpty(text);
            if (isEmpty)
            {
                CoinPrize_ShowCoinPrizeTwoLines();
                EnjoyText_ShowEnjoyTextTwoLines();
            }
            else
            {
                CoinPrize_ShowCoinPrizeThreeLines();
                EnjoyText_ShowEnjoyTextThreeLines();
            }
            _additionalText.Hidden = isEmpty;
            _additionalText.TextLineRenderer.Text = text;
            return this;
        }

        /// <summary>
        /// Call before the popup is shown, so that OnShow can sync the checkbox from
        /// shareValueHolder.
        /// </summary>
        public AlbumCompletePopup WithShareCheckboxState(SettingProperty<bool> shareValueHolder)
        {
            _checkBoxStateDecorator = new CheckBoxStateDecorator(shareValueHolder, _ckx_share);
            return this;
        }

        /// <summary>
        /// Closes with Accepted when the share checkbox is ticked at that moment and Canceled
        /// otherwise; the back button takes the same path.
        /// </summary>
        public void CloseWithResult()
        {
            DoClose(_ckx_share.Checked ? SharingPopupResult.Accepted : SharingPopupResult.Canceled);
        }

        protected override void OnBackButton()
        {
            CloseWithResult();
        }

        public void FadeOutAction()
        {
            Album_ShowFadeOut();
        }

        public void MoneyAnim()
        {
        }

        public void PlayCoinsSound()
        {
        }

        public void DisableButtons()
        {
            _checkBtn.Disabled = true;
        }

        public BalanceIndicationConfiguration GetBalanceIndicationConfiguration()
        {
            return new BalanceIndicationConfiguration();
        }

        /// <summary>
        /// Loaded handlers are attached before the URLs are set, so a load that completes at once
        /// is still caught. Both downloads start together because both URLs are set before either
        /// await. Returns true only when both Loaded results are true; if either image never raises
        /// Loaded, the task does not complete. TrySetResult ignores any later Loaded calls instead
        /// of throwing.
        /// </summary>
        public async Task<bool> PrepareCoverImages(string insideImageUrl, string outsideImageUrl)
        {
            TaskCompletionSource<bool> insideCoverDownloadTask = new TaskCompletionSource<bool>();
            TaskCompletionSource<bool> outsideCoverDownloadTask = new TaskCompletionSource<bool>();
            _coverInsideImage.Loaded += result => insideCoverDownloadTask.TrySetResult(result);
            _coverOutsideImage.Loaded += result => outsideCoverDownloadTask.TrySetResult(result);

            SetCoverUrl(insideImageUrl, outsideImageUrl);
            bool isInsideCoveDownloaded = await insideCoverDownloadTask.Task;
            bool isOutsideCoverDownloaded = await outsideCoverDownloadTask.Task;

            return isInsideCoveDownloaded && isOutsideCoverDownloaded;
        }

        private void SetCoverUrl(string insideImageUrl, string outsideImageUrl)
        {
            _coverInsideImage.Url = insideImageUrl;
            _coverOutsideImage.Url = outsideImageUrl;
        }

        /// <summary>
        /// Disposes the helpers this popup created, only on explicit disposal, before the base
        /// class disposes its own state.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                BalanceIndicationAnimator.Dispose();
                _checkBoxStateDecorator?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Each wrapper below posts one fixed event name to the state machine of a node found in
        /// InitializeComponents.
        /// </summary>
        public void Album_ShowStatic()
        { _album.PostStateMachineEvent("ShowStatic"); }

        public void Album_ShowFadeOut()
        { _album.PostStateMachineEvent("ShowFadeOut"); }

        public void FinishAnim_HideCardAndCoinsAnim()
        { _finishAnim.PostStateMachineEvent("HideCardAndCoinsAnim"); }

        public void FinishAnim_ShowCardAndCoinsAnim()
        { _finishAnim.PostStateMachineEvent("ShowCardAndCoinsAnim"); }

        public void Ckx_share_NoSoundHover()
        { _ckx_share.PostStateMachineEvent("noSoundHover"); }

        public void Ckx_share_YesSoundHover()
        { _ckx_share.PostStateMachineEvent("yesSoundHover"); }

        public void Ckx_share_Up()
        { _ckx_share.PostStateMachineEvent("up"); }

        public void CheckBtn_NoSoundHover()
        { _checkBtn.PostStateMachineEvent("noSoundHover"); }

        public void CheckBtn_YesSoundHover()
        { _checkBtn.PostStateMachineEvent("yesSoundHover"); }

        public void CheckBtn_Up()
        { _checkBtn.PostStateMachineEvent("up"); }

        public void CollectiblesAlbumPopUp_HideAlbumPopUp()
        { _collectiblesAlbumPopUp.PostStateMachineEvent("HideAlbumPopUp"); }

        public void CollectiblesAlbumPopUp_ShowFadeInAlbumPopUp()
        { _collectiblesAlbumPopUp.PostStateMachineEvent("ShowFadeInAlbumPopUp"); }

        public void CoinPrize_ShowCoinPrizeThreeLines()
        { _coinPrize.PostStateMachineEvent("ShowCoinPrizeThreeLines"); }

        public void CoinPrize_ShowCoinPrizeTwoLines()
        { _coinPrize.PostStateMachineEvent("ShowCoinPrizeTwoLines"); }

        public void EnjoyText_ShowEnjoyTextThreeLines()
        { _enjoyText.PostStateMachineEvent("ShowEnjoyTextThreeLines"); }

        public void EnjoyText_ShowEnjoyTextTwoLines()
        { _enjoyText.PostStateMachineEvent("ShowEnjoyTextTwoLines"); }

        public void Headline_HideHeadLine()
        { _headline.PostStateMachineEvent("HideHeadLine"); }

        public void Headline_StaticHeadLine()
        { _headline.PostStateMachineEvent("StaticHeadLine"); }

        public void Headline_HeadLineLoop()
        { _headline.PostStateMachineEvent("HeadLineLoop"); }

        public void AmountSpark_HideAmountSpark()
        { _amountSpark.PostStateMachineEvent("HideAmountSpark"); }

        public void AmountSpark_ShowAmountSpark()
        { _amountSpark.PostStateMachineEvent("ShowAmountSpark"); }

        public void AmountSpark_ShowAmountSparkLoop()
        { _amountSpark.PostStateMachineEvent("ShowAmountSparkLoop"); }

        public void CloseBtn_NoSoundHover()
        { _closeBtn.PostStateMachineEvent("noSoundHover"); }

        public void CloseBtn_YesSoundHover()
        { _closeBtn.PostStateMachineEvent("yesSoundHover"); }

        public void CloseBtn_Up()
        { _closeBtn.PostStateMachineEvent("up"); }

        public void SoundAlbum_Default()
        { _soundAlbum.PostStateMachineEvent("default"); }

        public void SoundAlbum_Start()
        { _soundAlbum.PostStateMachineEvent("start"); }

        public void SoundAlbum_SoundClose()
        { _soundAlbum.PostStateMachineEvent("sound_close"); }

        public void SoundAlbum_SoundWin()
        { _soundAlbum.PostStateMachineEvent("sound_win"); }

        public void SoundAlbum_SoundGoodjob()
        { _soundAlbum.PostStateMachineEvent("sound_goodjob"); }

        public void SoundAlbum_SoundRibbon()
        { _soundAlbum.PostStateMachineEvent("sound_ribbon"); }

        public void SoundBackground_Off()
        { _soundBackground.PostStateMachineEvent("off"); }

        public void SoundBackground_Play()
        { _soundBackground.PostStateMachineEvent("play"); }

        public void SoundCounter_Off()
        { _soundCounter.PostStateMachineEvent("off"); }

        public void SoundCounter_Play()
        { _soundCounter.PostStateMachineEvent("play"); }

        public void SoundFireworks_Off()
        { _soundFireworks.PostStateMachineEvent("off"); }

        public void SoundFireworks_Play()
        { _soundFireworks.PostStateMachineEvent("play"); }

        public void SoundFireworks_FireWorks2()
        { _soundFireworks.PostStateMachineEvent("fire_works2"); }

        public void SoundFireworks_FireWorks1()
        { _soundFireworks.PostStateMachineEvent("fire_works1"); }

        public void SoundFireworks_FireWorks3()
        { _soundFireworks.PostStateMachineEvent("fire_works3"); }

        /// <summary>
        /// Resolves each node field by id, first on _sceneObject and then inside already found
        /// parents. Each parent lookup must come first: _album before _finishAnim, and _coinPrize
        /// before _amountTxt. The base call runs after every field is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitializeComponents()
        {
            _album =  _sceneObject.FindById<ControlNode>("Album");
            _soundAlbum =  _sceneObject.FindById<ControlNode>("SoundAlbum");
            _soundBackground =  _sceneObject.FindById<ControlNode>("SoundBackground");
            _soundCounter =  _sceneObject.FindById<ControlNode>("SoundCounter");
            _soundFireworks =  _sceneObject.FindById<ControlNode>("SoundFireworks");
            _finishAnim =  _album.FindById<ControlNode>("FinishAnim");
            _collectiblesAlbumPopUp =  _album.FindById<ControlNode>("CollectiblesAlbumPopUp");
            _ckx_share =  _finishAnim.FindById<CheckBoxNode>("ckx_share");
            _checkBtn =  _finishAnim.FindById<ButtonNode>("CheckBtn");
            _coinIcon =  _finishAnim.FindById<ContainerNode>("CoinIcon");
            _book_page_holder =  _collectiblesAlbumPopUp.FindById<ContainerNode>("book_page_holder");
            _outside_cover_holder =  _collectiblesAlbumPopUp.FindById<ContainerNode>("outside_cover_holder");
            _additionalText =  _collectiblesAlbumPopUp.FindById<BitmapTextNode>("additionalText");
            _coinPrize =  _collectiblesAlbumPopUp.FindById<ControlNode>("CoinPrize");
            _enjoyText =  _collectiblesAlbumPopUp.FindById<ControlNode>("EnjoyText");
            _headline =  _collectiblesAlbumPopUp.FindById<ControlNode>("headline");
            _amountSpark =  _collectiblesAlbumPopUp.FindById<ControlNode>("AmountSpark");
            _closeBtn =  _collectiblesAlbumPopUp.FindById<ButtonNode>("CloseBtn");
            _amountTxt =  _coinPrize.FindById<BitmapTextNode>("AmountTxt");

            base.InitializeComponents();
        }
    }
}
