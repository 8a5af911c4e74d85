using System.Collections.Generic;
using System.Threading.Tasks;

namespace SM.Segmentation.API.Commands
{
    /// <summary>
    /// Which of the given segment ids the user is in (CollectiblesAceCardNotificationController asks whether the
    /// collectibles notification segment is among them).
    /// </summary>
    public interface IGetSegmentIdsCommand
    {
        Task<GameFeature[]> Execute(IEnumerable<GameFeature> segmentIds);
    }
}
