using System;
using System.Threading.Tasks;
using Autofac;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Actions;
using Evtero.Components;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Nito.AsyncEx;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.InGameNotifications.API.Contracts.View;
using BRITEVEX.InGameNotifications.API.Model;
using SM.Segmentation.API;
using XLog;

namespace BRITEVEX.Shared.InGameNotifications.View
{
    [SceneResource(
        "Notification/sceneNotification.object",
        ScreenConstructor.SharedCM,
        SceneVersion.V3
        )]
    public class InGameNotificationView : UIControlV3, IInGameNotificationView
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("InGameNotificationView");
        private readonly IFeatureProvider _featureProvider;
        
        private ContainerNode _iconNode;
        private ContainerNode _renderTargetDrawContainer;

        private readonly TaskCompletionSource _tcsOnDispose = new TaskCompletionSource();
        private TaskCompletionSource _tcsOnButton = new TaskCompletionSource();

        private const int ProgressDurationMultiplier = 800;
        
        public InGameNotificationView(ContainerNode rootNode, IHierarchicContentManager contentManager, IFeatureProvider featureProvider) : base(rootNode, contentManager)
        {
            _featureProvider = featureProvider;
            _btn_userAction.Clicked += OnActionButtonClicked;
            _btn_share.Clicked += OnActionButtonClicked;
        }
        
        public AbstractNode Node => this;
        
        public async Task<InGameNotificationResult> Show()
        {
            var taskShowNotification = _inGameNotification.PostStateMachineEventAsync("show", default(System.Threading.CancellationToken));
            await Task.WhenAny(_tcsOnButton.Task, taskShowNotification, _tcsOnDispose.Task);

            var isUserInteraction = _tcsOnButton.Task.IsCompleted;

            ResetView();

            return isUserInteraction ? InGameNotificationResult.UserInteraction : InGameNotificationResult.NoInteraction;
        }

        private void ResetView()
        {
            Items_Empty();
            ClearPlaceholder();
            ClearRenderTarget();
            InGameNotification_Hide();
            _tcsOnButton = new TaskCompletionSource();
        }

        private void OnActionButtonClicked()
        {
            _tcsOnButton.TrySetResult();
        }
        
        public void SetModel(InGameNotificationModel nextNotificationModel)
        {
            switch(nextNotificationModel.Type)
            {
                case InGameNotificationType.CollectiblesAceCard:
                    SetCollectiblesAceCard(nextNotificationModel);
                    break;
                case InGameNotificationType.CollectiblesCardsReceived:
                    SetCollectiblesCardsRecieved(nextNotificationModel);
                    break;
                case InGameNotificationType.AceFeaturedGame:
                    SetAceFeaturedGame();
                    break;
                case InGameNotificationType.SpecialIngredientsFeaturedGame:
                    SetSpecialIngredientsFeaturedGame();
                    break;
                case InGameNotificationType.MachineUnlocked:
                    SetMachineUnlocked(nextNotificationModel);
                    break;
                case InGameNotificationType.XOfAKind:
                    SetXOfAKind(nextNotificationModel);
                    break;
                case InGameNotificationType.TournamentEnds:
                    SetTournamentEnds(nextNotificationModel);
                    break;
                case InGameNotificationType.SlotoClub:
                    SetSlotoClub(nextNotificationModel);
                    break;
                default:
                    Log.Error("received an unknown NotificationType");
                    break;
            }
        }
        
