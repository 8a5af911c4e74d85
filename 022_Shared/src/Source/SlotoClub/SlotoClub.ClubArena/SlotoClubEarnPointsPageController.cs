/*
 * Builds the club arena earn-points page. OnInitialize creates the page view and adds it to the
 * container from the page parameters. OnStart then shows the earn page, subscribes to the view's
 * tab and button events, fills a scrollable table with filtered arena rules and sets the shop
 * tab's reward values. The shop buttons go through the command factory, either to a payment page
 * tab or to the piggy bank command. OnStop removes the handlers and OnDispose takes the view out
 * of the container; OnStart and OnStop both use the view, so OnInitialize has to run first.
 */
using System.Linq;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.PiggyBank.API.Command;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub.ClubArena.UI;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.View;
using XLog;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Shared.SlotoClub.Command;

namespace BRITEVEX.Shared.SlotoClub.ClubArena
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    public class SlotoClubEarnPointsPageController : SlotoClubArenaBasePageController
    {
        /// <summary>
        /// Used only to write begin and end entries around the piggy bank command.
        /// </summary>
        private static readonly Logger Log = LogManager.Default.GetLogger("SlotoClubEarnPointsPageController");

        /// <summary>
        /// Comes from the page parameters; the view is added to it in OnInitialize and removed from
        /// it in OnDispose.
        /// </summary>
        private readonly ContainerNode _pageContainer;
        private readonly CommandFactory _commandFactory;
        private readonly GameSession _gameSession;
        /// <summary>
        /// Assigned in OnInitialize, then used by OnStart, OnStop and every event handler.
        /// </summary>
        private SlotoClubEarningPointsPageView _clubEarningPointsPageView;
        /// <summary>
        /// Table that shows the filtered rule list and uses the view's scroll bar.
        /// </summary>
        private TableNode _scroll;

        public SlotoClubEarnPointsPageController(
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            PageParameters parameters,
            CommandFactory commandFactory,
            GameSession gameSession
        ) : 
            base(uiFactory, overlayFactory)
        {
            _pageContainer = parameters.PageContainer;            
            _commandFactory = commandFactory;
            _gameSession = gameSession;
        }

        private void OnPlayTabClicked()
        {
            _clubEarningPointsPageView.GoToPlayPage();
        }

        private void OnShopTabClicked()
        {
            _clubEarningPointsPageView.GoToShopPage();
        }

        protected override void OnInitialize()
        {
            _clubEarningPointsPageView = UIFactory.CreateAndInitialize<SlotoClubEarningPointsPageView>();
            _pageContainer.AddChild(_clubEarningPointsPageView);
        }

        protected override void OnStart()
        {
            _clubEarningPointsPageView.EarnPage_ShowEarnPage();
            _clubEarningPointsPageView.ShopTabClicked += OnShopTabClicked;
            _clubEarningPointsPageView.PlayTabClicked += OnPlayTabClicked;
            _clubEarningPointsPageView.BoostersButtonClicked += GoToPaymentPageBoosters;
            _clubEarningPointsPageView.PiggyButtonClicked += GoToPiggybank;
            _clubEarningPointsPageView.SlotoStoreBtnClicked += GoToPaymentPageCoins;

            // The table is built and the reward values are set before PageShown receives LearnHow.
            CreateAndAddScroll();
            SetShopPageInfo();
            PageShown(SlotoClubArenaPage.LearnHow);
        }

        private void CreateAndAddScroll()
        {
            var binding = CreateBinding();
            var size = new Evtero.Size();
            // Copies the earn tab content's bounding rectangle into size through the ref
            // parameter, so the table is created with the same size as that area.
            _clubEarningPointsPageView.EarnTabContent.BoundingRect.ToSize(ref size);
            
            _scroll = ModelViewUtils.CreateTableNode(_clubEarningPointsPageView.EarnTabContent.Game, binding, size);
            // The table's data is the rule list returned by GetRulesModel, wrapped in a list
            // model.
            _scroll.DataModel = new SimpleListModel<SlotoClubArenaRule>(GetRulesModel());

            // The view's scroll bar is attached before Initialize is called on the table.
            _scroll.VerticalBar = _clubEarningPointsPageView.ScrollBar;
            _scroll.Initialize();

            _clubEarningPointsPageView.EarnTabContent.AddChild(_scroll);
        }

        private void SetShopPageInfo()
        {
            // Each reward is read from the repository rule of the matching type: lotto bonus
            // premium, piggy bank purchase, wedge bonanza purchase and golden spin.
            var repo = _gameSession.SlotoClubModelRepository;

            var lottoBonus = repo.GetArenaRuleByType(SlotoClubArenaRulesType.LottoBonusPremium);
            _clubEarningPointsPageView.SetLottoBonusPremiumReward(lottoBonus.Reward);

            var piggyRule = repo.GetArenaRuleByType(SlotoClubArenaRulesType.PurchasePiggyBank);
            _clubEarningPointsPageView.SetPiggyReward(piggyRule.Reward);

            var boosterRule = repo.GetArenaRuleByType(SlotoClubArenaRulesType.PurchaseWedgeBonanza);
            _clubEarningPointsPageView.SetBoostersReward(boosterRule.Reward);

            var goldenSpinRule = repo.GetArenaRuleByType(SlotoClubArenaRulesType.GoldenSpin);
            _clubEarningPointsPageView.SetGoldenSpinReward(goldenSpinRule.Reward);
        }

        private System.Collections.Generic.List<SlotoClubArenaRule> GetRulesModel()
        {
            // Keeps only the rules whose Type is listed in SlotoClubSettings.ClubArenaScrollRules,
            // in repository order; for example, if the repository returns rules A, B and C and
            // only A and C are listed, the table shows A then C. If nothing matches, the list is
            // empty.
            var slotoClubArenaRuleArray = _gameSession.SlotoClubModelRepository.GetClubArenaRules();
            var resultRule = new System.Collections.Generic.List<SlotoClubArenaRule>();
            foreach (var rule in slotoClubArenaRuleArray)
            {
                if(SlotoClubSettings.ClubArenaScrollRules.Contains(rule.Type))
                    resultRule.Add(rule);
            }
            return resultRule;
        }

        private DataViewResizableBindingEx CreateBinding()
        {
            // Maps each SlotoClubArenaRule item to a SlotoClubMissionItemView and registers the UI
            // factory's CreateAndInitialize as the way to create those views.
            var binding = new DataViewResizableBindingEx();
            binding.Bind<SlotoClubArenaRule, SlotoClubMissionItemView>();
            binding.RegisterViewFactory(UIFactory.CreateAndInitialize<SlotoClubMissionItemView>);
            return binding;
        }

        private void GoToPaymentPageCoins()
        {
            OpenPaymentPage(PaymentPageTabs.Coins);
        }

        /// <summary>
        /// Runs the buy/break piggy bank command with this controller as the caller, the button
        /// active, full view, and PiggyBankDialog as the transaction source.
        /// </summary>
        private async void GoToPiggybank()
        {
            Log.Info("Begin handle SlotoClubPiggyBankClick");
            await _commandFactory.Get<IBuyBreakPiggyBankCommand>().Execute(this, btnActive: true, fullView: true, sourceType: TransactionSourceType.PiggyBankDialog);
            Log.Info("End handle SlotoClubPiggyBankClick");
        }

        private void GoToPaymentPageBoosters()
        {
            OpenPaymentPage(PaymentPageTabs.Boosters);
        }

        /// <summary>
        /// Shared by the Coins and Boosters handlers; the tab argument decides which payment page
        /// tab opens, always with SlotoClubArena as the transaction source.
        /// </summary>
        private async void OpenPaymentPage(PaymentPageTabs pageTab)
        {
            await _commandFactory.Get<IOpenPaymentPageCommand>().Execute(this, TransactionSourceType.SlotoClubArena, pageTab, "");
        }

        protected override void OnStop()
        {
            // Removes the five handlers added in OnStart, so a later OnStart does not attach them
            // a second time.
            if (_pageContainer != null)
            {
                _clubEarningPointsPageView.ShopTabClicked -= OnShopTabClicked;
                _clubEarningPointsPageView.PlayTabClicked -= OnPlayTabClicked;
                _clubEarningPointsPageView.BoostersButtonClicked -= GoToPaymentPageBoosters;
                _clubEarningPointsPageView.PiggyButtonClicked -= GoToPiggybank;
                _clubEarningPointsPageView.SlotoStoreBtnClicked -= GoToPaymentPageCoins;
            }
        }

        protected override void OnDispose()
        {
            // Takes the view out of the container it was added to in OnInitialize.
            _pageContainer.RemoveChild(_clubEarningPointsPageView);
        }
        /// <summary>
        /// Delegate that creates the controller from page parameters alone.
        /// </summary>
        public new delegate SlotoClubEarnPointsPageController Factory(PageParameters parameters);
    }
}
