/*
 * Shows a server-maintenance popup and polls a configured URL until the server reports that
 * maintenance is over, then completes the controller with no value. The popup is created at
 * initialization and shown at start while polling runs alongside it, so initialization must come
 * first. Both the popup and the polling end when StopToken is cancelled.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Core.Http;
using DynamicConfig;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Shared.Login
{
	public class MaintenanceModeController : ControllerWithResultBase
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("MaintenanceModeController");

		private readonly UIFactory _uiFactory;

		private readonly IDynamicConfig _dynamicConfig;

		private readonly HttpService _httpService;

		private ServerUnderMaintenancePopup _popup;

		public MaintenanceModeController(UIFactory uiFactory, IDynamicConfig dynamicConfig, HttpService httpService)
		{
			_uiFactory = uiFactory;
			_dynamicConfig = dynamicConfig;
			_httpService = httpService;
		}

		protected override void OnInitialize()
		{
			_popup = _uiFactory.CreateAndInitialize<ServerUnderMaintenancePopup>();
		}

		protected override async void OnStart()
		{
			StartPolling();
			await ViewContext.Show(_popup, StopToken);
		}

		/// <summary>
		/// Waits 7500 ms before every request, including the first. Any failure is logged and the
		/// loop retries until StopToken is cancelled.
		/// </summary>
		private async void StartPolling()
		{
			Random random = new Random();
			string uri = _dynamicConfig.Get<string>("stage_data:maintenance_url");
			do
			{
				try
				{
					Log.Info(LogCategory.Network | LogCategory.Application, "Polling in maintenance mode to exit from it");
					await Task.Delay(7500).ConfigureAwait(continueOnCapturedContext: true);
					// The random rnd query value makes each request URL differ, for example
					// "?rnd=12345" appended to the configured URL.
					string result = (await _httpService.GetStringResponse(new HttpRequest(HttpMethod.GET, string.Format("{0}?rnd={1}", uri, random.Next())), StopToken)).GetResult();
					// Only a body of "false", in any letter case, ends maintenance; any other text
					// keeps polling.
					if (string.Equals(result, "false", StringComparison.OrdinalIgnoreCase))
					{
						OnMaintenanceEnded();
						break;
					}
				}
				catch (Exception ex)
				{
					Log.Warn(LogCategory.Network | LogCategory.Application, "Unable to download maintenance stage URL", ex);
				}
			}
			while (!StopToken.IsCancellationRequested);
		}

		private void OnMaintenanceEnded()
		{
			Complete(Unit.Nothing);
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
			_popup.Dispose();
		}
	}
}
