/*
 * Asynchronously fetches a segmentation model for the given feature ids and maximum total bet.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.ValuedSegmentation.API.Model;

namespace BRITEVEX.ValuedSegmentation.API.Service
{
    public interface IValuedSegmentationService
    {
        Task<SegmentationModel> GetFirstSegmentationValue(IEnumerable<string> featureIds, double maxTotalBet);
    }
}
