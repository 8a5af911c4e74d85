/*
 * When the segmentation profile contains the StampCards feature, resolves the stamp card
 * indication service and updates its expiration time; otherwise it does nothing. Execute runs
 * synchronously and returns a finished task.
 */
using System.Threading.Tasks;
using Autofac;
using SYDENOR.Common.Utils.TaskResultNode;
using SM.Segmentation.API;
using BRITEVEX.StampCards.Api;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class InitializeStampCardsExtender : TaskResultNodeBase
    {
        private readonly IComponentContext _componentContext;
        
        public InitializeStampCardsExtender(IComponentContext componentContext)
        {
            _componentContext = componentContext;
        }
        
        private void InitStampCardIndication(SegmentationProfile featuresModel)
        {
            var isStampCards = featuresModel.Contains(GameFeature.StampCards);
            if (!isStampCards)
                return;
            
            // Resolved from the container here, after the feature check, so the service is
            // requested only when the feature is on.
            var stampCardsIndSrvc = _componentContext.Resolve<IStampCardsIndicationService>();                
            stampCardsIndSrvc.UpdateExpirationTime();
        }
        
        public override Task Execute()
        {            
            var featuresModel = GetResult("SegmentationProfile") as SegmentationProfile;
            InitStampCardIndication(featuresModel);
            
            return Task.FromResult(Task.CompletedTask);
        }
    }
}
