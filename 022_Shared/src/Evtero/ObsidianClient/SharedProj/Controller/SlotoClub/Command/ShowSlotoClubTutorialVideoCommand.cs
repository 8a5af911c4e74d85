/*
 * Builds a tutorial video address from two dynamic config values and a per-type file name. It then
 * adds a FeatureInfoVideoController child under the given controller with that address and waits
 * for the child to finish.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DynamicConfig;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.FeatureInfoVideo.Controller;

namespace BRITEVEX.Shared.SlotoClub.Command
{
    public class ShowSlotoClubTutorialVideoCommand
    {
        private readonly ControllerFactory _controllerFactory;
        private readonly IDynamicConfig _dynamicConfig;

        /// <summary>
        /// Five video types have file names; the indexer in Execute throws KeyNotFoundException for
        /// any other type.
        /// </summary>
        private readonly Dictionary<SlotoClubTutorialVideoType, string> _videoFileNames =
            new Dictionary<SlotoClubTutorialVideoType, string>
            {
                {
                    SlotoClubTutorialVideoType.FirstTimeInClub, "first_club"
                },
                {
                    SlotoClubTutorialVideoType.WhatIsSlotoClub, "what_is_club"
                },
                {
                    SlotoClubTutorialVideoType.HowToGetInClub, "how_get_club"
                },
                {
                    SlotoClubTutorialVideoType.Passes, "passes"
                },
                {
                    SlotoClubTutorialVideoType.Cashback, "cashback"
                },
            };

        /// <summary>
        /// Subclasses can override this to use a different file extension.
        /// </summary>
        protected virtual string VideoFileExtension => ".bik";

        public ShowSlotoClubTutorialVideoCommand(ControllerFactory controllerFactory,  IDynamicConfig dynamicConfig)
        {
            _controllerFactory = controllerFactory;
            _dynamicConfig = dynamicConfig;
        }

        public async Task Execute(ControllerBase controller, SlotoClubTutorialVideoType type)
        {
            // Joins the base path, the file name, the extension and a cache query. For example,
            // with a path of "videos/", type Passes and cache id 7, the result is
            // "videos/passes.bik?cache=7".
            var videoUrl = string.Format("{0}{1}{2}?cache={3}",
                _dynamicConfig.Get<string>("stage_data:sloto_club_videos_path"),
                _videoFileNames[type], VideoFileExtension, _dynamicConfig.Get<int>("other:sloto_club_video_cache_id"));
            
            // The video URL is set in the configuration callback before the child controller runs,
            // and Execute finishes only when the child does.
            await controller.CreateAndAddController<FeatureInfoVideoController, Unit>(_controllerFactory, null, c =>
            {
                c.VideoUrl = videoUrl;
            });
        }
    }

}
