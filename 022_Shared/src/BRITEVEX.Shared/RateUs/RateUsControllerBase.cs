/*
 * Shared base for rate-us controllers with result type T, exposing the rate-us settings and store
 * review requester to subclasses and offering three helpers: trigger interval counting, opening
 * the store rate page, and waiting for the popup's remote assets. Its lifecycle overrides are
 * empty, so subclasses supply the behavior.
 */
using System.Threading.Tasks;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Env;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using XLog;

namespace BRITEVEX.Shared.RateUs
{
	using UIFactory = SYDENOR.Common.View.UIFactory;
	public class RateUsControllerBase<T> : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase<T>
	{
		private readonly IRemoteAssetsHandler _assetsHandler;
		private readonly IApplicationMarketplace _applicationMarketplace;
		protected readonly IRateUsSettings RateUsSettings;
		protected readonly IStoreReviewRequestor StoreReviewRequestor;
		protected readonly long BaseCategory = LogCategory.Feature;
		public bool ForceOpen = false;
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(RateUsControllerBase<T>));

		public RateUsControllerBase(IOverlayFactory overlayFactory, UIFactory uiFactory,
			IRemoteAssetsHandler assetsHandler, IRateUsSettings rateUsSettings,
			IStoreReviewRequestor storeReviewRequestor, IApplicationMarketplace applicationMarketplace)
			: base(uiFactory, overlayFactory)
		{
			_assetsHandler = assetsHandler;
			RateUsSettings = rateUsSettings;
			StoreReviewRequestor = storeReviewRequestor;
			_applicationMarketplace = applicationMarketplace;
		}

		public override bool HasFastInitialization
		{
			get { return true; }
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
		}

		/// <summary>
		/// Each call counts one trigger and returns true only on the call that reaches Interval,
		/// then resets the counter. Example: Interval 3 gives false, false, true, then starts again
		/// from 0.
		/// </summary>
		protected bool CheckTriggersCount()
		{
			RateUsSettings.TriggersCount.Value++;
			Log.Info(BaseCategory, $"Current triggers count: {RateUsSettings.TriggersCount.Value}");

			if (RateUsSettings.TriggersCount.Value < RateUsSettings.Interval)
			{
				Log.Info(BaseCategory,
					$"Current triggers count '{RateUsSettings.TriggersCount.Value}' < interval '{RateUsSettings.Interval}'");

				return false;
			}

			Log.Info(BaseCategory, $"Reset current triggers count to '0'");
			RateUsSettings.TriggersCount.Value = 0;
			return true;
		}

		protected void OpenStore()
		{
			Log.Info(BaseCategory, $"Route user to store");
			_applicationMarketplace.OpenRatePage();
		}

		/// <summary>
		/// Passing StopToken lets the wait end when the controller stops.
		/// </summary>
		protected Task<bool> RequestResources()
		{
			return _assetsHandler.RequestAndWait("rate_us_popup", StopToken);
		}
	}
}
