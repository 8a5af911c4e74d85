/*
 * Takes a sequence of GameFeature values, named segmentIds here, and returns a GameFeature array.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SM.Segmentation.API.Commands
{
    public interface IGetSegmentIdsCommand
    {
        Task<GameFeature[]> Execute(IEnumerable<GameFeature> segmentIds);
    }
}
