/*
 * Wraps a LeftPanelController so it can be torn down and rebuilt whenever a LeftPanelReload
 * message arrives on the event bus. The wrapper records the collapsed and load state set through
 * its public methods and replays that state onto each newly built inner controller. It also relays
 * the inner controller's width changes through its own event. CreateLeftPanelController must run
 * before Load, Unload, CollapsePanel or RestorePanel, because those call the inner controller
 * directly.
 */
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;

namespace BRITEVEX.LeftSideBar
{
	public class LeftPanelRestartableController : UIControllerBase
	{
		public IViewContext SlotViewContext { get; set; }
		/// <summary>
		/// Starts with an empty handler, so Invoke never meets a null delegate.
		/// </summary>
		public event System.Action<float> OnPanelWidthChanged = (float a) => { };

		private readonly LeftPanelControllerParameters _parameters;
		private readonly IControllerFactory _controllerContext;
		private readonly System.IDisposable _subscribtion;

		private LeftPanelController _leftPanelController;

		/// <summary>
		/// _isLoaded and _isUnloaded are both false until the first Load or Unload, so a panel
		/// built before then receives neither call.
		/// </summary>
		bool _isCollapsed;
		bool _isLoaded;
		bool _isUnloaded;


		public LeftPanelRestartableController(LeftPanelControllerParameters parameters, UIFactory uiFactory, IOverlayFactory overlayFactory, IEventBusSubscriber eventBusSubscriber, IControllerFactory controllerContext) : base(uiFactory, overlayFactory)
		{
			_parameters = parameters;
			_controllerContext = controllerContext;
			_subscribtion = eventBusSubscriber.SubscribeSimple("BRITEVEX.Machines:LeftSidePanel", "LeftPanelReload", OnLeftPanelReinitialize);
		}

		protected override void OnInitialize()
		{
		}

		protected override void OnStart()
		{
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
			_subscribtion.Dispose();
		}

		private void OnLeftPanelReinitialize()
		{
			if (_leftPanelController != null)
			{
				// The old inner controller is unloaded and detached before its replacement is
				// built.
				_leftPanelController.Unload();
				RemoveController(_leftPanelController);
			}
			CreateLeftPanelController();
		}

		public void CreateLeftPanelController()
		{
			_leftPanelController = _controllerContext.CreateEx<LeftPanelController>(_parameters).WithContext(ViewContext).WithCanvas(Canvas).Set(c => c.SlotViewContext = SlotViewContext).Build();
			// Each rebuilt inner controller gets its own handler that relays to this wrapper's
			// event.
			_leftPanelController.OnPanelWidthChanged += width => OnPanelWidthChanged.Invoke(width);
			AddController(_leftPanelController);
			if (_isCollapsed)
			{
				_leftPanelController.CollapsePanel();
			}

			if (_isLoaded)
			{
				_leftPanelController.Load();
			}

			if (_isUnloaded)
			{
				_leftPanelController.Unload();
			}
		}

		public void Load()
		{
			_leftPanelController.Load();
			_isLoaded = true;
			_isUnloaded = false;
		}

		public void Unload()
		{
			_leftPanelController.Unload();
			_isLoaded = false;
			_isUnloaded = true;
		}

		public void CollapsePanel()
		{
			_isCollapsed = true;
			_leftPanelController.CollapsePanel();
		}

		public void RestorePanel()
		{
			_isCollapsed = false;
			_leftPanelController.RestorePanel();
		}
	}
}