        private void SetSlotoClub(InGameNotificationModel nextNotificationModel)
        {
            Items_SlotoClubPoints();
            var data = nextNotificationModel.GetAdditionalData<InGameNotificationSlotoClubData>();
            _txt_slotoClubPoints.TextRenderer.Text = data.TitleText.ToUpper();
            _txt_triggers_notification.TextRenderer.Text = data.DescriptionText.ToUpper();
            _txt_points_balance.TextRenderer.Text = data.PrevPointsAmount.ToString();
            if(data.IsBonusMode)
            {
                SlotoClubProgressBg_ShowYellow();
                SlotoclubCoinsTooltipSound_Play();
                CoinParticles_ShowParticles();
                _progressBar.Numeric.SetValues(0, 1, 1);
            }
            else
            {
                SlotoClubProgressBg_ShowRed();
                _progressBar.Numeric.SetValues(0, data.PrevPointsAmount, data.TotalPointsAmount);
            }
            var progressBarAction = _progressBar.GetAnimateProgressBarValueAction(_progressBar.Numeric.Value,
                                                                                   data.CurrentPointsAmount,
                                                                                   ProgressDurationMultiplier);
            var slotoClubPointsAction = _txt_points_balance.GetAnimateLongValueAction(data.CurrentPointsAmount,
                                                                                      ProgressDurationMultiplier);

            Task.WhenAll(_progressBar.StartActionAsync(progressBarAction),
                         _txt_points_balance.StartActionAsync(slotoClubPointsAction));
        }

        private void SetCollectiblesCardsRecieved(InGameNotificationModel nextNotificationModel)
        {
            if(_featureProvider.IsFeatureIdEnabled(GameFeatureString.SlotoCardsV2))
            {
                Items_SlotoCardsSCVer2();
            }
            else
            {
                Items_SlotoCards();
            }
            var amount = nextNotificationModel.ValueInTitle;
            var proper = (amount == 1) ? TxtAmountCardsSingularText : TxtAmountCardsPluralText;
            _txt_amountCards.TextLineRenderer.Text = string.Format(proper, amount);
            _btn_play.TextBlockRenderer.Text = BtnPlayShowMeText;
        }

        private void SetCollectiblesAceCard(InGameNotificationModel nextNotificationModel)
        {
            _txt_reachLevel.TextLineRenderer.Text = nextNotificationModel.Title;
            if(_featureProvider.IsFeatureIdEnabled(GameFeatureString.SlotoCardsV2))
            {
                Items_ReachLevelSCVer2();
            }
            else
            {
                Items_ReachLevel();
            }
        }

        private void SetAceFeaturedGame()
        {
            if(_featureProvider.IsFeatureIdEnabled(GameFeatureString.SlotoCardsV2))
            {
                Items_AceFeaturedGameSCVer2();
            }
            else
            {
                Items_AceFeaturedGame();
            }
        }
        
        private void SetSpecialIngredientsFeaturedGame()
        {
            Items_SpecialIngredientsFeaturedGame();
        }
        
        private void SetMachineUnlocked(InGameNotificationModel nextNotificationModel)
        {
            Items_MachineUnlocked();
            _btn_play.TextBlockRenderer.Text = BtnPlayPlayNowText;
            _iconNode = nextNotificationModel.IconNode;
            _iconPlaceholder.AddChild(_iconNode);
        }
        
        private void SetXOfAKind(InGameNotificationModel nextNotificationModel)
        {
            Items_XOfKind();
            _txt_xOfKind.TextLineRenderer.Text = nextNotificationModel.ValueInTitle.ToString();

            _iconNode = nextNotificationModel.IconNode;
            _renderTargetDrawContainer = new ContainerNode(_iconNode.Game, 0);
            _renderTargetDrawContainer.AddChild(_iconNode);          
            _renderTarget.AddChild(_renderTargetDrawContainer);

            AlignPlaceholder();
        }

        private void SetTournamentEnds(InGameNotificationModel nextNotificationModel)
        {
            Items_Tournament();
            _txt_winner.TextLineRenderer.Text = nextNotificationModel.ValueInTitle.ToString();
            var amount = nextNotificationModel.GetAdditionalData<InGameNotificationTournamentData>().TournamaniaWonAmount;
            var shortenedWonValue = amount.ToShortenedString(3, "G");
            _txt_amountCoins.TextLineRenderer.Text = shortenedWonValue;
        }

