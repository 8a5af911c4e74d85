/*
 * Carries the counts for CounterFloatingPopup, which counts from StartFsCount + 1 up to
 * StartFsCount + FsCount; StartFsCount defaults to 0.
 */
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.CounterPopup
{
  public class CounterFloatingPopupEventInfo : IShowPopupEventInfo
  {
    public readonly int FsCount;
    public readonly int StartFsCount;

    public CounterFloatingPopupEventInfo(int fsCount, int startFsCount = 0)
    {
      FsCount = fsCount;
      StartFsCount = startFsCount;
    }
  }
}
