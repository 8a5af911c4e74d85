using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.ValuedSegmentation.API.Model;

namespace BRITEVEX.ValuedSegmentation.API.Service
{
    public interface IValuedSegmentationService
    {
        // The first valued segment of each of the features, for a machine whose highest total bet is maxTotalBet;
        // SegmentationModel.Empty when the user has none.
        Task<SegmentationModel> GetFirstSegmentationValue(IEnumerable<string> featureIds, double maxTotalBet);
    }
}