        private void AlignPlaceholder()
        {
            var iconNodeBounds = _iconNode.BoundingRect;
            var renderTargetBounds = _renderTarget.BoundingRect;
            var controlNodePos = _renderTargetDrawContainer.TransformModel.Position;
            var placeholderBounds = _iconPlaceholder.BoundingRect;

            var ratioX = (float) renderTargetBounds.Width / iconNodeBounds.Width;
            var ratioY = (float) renderTargetBounds.Height / iconNodeBounds.Height;

            Vector2D iconScale;

            if(ratioY > ratioX)
            {
                iconScale = new Vector2D(ratioX, ratioX);
                controlNodePos.Y -= CalculateRectangleOffset(placeholderBounds.Height, ratioY, ratioX);
            }
            else
            {
                iconScale = new Vector2D(ratioY, ratioY);
                controlNodePos.X -= CalculateRectangleOffset(placeholderBounds.Width, ratioX, ratioY);
            }

            _renderTargetDrawContainer.TransformModel.Position = controlNodePos;
            _renderTargetDrawContainer.TransformModel.Scale = iconScale;
        }

        protected override void OnDeinitialize()
        {
            ClearPlaceholder();
            ClearRenderTarget();
            base.OnDeinitialize();
        }
        
        private void ClearPlaceholder()
        {
            if(_iconNode != null && _iconNode.Parent == _iconPlaceholder)
            {
                _iconPlaceholder.RemoveChild(_iconNode);
                _iconNode = null;
            }
        }
        
