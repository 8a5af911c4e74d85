/*
 * Shows promo-code rows in a scrolling list. The abstract PromoCodeListItem holds the shared
 * behaviour, and three scene-bound subclasses (coins, gems, piggy) wire it to their own node
 * trees. SetData stores the model, then calls the subclass hooks to fill the title, subtitle and
 * percentage, to show or hide a countdown, and to pick a default or supplied background. A
 * one-second periodic GameTimer drives UpdateTimeLeft, which counts a locally held seconds value
 * down and switches between a days text, a clock text and an expired text. The row's button
 * forwards to the model's FireProcess, so SetData must run before any click, and Dispose stops the
 * timer and unhooks its handler.
 */
using Evtero;
using System;
using ContentSystem.Scenes;
using Evtero.Scene.V3;
using Evtero.Content;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;
using Evtero.Ext;
using SYDENOR.Common.UI.Napi;
using SYDENOR.Common.UI.Utils;
using Evtero.MVC;
using Evtero.Tools;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Gifts.Model.ListItems;

namespace BRITEVEX.Shared.Gifts.View.ListItems.Promocodes
{
    using TextResources = BRITEVEX.TextResources;
    /// <summary>
    /// Coins variant bound to scenePromocode.object. Its lookups start from PromocodeBtnContainer,
    /// and an empty subtitle falls back to PromoCode_Subtitle.
    /// </summary>
    [SceneResource("Popups/GiftsFriends/scenePromocode.object", ScreenConstructor.SharedCM, SceneVersion.Version2)]
    public class CoinsPromoCodeListItemView : PromoCodeListItem
    {
        public ControlNode _promocodeBtnContainer;
        public ButtonNode _promocodeBtn;
        public ControlNode _bgPromocode;
        public TtfTextNode _userNameTxt;
        public BitmapTextNode _subtitleTxt;
        public BitmapTextNode _persentTxtOverlay;
        public BitmapTextNode _persentTxt;
        public ControlNode _countdownPromocode;
        /// <summary>
        /// Slot inside the background node; ShowCustomBackground adds the model's background image
        /// here as a child.
        /// </summary>
        public ContainerNode _holderBg;
        public BitmapTextNode _countdownPromocodeTxt;

