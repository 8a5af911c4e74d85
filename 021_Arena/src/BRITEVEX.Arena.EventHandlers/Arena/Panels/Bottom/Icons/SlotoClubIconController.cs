/*
 * Runs the SlotoClub bottom icon. At initialize it creates the view and wires the click. If the
 * balance segment flag is on, it attaches a balance child controller and shows the active state;
 * otherwise it shows the disabled state. On start it reads a dynamic-config flag to decide on the
 * VIP indication and then dispatches the view as available. A click runs the command that opens
 * the club arena on its Slots page.
 */
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Arena.Features.Events;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.Panels.TopPanelParts.SlotoClub;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.AutofacExtensions.Factories;
using SM.Localization;
using SM.Localization.API.PluralText;
using SM.Segmentation.API;
using BRITEVEX.Shared.SlotoClub.UI.Interfaces;
using DynamicConfig;
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.SlotoClub.ClubArena;
using BRITEVEX.Shared.SlotoClub.Command;
using XLog;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class SlotoClubIconController : BottomIconControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SlotoClubIconController");

        private SlotoClubIconView _slotoClubIconView;
        private readonly UIFactory _uiFactory;
        private readonly CommandFactory _commandFactory;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly IFeatureProvider _featureProvider;
        private readonly IControllerFactory _controllerContext;

        private SlotoClubBalanceController _slotoClubBalanceController;

        public SlotoClubIconController(
            UIFactory uiFactory,
            CommandFactory commandFactory,
            IDynamicConfig dynamicConfig,
            IFeatureProvider featureProvider,
            Analytics.RenvatraAnalytics analytics,
            IControllerFactory controllerContext)
            : base(FeatureIcon.SlotoClub, analytics)
        {
            _uiFactory = uiFactory;
            _commandFactory = commandFactory;
            _dynamicConfig = dynamicConfig;
            _featureProvider = featureProvider;
            _controllerContext = controllerContext;
        }

        protected override void OnInitialize()
        {
            _slotoClubIconView = _uiFactory.CreateAndInitialize<SlotoClubIconView>();
            AddSlotoClubController();
            // The click is wired at initialize rather than at start, and is detached in OnDispose.
            _slotoClubIconView.SlotoClubClicked += OnIconClick;
        }

        private void AddSlotoClubController()
        {
            // The flag is read once at initialize, so a later change does not switch the state.
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.SlotoClubBalance))
            {
                Log.Debug(LogCategory.Feature | LogCategory.Api, "SlotoClubBalanceController creating");

                // The icon view itself is passed to the child controller as its
                // ISlotoClubBalanceView.
                _slotoClubBalanceController = _controllerContext
                    .CreateEx<SlotoClubBalanceController, ISlotoClubBalanceView>(_slotoClubIconView)
                    .Build();

                AddController(_slotoClubBalanceController);

                _slotoClubIconView.ShowActiveState();                
            }
            else
            {
                // The disabled state changes only the look. The click handler stays attached, and
                // OnStart still dispatches the view.
                _slotoClubIconView.ShowDisableState();
            }
        }

        protected override void DoIconAction()
        {
            _commandFactory
                .Get<OpenSlotoClubArenaCommand>()
                .Execute(this, SlotoClubArenaPage.Slots);
        }

        protected override void OnStart()
        {
            ProcessPrasIndication();
            // Dispatched whether or not the balance controller was created.
            DispatchFeatureAvailable(this, _slotoClubIconView);
        }

        private void ProcessPrasIndication()
        {
            // Only true shows the indication, and nothing here ever hides it.
            bool isShowPras = _dynamicConfig.Get<bool>("lobby:vip_lobby");
            if (isShowPras)
            {
                _slotoClubIconView.ShowVipIndication();
            }
        }

        /// <summary>
        /// Nothing is undone on stop. The handler and the view are released in OnDispose.
        /// </summary>
        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // Guards against a dispose when the view was never created.
            if (_slotoClubIconView != null)
            {
                _slotoClubIconView.SlotoClubClicked -= OnIconClick;
                _slotoClubIconView.Dispose();
            }
        }
    }
}