        private void ClearRenderTarget()
        {
            if(_iconNode != null && _iconNode.Parent == _renderTargetDrawContainer)
            {
                _renderTargetDrawContainer.RemoveChild(_iconNode);
                _renderTarget.RemoveChild(_renderTargetDrawContainer, ComponentRemoveMode.Dispose);
                _renderTargetDrawContainer = null;
                _iconNode = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            _btn_userAction.Clicked -= OnActionButtonClicked;
            _btn_share.Clicked -= OnActionButtonClicked;
            _tcsOnDispose.TrySetResult();
            base.Dispose(disposing);
        }

        private static float CalculateRectangleOffset(float sideLength, float ratioA, float ratioB)
        {
            return sideLength / 2 * (1 - ratioA / ratioB);
        }
        
        #region AUTOGENERATED by ObjectImporter.DotNet
	    /// <summary>
	    /// Generated field with the reference to scene-node "inGameNotification" of type ControlNode
	    /// </summary>
	    public ControlNode _inGameNotification;

	    /// <summary>
	    /// Generated field with the reference to scene-node "items" of type ControlNode
	    /// </summary>
	    public ControlNode _items;

	    /// <summary>
	    /// Generated field for accessing the variable "TxtAmountCardsPluralText"
	    /// </summary>
	    public string TxtAmountCardsPluralText { get { return _txt_amountCards_plural.GetVisualText(); } }

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_triggers_notification" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_triggers_notification;

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_getAcePack" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_getAcePack;

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_reachLevel" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_reachLevel;

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_amountCards_texts" of type ContainerNode
	    /// </summary>
	    public ContainerNode _txt_amountCards_texts;

	    /// <summary>
	    /// Generated field for accessing the variable "TxtAmountCardsSingularText"
	    /// </summary>
	    public string TxtAmountCardsSingularText { get { return _txt_amountCards_singular.GetVisualText(); } }

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_youJustReceived" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_youJustReceived;

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_acePackAndSlotoCards" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_acePackAndSlotoCards;

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_thisGame" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_thisGame;

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_points_balance" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_points_balance;

	    /// <summary>
	    /// Generated field with the reference to scene-node "iconPlaceholder" of type ContainerNode
	    /// </summary>
	    public ContainerNode _iconPlaceholder;

	    /// <summary>
	    /// Generated field with the reference to scene-node "btn_userAction" of type ButtonNode
	    /// </summary>
	    public ButtonNode _btn_userAction;

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_unlocked" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_unlocked;

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_newMachine" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_newMachine;

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_xOfKind" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_xOfKind;

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_youJustGot" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_youJustGot;

	    /// <summary>
	    /// Generated field with the reference to scene-node "btn_share" of type ButtonNode
	    /// </summary>
	    public ButtonNode _btn_share;

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_amountCoins" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_amountCoins;

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_winner" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_winner;

	    /// <summary>
	    /// Generated field with the reference to scene-node "ProgressBar" of type ProgressBarNode
	    /// </summary>
	    public ProgressBarNode _progressBar;

	    /// <summary>
	    /// Generated field with the reference to scene-node "CoinParticles" of type ControlNode
	    /// </summary>
	    public ControlNode _coinParticles;

	    /// <summary>
	    /// Generated field with the reference to scene-node "SlotoclubCoinsTooltipSound" of type ControlNode
	    /// </summary>
	    public ControlNode _slotoclubCoinsTooltipSound;

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_amountCards" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_amountCards;

	    /// <summary>
	    /// Generated field with the reference to scene-node "renderTarget" of type RenderTargetNode
	    /// </summary>
	    public RenderTargetNode _renderTarget;

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_slotoClubPoints" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_slotoClubPoints;

	    /// <summary>
	    /// Generated field with the reference to scene-node "btn_play" of type MultilineBitmapTextNode
	    /// </summary>
	    public MultilineBitmapTextNode _btn_play;

	    /// <summary>
	    /// Generated field with the reference to scene-node "btn_share" of type MultilineBitmapTextNode
	    /// </summary>
	    public MultilineBitmapTextNode _btn_sharebtn_share;

	    /// <summary>
	    /// Generated field with the reference to scene-node "SlotoClubProgressBg" of type ControlNode
	    /// </summary>
	    public ControlNode _slotoClubProgressBg;

	    /// <summary>
	    /// Generated field with the reference to scene-node "texts" of type ContainerNode
	    /// </summary>
	    public ContainerNode _txt_amountCards_textstexts;

	    /// <summary>
	    /// Generated field with the reference to scene-node "texts" of type ContainerNode
	    /// </summary>
	    public ContainerNode _btn_userActiontexts;

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_amountCards_plural" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_amountCards_plural;

	    /// <summary>
	    /// Generated field with the reference to scene-node "txt_amountCards_singular" of type BitmapTextNode
	    /// </summary>
	    public BitmapTextNode _txt_amountCards_singular;

	    /// <summary>
	    /// Generated field for accessing the variable "BtnPlayPlayNowText"
	    /// </summary>
	    public string BtnPlayPlayNowText { get { return _btn_play_playNow.GetVisualText(); } }

	    /// <summary>
	    /// Generated field for accessing the variable "BtnPlayShowMeText"
	    /// </summary>
	    public string BtnPlayShowMeText { get { return _btn_play_showMe.GetVisualText(); } }

	    /// <summary>
	    /// Generated field with the reference to scene-node "btn_play_playNow" of type MultilineBitmapTextNode
	    /// </summary>
	    public MultilineBitmapTextNode _btn_play_playNow;

	    /// <summary>
	    /// Generated field with the reference to scene-node "btn_play_showMe" of type MultilineBitmapTextNode
	    /// </summary>
	    public MultilineBitmapTextNode _btn_play_showMe;

	    /// <summary>
	    /// Executes state-transition "inGameNotification/hide" on node "inGameNotification" with type ControlNode
	    /// </summary>
	    public void InGameNotification_Hide()
       {
            _inGameNotification.PostStateMachineEvent("hide");
	    }

	    /// <summary>
	    /// Executes state-transition "inGameNotification/show" on node "inGameNotification" with type ControlNode
	    /// </summary>
	    public void InGameNotification_Show()
       {
            _inGameNotification.PostStateMachineEvent("show");
	    }

	    /// <summary>
	    /// Executes state-transition "items/empty" on node "items" with type ControlNode
	    /// </summary>
	    public void Items_Empty()
       {
            _items.PostStateMachineEvent("empty");
	    }

	    /// <summary>
	    /// Executes state-transition "items/reachLevel" on node "items" with type ControlNode
	    /// </summary>
	    public void Items_ReachLevel()
       {
            _items.PostStateMachineEvent("reachLevel");
	    }

	    /// <summary>
	    /// Executes state-transition "items/reachLevel_SCVer2" on node "items" with type ControlNode
	    /// </summary>
	    public void Items_ReachLevelSCVer2()
       {
            _items.PostStateMachineEvent("reachLevel_SCVer2");
	    }

	    /// <summary>
	    /// Executes state-transition "items/slotoCards" on node "items" with type ControlNode
	    /// </summary>
	    public void Items_SlotoCards()
       {
            _items.PostStateMachineEvent("slotoCards");
	    }

	    /// <summary>
	    /// Executes state-transition "items/slotoCards_SCVer2" on node "items" with type ControlNode
	    /// </summary>
	    public void Items_SlotoCardsSCVer2()
       {
            _items.PostStateMachineEvent("slotoCards_SCVer2");
	    }

	    /// <summary>
	    /// Executes state-transition "items/machineUnlocked" on node "items" with type ControlNode
	    /// </summary>
	    public void Items_MachineUnlocked()
       {
            _items.PostStateMachineEvent("machineUnlocked");
	    }

	    /// <summary>
	    /// Executes state-transition "items/xOfKind" on node "items" with type ControlNode
	    /// </summary>
	    public void Items_XOfKind()
       {
            _items.PostStateMachineEvent("xOfKind");
	    }

	    /// <summary>
	    /// Executes state-transition "items/tournament" on node "items" with type ControlNode
	    /// </summary>
	    public void Items_Tournament()
       {
            _items.PostStateMachineEvent("tournament");
	    }

	    /// <summary>
	    /// Executes state-transition "items/aceFeaturedGame" on node "items" with type ControlNode
	    /// </summary>
	    public void Items_AceFeaturedGame()
       {
            _items.PostStateMachineEvent("aceFeaturedGame");
	    }

	    /// <summary>
	    /// Executes state-transition "items/aceFeaturedGame_SCVer2" on node "items" with type ControlNode
	    /// </summary>
	    public void Items_AceFeaturedGameSCVer2()
       {
            _items.PostStateMachineEvent("aceFeaturedGame_SCVer2");
	    }

	    /// <summary>
	    /// Executes state-transition "items/specialIngredientsFeaturedGame" on node "items" with type ControlNode
	    /// </summary>
	    public void Items_SpecialIngredientsFeaturedGame()
       {
            _items.PostStateMachineEvent("specialIngredientsFeaturedGame");
	    }

	    /// <summary>
	    /// Executes state-transition "items/slotoClubPoints" on node "items" with type ControlNode
	    /// </summary>
	    public void Items_SlotoClubPoints()
       {
            _items.PostStateMachineEvent("slotoClubPoints");
	    }

	    /// <summary>
	    /// Executes state-transition "btn_userAction/up" on node "btn_userAction" with type ButtonNode
	    /// </summary>
	    public void Btn_userAction_Up()
       {
            _btn_userAction.PostStateMachineEvent("up");
	    }

	    /// <summary>
	    /// Executes state-transition "btn_share/up" on node "btn_share" with type ButtonNode
	    /// </summary>
	    public void Btn_share_Up()
       {
            _btn_share.PostStateMachineEvent("up");
	    }

	    /// <summary>
	    /// Executes state-transition "SlotoClubProgressBg/ShowRed" on node "SlotoClubProgressBg" with type ControlNode
	    /// </summary>
	    public void SlotoClubProgressBg_ShowRed()
       {
            _slotoClubProgressBg.PostStateMachineEvent("ShowRed");
	    }

	    /// <summary>
	    /// Executes state-transition "SlotoClubProgressBg/ShowYellow" on node "SlotoClubProgressBg" with type ControlNode
	    /// </summary>
	    public void SlotoClubProgressBg_ShowYellow()
       {
            _slotoClubProgressBg.PostStateMachineEvent("ShowYellow");
	    }

	    /// <summary>
	    /// Executes state-transition "CoinParticles/default" on node "CoinParticles" with type ControlNode
	    /// </summary>
	    public void CoinParticles_Default()
       {
            _coinParticles.PostStateMachineEvent("default");
	    }

	    /// <summary>
	    /// Executes state-transition "CoinParticles/ShowParticles" on node "CoinParticles" with type ControlNode
	    /// </summary>
	    public void CoinParticles_ShowParticles()
       {
            _coinParticles.PostStateMachineEvent("ShowParticles");
	    }

	    /// <summary>
	    /// Executes state-transition "SlotoclubCoinsTooltipSound/stop" on node "SlotoclubCoinsTooltipSound" with type ControlNode
	    /// </summary>
	    public void SlotoclubCoinsTooltipSound_Stop()
       {
            _slotoclubCoinsTooltipSound.PostStateMachineEvent("stop");
	    }

	    /// <summary>
	    /// Executes state-transition "SlotoclubCoinsTooltipSound/play" on node "SlotoclubCoinsTooltipSound" with type ControlNode
	    /// </summary>
	    public void SlotoclubCoinsTooltipSound_Play()
       {
            _slotoclubCoinsTooltipSound.PostStateMachineEvent("play");
	    }

	    protected override void InitializeComponents()
       {
	        _inGameNotification = _sceneObject.FindById<ControlNode>("inGameNotification");
	        _items = _inGameNotification.FindById<ControlNode>("items");
	        _txt_triggers_notification = _items.FindById<BitmapTextNode>("txt_triggers_notification");
	        _txt_getAcePack = _items.FindById<BitmapTextNode>("txt_getAcePack");
	        _txt_reachLevel = _items.FindById<BitmapTextNode>("txt_reachLevel");
	        _txt_amountCards_texts = _items.FindById<ContainerNode>("txt_amountCards_texts");
	        _txt_youJustReceived = _items.FindById<BitmapTextNode>("txt_youJustReceived");
	        _txt_acePackAndSlotoCards = _items.FindById<BitmapTextNode>("txt_acePackAndSlotoCards");
	        _txt_thisGame = _items.FindById<BitmapTextNode>("txt_thisGame");
	        _txt_points_balance = _items.FindById<BitmapTextNode>("txt_points_balance");
	        _iconPlaceholder = _items.FindById<ContainerNode>("iconPlaceholder");
	        _btn_userAction = _items.FindById<ButtonNode>("btn_userAction");
	        _txt_unlocked = _items.FindById<BitmapTextNode>("txt_unlocked");
	        _txt_newMachine = _items.FindById<BitmapTextNode>("txt_newMachine");
	        _txt_xOfKind = _items.FindById<BitmapTextNode>("txt_xOfKind");
	        _txt_youJustGot = _items.FindById<BitmapTextNode>("txt_youJustGot");
	        _btn_share = _items.FindById<ButtonNode>("btn_share");
	        _txt_amountCoins = _items.FindById<BitmapTextNode>("txt_amountCoins");
	        _txt_winner = _items.FindById<BitmapTextNode>("txt_winner");
	        _progressBar = _items.FindById<ProgressBarNode>("ProgressBar");
	        _coinParticles = _items.FindById<ControlNode>("CoinParticles");
	        _slotoclubCoinsTooltipSound = _items.FindById<ControlNode>("SlotoclubCoinsTooltipSound");
	        _txt_amountCards = _txt_amountCards_texts.FindById<BitmapTextNode>("txt_amountCards");
	        _renderTarget = _iconPlaceholder.FindById<RenderTargetNode>("renderTarget");
	        _txt_slotoClubPoints = _iconPlaceholder.FindById<BitmapTextNode>("txt_slotoClubPoints");
	        _btn_play = _btn_userAction.FindById<MultilineBitmapTextNode>("btn_play");
	        _btn_sharebtn_share = _btn_share.FindById<MultilineBitmapTextNode>("btn_share");
	        _slotoClubProgressBg = _progressBar.FindById<ControlNode>("SlotoClubProgressBg");
	        _txt_amountCards_textstexts = _txt_amountCards_texts.FindById<ContainerNode>("texts");
	        _btn_userActiontexts = _btn_userAction.FindById<ContainerNode>("texts");
	        _txt_amountCards_plural = _txt_amountCards_textstexts.FindById<BitmapTextNode>("txt_amountCards_plural");
	        _txt_amountCards_singular = _txt_amountCards_textstexts.FindById<BitmapTextNode>("txt_amountCards_singular");
	        _btn_play_playNow = _btn_userActiontexts.FindById<MultilineBitmapTextNode>("btn_play_playNow");
	        _btn_play_showMe = _btn_userActiontexts.FindById<MultilineBitmapTextNode>("btn_play_showMe");
		    base.InitializeComponents();
	    }


	    #endregion
    }
}
