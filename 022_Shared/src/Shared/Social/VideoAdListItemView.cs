/*
 * Shows a rewarded-video offer as a list row with a title, a message, and either a watch button or
 * a cooldown timer. SetData detaches from any earlier view model, subscribes to ModelUpdated, then
 * sets the state and the texts, and each later model update re-runs the state choice. In cooldown,
 * a UiTimerUpdater built with a 1000 interval on the game's frame pulse is given this view and the
 * model, then started. Clicking the button disables it at once and asks the view model to show the
 * video.
 */
using XLog;
using System;
using Evtero;
using System.Linq;
using ContentSystem;
using ContentSystem.Scenes;
using Evtero.Ext;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI.Napi;
using Evtero.MVC.Events;
using Evtero.Attributes;
using BRITEVEX.Shared.Utils;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.UI;
using Linq.Extras;
using SYDENOR.Common.UI.ModelView.V3;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.Utils;
using SYDENOR.Common.UI.Controls;
using Evtero.Scene.V3.Widgets;
using Evtero.MVC;
using BRITEVEX.Shared.Gifts.Model;
using BRITEVEX.RewardedVideos.API.Model;
using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.Gifts.View.ListItems
{
    [SceneResource("Popups/GiftsFriends/sceneWatchVideo.object", ScreenConstructor.SharedCM, SceneVersion.Version2)] 
	public class VideoAdListItemView : ScrollItemNode, IDataView<GcpAdViewModel>, IUiTimerUpdaterView
    {
        static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("VideoAdListItemView");

        /// <summary>
        /// Token in the message text that is replaced by the coin amount of the first reward.
        /// </summary>
        private const string BonusValuePlaceholder = "{bonusValue}";
        private GcpAdViewModel _viewModel;
        private UiTimerUpdater _timerUpdater;

        public ControlNode _containerBtnTimer;
        public BitmapTextNode _messageTxt;
        public BitmapTextNode _titleTxt;
        public ButtonNode _watchVideoBtn;
        public BitmapTextNode _txtTimer;

        public VideoAdListItemView(AbstractNode node, IHierarchicContentManager contentManager, UiTimerUpdater.Factory uiTimerFactory) : base(node, contentManager)
        {
            // Created stopped; it only starts when SetVideoCooldownState runs.
            _timerUpdater = uiTimerFactory(1000, _sceneObject.Game.FramePulse);
            _timerUpdater.Stop();
            
            // Relies on InitializeComponents having already set the button field.
            _watchVideoBtn.Clicked += OnWatchClick;
        }

        public void SetData(GcpAdViewModel viewModel, int tag)
        {
            // Reset stops the timer and unsubscribes from the previous view model, so an earlier
            // model can no longer update this row.
            Reset();
            _viewModel = viewModel;
            _viewModel.ModelUpdated += OnModelUpdated;
            SetState(viewModel);
            SetTexts(viewModel);
        }

        private void SetTexts(GcpAdViewModel viewModel)
        {
            // With a null Title, the null-conditional yields null, its negation stays null, and
            // "?? false" makes the test false. Only non-empty titles are written; otherwise the
            // previous text stays.
            if (!viewModel.Title?.IsNullOrEmpty() ?? false)
            {
                _titleTxt.TextRenderer.Text = viewModel.Title;
            }
            if (!viewModel.Message?.IsNullOrEmpty() ?? false)
            {
                // A message of "Get {bonusValue} coins" with a 500-coin reward becomes "Get 500
                // coins". When no matching reward exists, the token is replaced by an empty
                // string.
                _messageTxt.TextRenderer.Text = viewModel.Message.Replace(BonusValuePlaceholder, GetBonusValueString(viewModel.AdModel));
            }
        }

        public void UpdateTime(TimeSpan newTime)
        {
            // Negative remaining times are ignored, leaving the last shown value in place.
            if (newTime < TimeSpan.Zero)
            {
                return;
            }

            _txtTimer.TextRenderer.Text = SYDENOR.Common.Utils.TimeFormatter.FormatTimeToEnd(newTime.Ticks, SYDENOR.Common.Utils.FormatTimeParameters.Empty);
        }

        private void Reset()
        {
            _timerUpdater.Stop();
            if (_viewModel != null)
            {
                _viewModel.ModelUpdated -= OnModelUpdated;
            }
        }

        private static string GetBonusValueString(AdModel model)
        {
            // Only the first reward is examined. A SkuId of 0 is the one case read as coin reward
            // data; any other case gives an empty string.
            var rewardInfo = model.Rewards.FirstOrDefault();

            if(rewardInfo != null && rewardInfo.SkuId == 0) 
            {
                var rewardSku = rewardInfo.SkuData as AdRewardCoinsDataModel;
                return rewardSku.Amount.ToCommaSeparatedString();
            } 
            else 
            {
                return string.Empty;
            }
        }

        private void SetState(IUiTimerUpdaterDataProvider viewModel)
        {
            // CanBeShown takes priority over IsCooldown. If neither holds, the watch layout is
            // shown with the button disabled. The parameter is only passed on to the cooldown
            // timer; the checks read the _viewModel field.
            if (_viewModel.CanBeShown)
            {
                SetVideoAvailableState();
            }
            else if (_viewModel.IsCooldown)
            {
                SetVideoCooldownState(viewModel);
            }
            else
            {
                SetVideoAvailableState();
                _watchVideoBtn.Disabled = true;
                WatchVideoBtn_Dis();
            }
        }

        private void SetVideoCooldownState(IUiTimerUpdaterDataProvider viewModel)
        {
            // Switches the container to its timer layout, then points the updater at this view and
            // the given model before starting it.
            ContainerBtnTimer_Timer();
            _timerUpdater
                .WithView(this)
                .WithModel(viewModel);
            _timerUpdater.Start();
        }

        private void SetVideoAvailableState()
        {
            // Switches the container back to the button layout and re-enables the button.
            ContainerBtnTimer_WatchVideoBtn();
            _watchVideoBtn.Disabled = false;
            WatchVideoBtn_Up();
        }

        private void OnWatchClick()
        {
            // The button is disabled before the model is called, which blocks repeated clicks. It
            // is only enabled again when a later SetState picks the available state.
            _watchVideoBtn.Disabled = true;
            WatchVideoBtn_Dis();
            if (_viewModel != null)
            {
                Log.Info($"Show RewardedVideo clicked");
                _viewModel.ShowVideoClicked();
            }
        }

        private void OnModelUpdated()
        {
            SetState(_viewModel);
            // State is always refreshed, but texts are rewritten only while a real ad model is
            // present, so an empty ad keeps the existing texts.
            if (_viewModel.AdModel != AdModel.Empty)
                SetTexts(_viewModel);
        }
        
        public void ContainerBtnTimer_WatchVideoBtn()
        {
            _containerBtnTimer.PostStateMachineEvent("WatchVideoBtn");
        }

        public void ContainerBtnTimer_Timer()
        {
            _containerBtnTimer.PostStateMachineEvent("Timer");
        }

        public void WatchVideoBtn_NoSoundHover()
        {
            _watchVideoBtn.PostStateMachineEvent("noSoundHover");
        }

        public void WatchVideoBtn_YesSoundHover()
        {
            _watchVideoBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void WatchVideoBtn_Up()
        {
            _watchVideoBtn.PostStateMachineEvent("up");
        }

        public void WatchVideoBtn_Dis()
        {
            _watchVideoBtn.PostStateMachineEvent("dis");
        }

        protected override void InitializeComponents()
        {
            // The container is looked up before the button and timer text, because both are
            // searched inside it.
            _containerBtnTimer = _sceneObject.FindById<ControlNode>("ContainerBtnTimer");
            _messageTxt = _sceneObject.FindById<BitmapTextNode>("MessageTxt");
            _titleTxt = _sceneObject.FindById<BitmapTextNode>("TitleTxt");
            _watchVideoBtn = _containerBtnTimer.FindById<ButtonNode>("WatchVideoBtn");
            _txtTimer = _containerBtnTimer.FindById<BitmapTextNode>("TxtTimer");

            base.InitializeComponents();
        }
    }
}
