/*
 * Binds the earn-points page of a scene resource to a view: InitializeComponents finds each named
 * node by id, walking from the page root down through its containers, and stores them in public
 * fields. The public events pass subscriptions straight to the button nodes, so handlers live on
 * the buttons themselves. Reward setters write amounts as text, and the state helpers post named
 * events to node state machines. GoToShopPage and GoToPlayPage pair a content-page switch with the
 * matching tab switch, so both always change together.
 */
namespace BRITEVEX.Shared.SlotoClub.ClubArena.UI
{
    using Evtero.Content;
    using Evtero.Ext;
    using Evtero.Scene.V3;
    using Evtero.Scene.V3.Widgets;
    using SYDENOR.Common.UI;
    using System;
    using XLog;
    using Evtero.Scene.V3.Layout;

	/////////////////////<begin-file>/////////////////////

	[SceneResource("SlotoClub/Benefits/sceneEarnPage@.object", ScreenConstructor.SharedCM)]
    public class SlotoClubEarningPointsPageView : UIControlV3
    {
        /// <summary>
        /// Named after the class's simple name and used here only by the piggy button's diagnostic
        /// handlers.
        /// </summary>
        static readonly Logger Log = LogManager.Default.GetLogger(typeof(SlotoClubEarningPointsPageView).Name);

		/// <summary>
		/// Root of the lookup tree: EarnPageContainer and TabSwitcherContainer are searched beneath
		/// it, so it has to be assigned first.
		/// </summary>
		public ControlNode _earnPage;

		public ControlNode _earnPageContainer;

		public ControlNode _tabSwitcherContainer;

		public ContainerNode _scrollContainer;

		public ContainerNode _scrollBarContainer;

		public ButtonNode _piggyBtn;

		public ButtonNode _boostersBtn;

		public ButtonNode _slotoStoreBtn;

		public BitmapTextNode _txt_UP_TO;

		public MultilineBitmapTextNode _lottoBonusPremiumAmountTxt;

		public MultilineBitmapTextNode _piggyAmountxt;

		public MultilineBitmapTextNode _boostersAmountTxt;

		public MultilineBitmapTextNode _goldenSpinAmountTxt;

		public ButtonNode _shopTabBtn;

		public BitmapTextNode _txtPlay;

		public ButtonNode _playTabBtn;

		public BitmapTextNode _txtShop;

		public LinearLayoutGroupNode _earnItemsHolder;

		public SpriteScrollBarNode _scrollBar;

        ///////////////////// nodeevent_start ///////////////////

        public event Action PlayTabClicked
        {
            // Adding or removing goes straight to the button's Clicked event, so the view keeps no
            // handler list of its own. Removing a handler only works with the same delegate
            // instance that was added.
            add { this._playTabBtn.Clicked += value; }
            remove { this._playTabBtn.Clicked -= value; }
        }

        public event Action ShopTabClicked
        {
            add { this._shopTabBtn.Clicked += value; }
            remove { this._shopTabBtn.Clicked -= value; }
        }

        public event Action BoostersButtonClicked
        {
            add { this._boostersBtn.Clicked += value; }
            remove { this._boostersBtn.Clicked -= value; }
        }

        public event Action PiggyButtonClicked
        {
            add { this._piggyBtn.Clicked += value; }
            remove { this._piggyBtn.Clicked -= value; }
        }

        public event Action SlotoStoreBtnClicked
        {
            add { this._slotoStoreBtn.Clicked += value; }
            remove { this._slotoStoreBtn.Clicked -= value; }
        }

        ///////////////////// nodeevent_end ///////////////////