		/// <summary>
		/// The button field is only assigned in InitializeComponents, so this subscription relies
		/// on that lookup having already run by the time the constructor body executes.
		/// </summary>
		public CoinsPromoCodeListItemView(AbstractNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
        {
            _promocodeBtn.Clicked += OnReedemButtonClick;
        }
		
		protected override void SetPromocodeData(PromoCodeListItemModel model)
        {
            _userNameTxt.TextLineRenderer.Text = model.Data.Title;
            // A null or empty subtitle from the data is replaced by the shared localized subtitle,
            // so the label is never left blank.
            _subtitleTxt.TextLineRenderer.Text = string.IsNullOrEmpty(model.Data.Subtitle) ? TextResources.AppResources.PromoCode_Subtitle : model.Data.Subtitle;
			// The multiplier is formatted with comma grouping and then put into "{0}%"; a
			// multiplier rendered as 150 gives the label "150%".
			var text = string.Format(PercentageTemplate, model.Data.Multiplier.ToCommaSeparatedString());
            _persentTxt.TextLineRenderer.Text = text;
            // Both percentage labels get the identical string, so they always show the same value.
            _persentTxtOverlay.TextLineRenderer.Text = text;
        }

        protected override void ShowCountdown()
        {
            CountdownPromocode_ShowCountdown();
        }
        
        protected override void HideCountdown()
        {
            CountdownPromocode_HideCountdown();
        }
        
        protected override void ShowDefaultBackground()
        {
            BgPromocode_BgDefault();
        }
        
        protected override void ShowCustomBackground(WebImageNode background)
        {
            // The background node is switched to its holder state before the image is attached, so
            // the holder slot is the one that shows it.
            BgPromocode_BgHolder();
            _holderBg.AddChild(background);
        }

        protected override void SetCountdownText(string text)
        {
            _countdownPromocodeTxt.TextLineRenderer.Text = text;
        }
        
        /// <summary>
        /// Hover and up helpers pass the event name unchanged to the button's state machine; none
        /// of the shared logic in this file calls them.
        /// </summary>
        public void PromocodeBtn_NoSoundHover()
        {
            _promocodeBtn.PostStateMachineEvent("noSoundHover");
        }

        public void PromocodeBtn_YesSoundHover()
        {
            _promocodeBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void PromocodeBtn_Up()
        {
            _promocodeBtn.PostStateMachineEvent("up");
        }

        public void BgPromocode_BgDefault()
        {
            _bgPromocode.PostStateMachineEvent("BgDefault");
        }

        public void BgPromocode_BgHolder()
        {
            _bgPromocode.PostStateMachineEvent("BgHolder");
        }

        public void CountdownPromocode_HideCountdown()
        {
            _countdownPromocode.PostStateMachineEvent("HideCountdown");
        }

        public void CountdownPromocode_ShowCountdown()
        {
            _countdownPromocode.PostStateMachineEvent("ShowCountdown");
        }

        /// <summary>
        /// Lookups go from the outside in: first the container, then the button inside it, then the
        /// nodes under the button, and last the nodes nested under the background and countdown
        /// nodes. Each step needs the node found by the step before.
        /// </summary>
        protected override void InitializeComponents()
        {
            _promocodeBtnContainer = _sceneObject.FindById<ControlNode>("PromocodeBtnContainer");
            _promocodeBtn = _promocodeBtnContainer.FindById<ButtonNode>("PromocodeBtn");
            _bgPromocode = _promocodeBtn.FindById<ControlNode>("BgPromocode");
            _userNameTxt = _promocodeBtn.FindById<TtfTextNode>("UserNameTxt");
            _subtitleTxt = _promocodeBtn.FindById<BitmapTextNode>("SubtitleTxt");
            _persentTxtOverlay = _promocodeBtn.FindById<BitmapTextNode>("PersentTxtOverlay");
            _persentTxt = _promocodeBtn.FindById<BitmapTextNode>("PersentTxt");
            _countdownPromocode = _promocodeBtn.FindById<ControlNode>("CountdownPromocode");
            _holderBg = _bgPromocode.FindById<ContainerNode>("HolderBg");
            _countdownPromocodeTxt = _countdownPromocode.FindById<BitmapTextNode>("CountdownPromocodeTxt");

            // The base call comes after all fields are assigned.
            base.InitializeComponents();
        }     
    }



    /// <summary>
    /// Gems variant bound to sceneGemsPromocode.object. It matches the coins view apart from the
    /// scene file and the Gems-prefixed container and button ids.
    /// </summary>
    [SceneResource("Popups/GiftsFriends/sceneGemsPromocode.object", ScreenConstructor.SharedCM, SceneVersion.Version2)]
    public class GemsPromoCodeListItemView : PromoCodeListItem
    {
        public ControlNode _gemsPromocodeBtnContainer;
        public ButtonNode _gemsPromocodeBtn;
        public ControlNode _bgPromocode;
        public TtfTextNode _userNameTxt;
        public BitmapTextNode _subtitleTxt;
        public BitmapTextNode _persentTxtOverlay;
        public BitmapTextNode _persentTxt;
        public ControlNode _countdownPromocode;
        public ContainerNode _holderBg;
        public BitmapTextNode _countdownPromocodeTxt;

		/// <summary>
		/// As in the coins view, this depends on InitializeComponents having already set the gems
		/// button field.
		/// </summary>
		public GemsPromoCodeListItemView(AbstractNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
        {
            _gemsPromocodeBtn.Clicked += OnReedemButtonClick;
        }
		
		protected override void SetPromocodeData(PromoCodeListItemModel model)
        {
            _userNameTxt.TextLineRenderer.Text = model.Data.Title;
            // A null or empty subtitle falls back to the same PromoCode_Subtitle resource that the
            // coins view uses.
            _subtitleTxt.TextLineRenderer.Text = string.IsNullOrEmpty(model.Data.Subtitle) ? TextResources.AppResources.PromoCode_Subtitle : model.Data.Subtitle;
			var text = string.Format(PercentageTemplate, model.Data.Multiplier.ToCommaSeparatedString());
            _persentTxt.TextLineRenderer.Text = text;
            _persentTxtOverlay.TextLineRenderer.Text = text;
        }

        protected override void ShowCountdown()
        {
            CountdownPromocode_ShowCountdown();
        }
        
        protected override void HideCountdown()
        {
            CountdownPromocode_HideCountdown();
        }
        
        protected override void ShowDefaultBackground()
        {
            BgPromocode_BgDefault();
        }
        
        /// <summary>
        /// Switches the background to its holder state, then attaches the supplied image under
        /// HolderBg.
        /// </summary>
        protected override void ShowCustomBackground(WebImageNode background)
        {
            BgPromocode_BgHolder();
            _holderBg.AddChild(background);
        }

        protected override void SetCountdownText(string text)
        {
            _countdownPromocodeTxt.TextLineRenderer.Text = text;
        }
        
        public void GemsPromocodeBtn_NoSoundHover()
        {
            _gemsPromocodeBtn.PostStateMachineEvent("noSoundHover");
        }

        public void GemsPromocodeBtn_YesSoundHover()
        {
            _gemsPromocodeBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void GemsPromocodeBtn_Up()
        {
            _gemsPromocodeBtn.PostStateMachineEvent("up");
        }

        public void BgPromocode_BgDefault()
        {
            _bgPromocode.PostStateMachineEvent("BgDefault");
        }

        public void BgPromocode_BgHolder()
        {
            _bgPromocode.PostStateMachineEvent("BgHolder");
        }

        public void CountdownPromocode_HideCountdown()
        {
            _countdownPromocode.PostStateMachineEvent("HideCountdown");
        }

        public void CountdownPromocode_ShowCountdown()
        {
            _countdownPromocode.PostStateMachineEvent("ShowCountdown");
        }

        protected override void InitializeComponents()
        {
            // Same lookup chain as the coins view, starting from GemsPromocodeBtnContainer and
            // GemsPromocodeBtn.
            _gemsPromocodeBtnContainer = _sceneObject.FindById<ControlNode>("GemsPromocodeBtnContainer");
            _gemsPromocodeBtn = _gemsPromocodeBtnContainer.FindById<ButtonNode>("GemsPromocodeBtn");
            _bgPromocode = _gemsPromocodeBtn.FindById<ControlNode>("BgPromocode");
            _userNameTxt = _gemsPromocodeBtn.FindById<TtfTextNode>("UserNameTxt");
            _subtitleTxt = _gemsPromocodeBtn.FindById<BitmapTextNode>("SubtitleTxt");
            _persentTxtOverlay = _gemsPromocodeBtn.FindById<BitmapTextNode>("PersentTxtOverlay");
            _persentTxt = _gemsPromocodeBtn.FindById<BitmapTextNode>("PersentTxt");
            _countdownPromocode = _gemsPromocodeBtn.FindById<ControlNode>("CountdownPromocode");
            _holderBg = _bgPromocode.FindById<ContainerNode>("HolderBg");
            _countdownPromocodeTxt = _countdownPromocode.FindById<BitmapTextNode>("CountdownPromocodeTxt");

            base.InitializeComponents();
        }     
    }



    /// <summary>
    /// Piggy variant bound to scenePiggyPromocode.object. Besides its own ids, it differs from the
    /// other two views only in the subtitle fallback text.
    /// </summary>
    [SceneResource("Popups/GiftsFriends/scenePiggyPromocode.object", ScreenConstructor.SharedCM, SceneVersion.Version2)]
    public class PiggyPromoCodeListItemView : PromoCodeListItem
    {
        public ControlNode _piggyPromocodeBtnContainer;
        public ButtonNode _piggyPromocodeBtn;
        public ControlNode _bgPromocode;
        public TtfTextNode _userNameTxt;
        public BitmapTextNode _subtitleTxt;
        public BitmapTextNode _persentTxtOverlay;
        public BitmapTextNode _persentTxt;
        public ControlNode _countdownPromocode;
        public ContainerNode _holderBg;
        public BitmapTextNode _countdownPromocodeTxt;

		/// <summary>
		/// Depends on InitializeComponents having already set the piggy button field.
		/// </summary>
		public PiggyPromoCodeListItemView(AbstractNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
        {
            _piggyPromocodeBtn.Clicked += OnReedemButtonClick;
        }
		
		protected override void SetPromocodeData(PromoCodeListItemModel model)
        {
            _userNameTxt.TextLineRenderer.Text = model.Data.Title;
            // Unlike the coins and gems views, an empty subtitle here falls back to
            // PiggyPromoCode_Subtitle.
            _subtitleTxt.TextLineRenderer.Text = string.IsNullOrEmpty(model.Data.Subtitle) ? TextResources.AppResources.PiggyPromoCode_Subtitle : model.Data.Subtitle;
			var text = string.Format(PercentageTemplate, model.Data.Multiplier.ToCommaSeparatedString());
            _persentTxt.TextLineRenderer.Text = text;
            _persentTxtOverlay.TextLineRenderer.Text = text;
        }

        protected override void ShowCountdown()
        {
            CountdownPromocode_ShowCountdown();
        }
        
        protected override void HideCountdown()
        {
            CountdownPromocode_HideCountdown();
        }
        
        protected override void ShowDefaultBackground()
        {
            BgPromocode_BgDefault();
        }
        
        /// <summary>
        /// Switches the background to its holder state, then attaches the supplied image under
        /// HolderBg.
        /// </summary>
        protected override void ShowCustomBackground(WebImageNode background)
        {
            BgPromocode_BgHolder();
            _holderBg.AddChild(background);
        }

        protected override void SetCountdownText(string text)
        {
            _countdownPromocodeTxt.TextLineRenderer.Text = text;
        }
        
        public void PiggyPromocodeBtn_NoSoundHover()
        {
            _piggyPromocodeBtn.PostStateMachineEvent("noSoundHover");
        }

        public void PiggyPromocodeBtn_YesSoundHover()
        {
            _piggyPromocodeBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void PiggyPromocodeBtn_Up()
        {
            _piggyPromocodeBtn.PostStateMachineEvent("up");
        }

        public void BgPromocode_BgDefault()
        {
            _bgPromocode.PostStateMachineEvent("BgDefault");
        }

        public void BgPromocode_BgHolder()
        {
            _bgPromocode.PostStateMachineEvent("BgHolder");
        }

        public void CountdownPromocode_HideCountdown()
        {
            _countdownPromocode.PostStateMachineEvent("HideCountdown");
        }

        public void CountdownPromocode_ShowCountdown()
        {
            _countdownPromocode.PostStateMachineEvent("ShowCountdown");
        }

        protected override void InitializeComponents()
        {
            // Same lookup chain as the other variants, starting from PiggyPromocodeBtnContainer
            // and PiggyPromocodeBtn.
            _piggyPromocodeBtnContainer = _sceneObject.FindById<ControlNode>("PiggyPromocodeBtnContainer");
            _piggyPromocodeBtn = _piggyPromocodeBtnContainer.FindById<ButtonNode>("PiggyPromocodeBtn");
            _bgPromocode = _piggyPromocodeBtn.FindById<ControlNode>("BgPromocode");
            _userNameTxt = _piggyPromocodeBtn.FindById<TtfTextNode>("UserNameTxt");
            _subtitleTxt = _piggyPromocodeBtn.FindById<BitmapTextNode>("SubtitleTxt");
            _persentTxtOverlay = _piggyPromocodeBtn.FindById<BitmapTextNode>("PersentTxtOverlay");
            _persentTxt = _piggyPromocodeBtn.FindById<BitmapTextNode>("PersentTxt");
            _countdownPromocode = _piggyPromocodeBtn.FindById<ControlNode>("CountdownPromocode");
            _holderBg = _bgPromocode.FindById<ContainerNode>("HolderBg");
            _countdownPromocodeTxt = _countdownPromocode.FindById<BitmapTextNode>("CountdownPromocodeTxt");

            base.InitializeComponents();
        }     
    }



    /// <summary>
    /// Shared base for promo-code rows. Subclasses supply the six abstract hooks that touch scene
    /// nodes, and this class decides when each hook is called.
    /// </summary>
    public abstract class PromoCodeListItem : ScrollItemNode, IDataView<PromoCodeListItemModel>
    {
        /// <summary>
        /// Used by every subclass to turn the formatted multiplier into a percentage label.
        /// </summary>
        protected const string PercentageTemplate = "{0}%";

        private readonly GameTimer _gameTimer;
        private PromoCodeListItemModel _listItemModel;
        /// <summary>
        /// Whole seconds left until expiry. It is set once in SetupAndUpdateTimer and then lowered
        /// by one on each timer tick, not recomputed from the clock.
        /// </summary>
        private double _secondsToExpiration;

        protected abstract void SetPromocodeData(PromoCodeListItemModel model);
        protected abstract void ShowCountdown();
        protected abstract void HideCountdown();
        protected abstract void ShowDefaultBackground();
        protected abstract void ShowCustomBackground(WebImageNode background);
        protected abstract void SetCountdownText(string text);

        protected PromoCodeListItem(AbstractNode rootNode, IHierarchicContentManager contentManager) 
            : base(rootNode, contentManager)
        {
            // Interval is in milliseconds, so the periodic timer fires about once a second.
            const float oneSecond = 1000f; 
            _gameTimer = new GameTimer(oneSecond, GameTimer.TimerMode.Periodic);
            // Kept stopped until SetData finds an expiry date, so no tick runs before a model is
            // present.
            _gameTimer.Stop();
            _gameTimer.Elapsed += UpdateTimeLeft;
        }
        
        /// <summary>
        /// The model is stored first because the timer and background steps both read
        /// _listItemModel rather than the parameter. Calling SetData again replaces the model and
        /// re-runs every step.
        /// </summary>
        public void SetData(PromoCodeListItemModel model, int tag)
        {
            _listItemModel = model;

            SetPromocodeData(model);
            SetupAndUpdateTimer();
            SetupDynamicBackground();
        }

        private void SetupAndUpdateTimer()
        {
            // Only models with an expiry date get a countdown; the others hide it.
            if (_listItemModel.Data.ExpireDate.HasValue)
            {
                var secondsToExpiration = _listItemModel.Data.ExpireDate.Value - DateTime.Now;
                // The remaining time is floored to whole seconds; an expiry 90.7 seconds away
                // stores 90.
                _secondsToExpiration = Math.Floor(secondsToExpiration.TotalSeconds);

                ShowCountdown();
                // Renders the first value immediately instead of waiting a full second. Because
                // UpdateTimeLeft also decrements, the stored 90 is shown as 00:01:29.
                UpdateTimeLeft();
                _gameTimer.Start();
            }
            else
            {
                HideCountdown();
                // Stopping here also halts a timer that was started for a previous model with an
                // expiry date.
                _gameTimer.Stop();
            }
        }

        private void SetupDynamicBackground()
        {
            // With no background image node on the model, the scene's default background is used.
            if (_listItemModel.BackgroundImageNode == null)
            {
                ShowDefaultBackground();
                return;
            }

            // If the image node already sits in a container, it is detached first, so it is never
            // under two parents once ShowCustomBackground adds it to this row.
            if (_listItemModel.BackgroundImageNode.Parent is ContainerNode parent)
            {
                parent.RemoveChild(_listItemModel.BackgroundImageNode);
            }

            ShowCustomBackground(_listItemModel.BackgroundImageNode);
        }

		/// <summary>
		/// Wired to each subclass's button; hands the click to the stored model's FireProcess.
		/// </summary>
		protected void OnReedemButtonClick()
        {
			_listItemModel.FireProcess();
        }

        /// <summary>
        /// Timer handler, also called once directly from SetupAndUpdateTimer.
        /// </summary>
        private void UpdateTimeLeft()
        {
            _secondsToExpiration--;
            var timeleft = TimeSpan.FromSeconds(_secondsToExpiration);
            // At zero or below, the timer stops for good and the expired text is shown. Only a new
            // SetData with a future expiry restarts it.
            if (timeleft <= TimeSpan.Zero)
            {
                _gameTimer.Stop();
                SetCountdownText(TextResources.AppResources.PromoCode_Expired);
            }
            else if (timeleft >= TimeSpan.FromDays(1))
            {
                // For a day or more, the day count is rounded up: 1 day 3 hours gives Days = 1, so
                // 2 is shown, and exactly 1 day gives 2 as well.
                SetCountdownText(string.Format(TextResources.AppResources.PromoCode_DaysLeft, timeleft.Days + 1));
            }
            else
            {
				// Colons are escaped because custom TimeSpan formats treat unescaped separators as
				// errors. 3725 seconds renders as 01:02:05.
				const string outputFormat = @"hh\:mm\:ss";
                SetCountdownText(timeleft.ToString(outputFormat));
            }
        }

        public override void Dispose()
        {
            // The timer is stopped and the handler removed before base disposal, so no tick can
            // reach a disposed view.
            _gameTimer.Stop();
            _gameTimer.Elapsed -= UpdateTimeLeft;
            base.Dispose();
        }
    }
}
