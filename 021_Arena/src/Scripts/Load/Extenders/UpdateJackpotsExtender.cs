/*
 * Turns off the jackpot feature when no jackpot is enabled for the current segmentation profile.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Jackpot.Extensions;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class UpdateJackpotsExtender : TaskResultNodeBase
    {
        private readonly JackpotRepository _jackpotRepository;
        
        public UpdateJackpotsExtender(JackpotRepository jackpotRepository)
        {
            _jackpotRepository = jackpotRepository;
        }
        
        private void UpdateJackpots(SegmentationProfile features)
        {
            // This step can only disable the feature; it never re-enables it when a jackpot is
            // enabled.
            if (!_jackpotRepository.Feature.IsAnyJackpotEnabled(features))
            {
                _jackpotRepository.Feature.Disable();
            }
        }
        
        public override Task Execute()
        {
            var features = GetResult(RepositoryNames.SegmentationProfile) as SegmentationProfile;
            
            UpdateJackpots(features);

            return Task.FromResult(Task.CompletedTask);
        }
    }
}