        public SlotoClubEarningPointsPageView(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {

            // The constructor relies on _piggyBtn already being assigned when the base constructor
            // returns; otherwise this subscription would throw. This logging handler stays on the
            // button next to any PiggyButtonClicked subscribers, so each click logs as well as
            // running them.
            this._piggyBtn.Clicked += () => 
            {
                Log.Info("SlotoClubPiggyBankButton Clicked");
            };

            // Logs touch events separately from Clicked, so a touch that produces no click still
            // shows up in the log.
            this._piggyBtn.TouchEvent += (n, e) =>
            {
                Log.Info("SlotoClubPiggyBankButton TouchEvent");
            };

        }

        public LinearLayoutGroupNode EarnTabContent
        {
            // Hands out the layout group that sits inside the scroll container itself, so changes
            // made by callers appear on the page directly.
            get { return _earnItemsHolder; }
        }

        public void GoToShopPage()
        {
            // Changes the content page first and then the tab, posting to two different nodes.
            // Calling only one of them would leave the visible content and the selected tab out of
            // step.
            EarnPageContainer_ShowShopPage();
            TabSwitcherContainer_ShowShopTab();
        }

        public void GoToPlayPage()
        {
            EarnPageContainer_ShowPlayPage();
            TabSwitcherContainer_ShowPlayTab();
        }

        public SpriteScrollBarNode ScrollBar
        {
            get { return _scrollBar; }
        }

        public void SetLottoBonusPremiumReward(double reward)
        {
            // Number formatting is left to the ToCommaSeparatedString extension. The four setters
            // differ only in which text node they write to.
            this._lottoBonusPremiumAmountTxt.TextBlockRenderer.Text = reward.ToCommaSeparatedString();
        }

        public void SetPiggyReward(double reward)
        {
            this._piggyAmountxt.TextBlockRenderer.Text = reward.ToCommaSeparatedString();
        }

        public void SetBoostersReward(double reward)
        {
            this._boostersAmountTxt.TextBlockRenderer.Text = reward.ToCommaSeparatedString();
        }

        public void SetGoldenSpinReward(double reward)
        {
            this._goldenSpinAmountTxt.TextBlockRenderer.Text = reward.ToCommaSeparatedString();
        }

        #region StateMachine Helpers
        ///////////////////// statehandler_start ///////////////////
		public void EarnPage_Default()
		{
			// Event names are plain strings matched against the state machine set up in the scene,
			// so a misspelled name is not caught at compile time.
			_earnPage.PostStateMachineEvent("default");
		}

		public void EarnPage_ShowEarnPage()
		{
			_earnPage.PostStateMachineEvent("ShowEarnPage");
		}

		public void EarnPageContainer_ShowPlayPage()
		{
			_earnPageContainer.PostStateMachineEvent("ShowPlayPage");
		}

		public void EarnPageContainer_ShowShopPage()
		{
			_earnPageContainer.PostStateMachineEvent("ShowShopPage");
		}

		public void PiggyBtn_Up()
		{
			// Every button helper posts the same lowercase "up" event, each to its own node.
			_piggyBtn.PostStateMachineEvent("up");
		}

		public void BoostersBtn_Up()
		{
			_boostersBtn.PostStateMachineEvent("up");
		}

		public void SlotoStoreBtn_Up()
		{
			_slotoStoreBtn.PostStateMachineEvent("up");
		}

		public void TabSwitcherContainer_ShowPlayTab()
		{
			_tabSwitcherContainer.PostStateMachineEvent("ShowPlayTab");
		}

		public void TabSwitcherContainer_ShowShopTab()
		{
			_tabSwitcherContainer.PostStateMachineEvent("ShowShopTab");
		}

		public void ShopTabBtn_Up()
		{
			_shopTabBtn.PostStateMachineEvent("up");
		}

		public void PlayTabBtn_Up()
		{
			_playTabBtn.PostStateMachineEvent("up");
		}
        ///////////////////// statehandler_end ///////////////////
		#endregion

        protected override void InitializeComponents()
        {
			// Lookups run top-down, and each search starts from a node found on an earlier line.
			// Moving a line above the one that assigns its parent would search from an unassigned
			// field.
			_earnPage = _sceneObject.FindById<ControlNode>("EarnPage");
			_earnPageContainer = _earnPage.FindById<ControlNode>("EarnPageContainer");
			_tabSwitcherContainer = _earnPage.FindById<ControlNode>("TabSwitcherContainer");
			// The scroll container and the scroll bar container are found under EarnPageContainer,
			// not directly under EarnPage.
			_scrollContainer = _earnPageContainer.FindById<ContainerNode>("ScrollContainer");
			_scrollBarContainer = _earnPageContainer.FindById<ContainerNode>("scrollBarContainer");
			_piggyBtn = _earnPageContainer.FindById<ButtonNode>("PiggyBtn");
			_boostersBtn = _earnPageContainer.FindById<ButtonNode>("BoostersBtn");
			_slotoStoreBtn = _earnPageContainer.FindById<ButtonNode>("SlotoStoreBtn");
			_txt_UP_TO = _earnPageContainer.FindById<BitmapTextNode>("txt_UP_TO");
			_lottoBonusPremiumAmountTxt = _earnPageContainer.FindById<MultilineBitmapTextNode>("lottoBonusPremiumAmountTxt");
			_piggyAmountxt = _earnPageContainer.FindById<MultilineBitmapTextNode>("PiggyAmountxt");
			_boostersAmountTxt = _earnPageContainer.FindById<MultilineBitmapTextNode>("BoostersAmountTxt");
			_goldenSpinAmountTxt = _earnPageContainer.FindById<MultilineBitmapTextNode>("GoldenSpinAmountTxt");
			_shopTabBtn = _tabSwitcherContainer.FindById<ButtonNode>("ShopTabBtn");
			_txtPlay = _tabSwitcherContainer.FindById<BitmapTextNode>("txtPlay");
			_playTabBtn = _tabSwitcherContainer.FindById<ButtonNode>("PlayTabBtn");
			_txtShop = _tabSwitcherContainer.FindById<BitmapTextNode>("txtShop");
			// The item holder and the scroll bar are found inside the two containers assigned just
			// above, so these lookups must stay after them.
			_earnItemsHolder = _scrollContainer.FindById<LinearLayoutGroupNode>("EarnItemsHolder");
			_scrollBar = _scrollBarContainer.FindById<SpriteScrollBarNode>("ScrollBar");

            // The base initialization runs only after every field has been assigned.
            base.InitializeComponents();
        }
    }

	/////////////////////<end-file>/////////////////////

}
