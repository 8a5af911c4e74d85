/*
 * Decides whether the Tournamania left-side panel may be activated and, when it is, builds the
 * panel's game controller. Game info arrives asynchronously: a subscription opened in the
 * constructor stores the payload of each StartTournamania event on the machines activity channel.
 * The latest stored payload is copied into the controller when the panel is created. Creation also
 * starts the contest info request up front and hands the pending task to the controller rather
 * than awaiting it here. The subscription lives until OnDispose.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using EventBus;
using EventBus.Extensions;
using Evtero.Scene.V3;
using SYDENOR.Common.View.CanvasFactory;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.EventBusExtensions.Activation;
using BRITEVEX.Games.API.Model;
using BRITEVEX.LeftSideBar;
using BRITEVEX.Orchestrator.Registration;
using SM.Segmentation.API;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Tournamania.API.Contracts;
using BRITEVEX.Contracts.Segments;

namespace BRITEVEX.Machines.Tournamania
{
	public class TournamaniaPanelActivationController : PanelActivationController
	{
		private readonly ITournamaniaService _tournamaniaService;

		private readonly IUnlockFeatureChecker _unlockFeaturesChecker;

		private GameModel _gameInfo;

		private IDisposable _subscriber;

		protected override GameFeature Feature => GameFeature.Tournamania;

		protected override LeftPanelType Type => LeftPanelType.Tournamania;

		public TournamaniaPanelActivationController(ICanvasFactoryProvider provider,
			ITournamaniaService tournamaniaService,
			IEventBusSubscriber eventBusSubscriber,
			IFeatureProvider featureProvider,
			IUnlockFeatureChecker unlockFeaturesChecker,
			ModulesOrchestrator orchestrator,
			IEventBusService eventBusService)
			: 
			base(provider, eventBusSubscriber, featureProvider, orchestrator)
		{
			this._tournamaniaService = tournamaniaService;
			this._unlockFeaturesChecker = unlockFeaturesChecker;
			this._subscriber = eventBusService.Subscribe<StartTournamaniaDto>("SM.Machines:MachinesActivity", "StartTournamania", new Action<StartTournamaniaDto>(this.SetGameInfo), null);
		}

		private void SetGameInfo(StartTournamaniaDto dto)
		{
			this._gameInfo = dto.GameInfo;
		}

		protected override Task<bool> IsEnabled()
		{
			// Both checks must pass: the feature's segment must be enabled and the feature must be
			// unlocked.
			return Task.FromResult(base.FeatureProvider.IsSegmentIdEnabled(base.Feature) && _unlockFeaturesChecker.IsFeatureUnlock(base.Feature));
		}

		protected override LeftPanelFeatureController CreatePanelController(ContainerNode leftPanelCanvas)
		{
			// The request is started before the controller is built, so it runs while the
			// controller is constructed; the task is passed in unawaited.
			Task<ContestInfoResponse> requestTask = this._tournamaniaService.GetContestsInfo(base.Request.ContestId, base.Request.MachineId, 3, 3, true);
			return base.Orchestrator.MachinesComponentContext.Resolve<IControllerFactory>().CreateEx<TournamaniaGameController>(base.Scope).WithContext(base.Request.ViewContext).WithCanvas(leftPanelCanvas)
				.Set(delegate(TournamaniaGameController c)
				{
					// If no StartTournamania event has arrived yet, _gameInfo is still null and
					// the controller receives null.
					c.GameInfo = this._gameInfo;
				}).Set(delegate(TournamaniaGameController controller)
				{
					controller.GameId = base.Request.MachineId;
				}).Set(delegate(TournamaniaGameController controller)
				{
					controller.InfoRequestTask = requestTask;
				})
				.Build();
		}

		protected override void OnStart()
		{
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
			this._subscriber?.Dispose();
			base.OnDispose();
		}
	}
}
