/*
 * Runs the app's startup sequence as a controller with a result. It counts the launch, then
 * creates three configuration child controllers one after another, and completes with a
 * SplashResult once all have finished. A view context is created from the canvas at initialization
 * and disposed with the controller.
 */
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Arena.Init
{
	public class InitializeController : ControllerWithResultBase<InitializeController.SplashResult>
	{
		public InitializeController(
			AppSettings appSettings, ControllerFactory controllerContext, ViewContext.Factory viewContextFactory)
		{
			_appSettings = appSettings;
			_controllerContext = controllerContext;
			_viewContextFactory = viewContextFactory;
		}

		public override bool HasFastInitialization
		{
			get { return true; }
		}

		protected override void OnInitialize()
		{
			ViewContext = _viewContextFactory(Canvas);
		}

		protected override async void OnStart()
		{
			// Incremented before child setup, so the stored count already includes this launch.
			_appSettings.LaunchCount.Value++;

			// Each await must finish before the next child is created, so stage configuration
			// precedes post-init and remote assets configuration.
			await this.CreateAndAddController<StageConfigurationController, Unit>(_controllerContext);
			await this.CreateAndAddController<PostInitConfigurationController, Unit>(_controllerContext);
			await this.CreateAndAddController<Shared.Assets.RemoteAssetsConfigurationController, Unit>(_controllerContext);

			Complete(new SplashResult(this));
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
			ViewContext.Dispose();
		}

		public class SplashResult : ControllerResultBase
		{
			public SplashResult(ControllerBase controller)
				: base(controller)
			{
			}
		}

		private readonly AppSettings _appSettings;
		private readonly ControllerFactory _controllerContext;
		private readonly ViewContext.Factory _viewContextFactory;
	}
}
