/*
 * Mutable settings for a video tutorial: media path, file name, media cache id and the source
 * controller.
 */
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.EventBusExtensions.Params {
    public class VideoTutorialParams {
        public string MediaPath;
        public string VideoTutorialFile;
        public int MediaCacheId;
        public ControllerBase SourceController;
    }
}
