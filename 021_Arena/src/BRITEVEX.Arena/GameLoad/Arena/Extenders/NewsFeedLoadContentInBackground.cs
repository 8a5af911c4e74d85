/*
 * When the segmentation profile contains NewsFeed, starts the news feed background image loading
 * command. The command's return value is discarded, so the node completes without waiting for
 * loading. A missing profile leads to a NullReferenceException from Contains.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.AutofacExtensions.Factories;
using SM.NewsFeed.API.Contracts;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class NewsFeedLoadContentInBackgroundExtender : TaskResultNodeBase
    {
        private readonly ICommandFactory _commandFactory;

        public NewsFeedLoadContentInBackgroundExtender(ICommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }

        private void StartContentLoading(SegmentationProfile featuresModel)
        {
            var isNewsFeed = featuresModel.Contains(GameFeature.NewsFeed);
            if (!isNewsFeed)
                return;
            
            _commandFactory
                .Get<INewsFeedRunBackgroundImagesLoadingCommand>()
                .Execute();
        }

        public override Task Execute()
        {
            var featuresModel = GetResult("SegmentationProfile") as SegmentationProfile;
            StartContentLoading(featuresModel);
            
            // Returns synchronously; any work the command started goes on after this node is done.
            return Task.CompletedTask;
        }
    }
}
