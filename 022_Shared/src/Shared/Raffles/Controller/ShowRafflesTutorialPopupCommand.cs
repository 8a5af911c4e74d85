/*
 * Plays the raffles video tutorial. The URL is built from dynamic config, and the video is
 * downloaded while a loading overlay is shown. An InAppVideoPopup is then created in a child view
 * context. It is shown only if the controller is still running, creation completed and the video
 * reports ready.
 */
namespace BRITEVEX.Shared.Raffles.Controller
{
    using System;
    using System.IO;
    using System.Threading.Tasks;
    using AutofacExtensions.Factories;
    using BRITEVEX.AutofacExtensions.Controllers;
    using SYDENOR.Common.Controllers.Infra;
    using SYDENOR.Common.Controllers.Services;
    using SYDENOR.Common.Network;
    using SYDENOR.Common.View;
    using Core.Utils;
    using DynamicConfig;
    using InApp.Views;
    using Evtero;
    using XLog;

    public class ShowRafflesTutorialPopupCommand
    {
        private static readonly Logger Logger = LogManager.Default.GetLogger(nameof(ShowRafflesTutorialPopupCommand));

        private readonly Game _game;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly WebLoader _webLoader;
        private readonly IDynamicConfig _dynamicConfig;

        public ShowRafflesTutorialPopupCommand(Game game, UIFactory uiFactory, IOverlayFactory overlayFactory,
                                               WebLoader webLoader, IDynamicConfig dynamicConfig)
        {
            _game = game;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _webLoader = webLoader;
            _dynamicConfig = dynamicConfig;
        }

        public async Task Execute(ControllerBase controller)
        {
            string url;
            try
            {
                // Only an ArgumentException from building the URL is caught; it is logged and ends
                // the command, while any other exception propagates.
                url = FormatUrl();
            }
            catch (ArgumentException)
            {
                Logger.Error("Wrong dynamic config");
                return;
            }

            Stream videoStream;
            // The overlay is shown for the download only and is disposed before the popup is
            // built.
            using (_overlayFactory.Show(controller.ViewContext))
            {
                videoStream = await _webLoader.Load(url, controller.StopToken);
            }

            var popup = CreateVideoPopup(controller, videoStream, _game, _uiFactory);
            using (var viewContext = controller.ViewContext.CreateChild())
            {
                // Create receives a factory that returns the popup already built above, together
                // with the overlay factory and the child context.
                var viewOperation = await controller.Create(_overlayFactory, () => popup, viewContext);
                if (controller.StopToken.IsCancellationRequested)
                {
                    Logger.Info("Controller stopped");
                    return;
                }

                // This check comes after the stop test, so a stopped controller logs only the info
                // message even if creation did not complete.
                if (!viewOperation.IsCompleted)
                {
                    Logger.Error("Create popup operation failed");
                    return;
                }

                using (var videoPopup = viewOperation.Result)
                {
                    if (videoPopup.IsVideoReady)
                    {
                        // No showing behavior is passed here.
                        await controller.ShowPopup(videoPopup, viewContext, null, controller.StopToken);
                    }
                    else
                    {
                        // The popup is still disposed by the using block when the video is not
                        // ready.
                        Logger.Error("Video not ready");
                    }
                }
            }
        }

        public string FormatUrl()
        {
            var mediaUrl = _dynamicConfig.Get<string>("stage_data:raffles_media_path");
            var fileName = _dynamicConfig.Get<string>("raffles:video_tutorial_file_name");
            var cacheId = _dynamicConfig.Get<int>("raffles:media_cache_id");
            // The parts are joined with no separator, so the media path must end with one: "m/",
            // "t.mp4" and 3 give "m/t.mp4?cache=3".
            return $"{mediaUrl}{fileName}?cache={cacheId}";
        }

        public static InAppVideoPopup CreateVideoPopup(ControllerBase controller, Stream stream, Game game, UIFactory uiFactory)
        {
            // Passes true and the controller's StopToken to the popup constructor, then chains
            // WithData with the stream and WithoutControlPanel.
            return new InAppVideoPopup(game, uiFactory, true, controller.StopToken)
                .WithData(stream)
                .WithoutControlPanel();
        }
    }
}
