/*
 * Plays a feature video. It gets the video URL either directly from the parameters or, when asset
 * info is given, through the dynamic assets service. It then checks that the data is still usable
 * and builds a FeatureInfoVideoController bound to the request context. It waits until the
 * controller yields a result or the token is cancelled, and the controller is disposed when that
 * wait ends.
 */
using System.Threading.Tasks;
using Core.Utils;
using EventBus;
using EventBus.Extensions.Commands;
using BRITEVEX.EventBusExtensions.Events.FeatureInfo;
using BRITEVEX.AutofacExtensions.Factories;
using SYDENOR.Common.View;
using BRITEVEX.DynamicAssets.API;
using XLog;
using BRITEVEX.Shared.FeatureInfoVideo.Controller;

namespace BRITEVEX.Shared.FeatureInfoVideo.Commands
{
	public class ShowFeatureInfoVideoCommand : EventBusCommand<ShowFeatureInfoParams>
	{
		private static readonly Logger Logger = LogManager.Default.GetLogger("ShowFeatureInfoVideoCommand");

		private readonly IControllerFactory _controllerFactory;
		private readonly IDynamicAssetsService _assetsService;

		public ShowFeatureInfoVideoCommand(ResponseWithTopic responseWithTopic, IEventBusService busService,
			IControllerFactory controllerFactory,
			IDynamicAssetsService assetsService) : base(responseWithTopic, busService)
		{
			_controllerFactory = controllerFactory;
			_assetsService = assetsService;
		}

		protected override async Task ProcessCommand(ShowFeatureInfoParams param)
		{
			// The context is checked before the URL lookup and again in IsCorrectData, because it
			// can die during the await.
			if (!param.Context.IsAlive)
			{
				Logger.Error("Show video in disposed context.");
				return;
			}
			var videoUrl = await GetVideoUrl(param);
			if (!IsCorrectData(param, videoUrl))
				return;

			using (var controller = _controllerFactory.CreateEx<FeatureInfoVideoController>(null)
					.WithContext(param.Context).Build())
			{
				controller.VideoUrl = videoUrl;
				// Without asset info, the video type is reported as an empty string.
				controller.VideoType = param.AssetInfo?.AssetName ?? string.Empty;
				controller.AllowToCloseManually = param.WithCloseButton;
				controller.ShouldCloseOnFinish = param.ShouldCloseOnFinish;
				controller.Start();
				// Cancellation does not stop the controller directly; the wait ends, and leaving
				// the using block disposes it.
				await Task.WhenAny(controller.Result, param.Token.FromCancellationToken());
			}
		}

		private bool IsCorrectData(ShowFeatureInfoParams param, string videoUrl)
		{
			if (string.IsNullOrEmpty(videoUrl))
			{
				Logger.Error("Video url is empty.");
				return false;
			}
			if (!param.Context.IsAlive)
			{
				Logger.Warn("Show video in disposed context.");
				return false;
			}
			if (param.Token.IsCancellationRequested)
			{
				Logger.Warn("Video skipped because cancellation requested.");
				return false;
			}
			return true;
		}

		private Task<string> GetVideoUrl(ShowFeatureInfoParams param)
		{
			if (param.AssetInfo == null)
			{
				return Task.FromResult(param.Url);
			}
			return _assetsService.GetMediaUrlAsset(param.AssetInfo.AssetId, param.AssetInfo.AssetName);
		}
	}
}
