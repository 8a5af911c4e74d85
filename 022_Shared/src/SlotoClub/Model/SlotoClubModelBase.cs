/*
 * Holds the pass state that both club models share, and derives membership and bonus mode from it.
 * Subclasses apply DTOs through the protected update helpers.
 */
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using Evtero.Ext;
using System.Linq;

namespace BRITEVEX.Shared.SlotoClub.Model {
  public abstract class SlotoClubModelBase : ISlotoClubModelBase {
    protected readonly SlotoClubSettings SlotoClubSettings;
    private bool _isFirstTimeInClub;

    public abstract void UpdateData(SlotoClubDataDto slotoClubData);
    public abstract void UpdateData(SlotoClubProgressMessage messageData);

    public SlotoClubPasses[] Passes { get; set; }
    public int MaxSlotoClubPassCount { get; protected set; }
    public double EarnedCoinsInBonusMode { get; private set; }

    public bool IsBonusMode {
      // Bonus mode means every available pass is held: with max 3 and 3 passes it is true. Like
      // InClub, it needs Passes to have been set by an update first.
      get { return InClub && Passes.Length == MaxSlotoClubPassCount; }
    }
    
    public bool InClub {
      get { return Passes.Length != 0; }
    }

    public double ClubPointValueInBonusMode { get; private set; }

    public bool IsFirstTimeInClub {
      get { return _isFirstTimeInClub; }
    }

    public SlotoClubModelBase(SlotoClubSettings slotoClubSettings) {
      SlotoClubSettings = slotoClubSettings;
    }

    protected void UpdateEarnedCoins(double coins) {
      EarnedCoinsInBonusMode = coins;
    }

    /// <summary>
    /// Only an EXPIRED_MAX_AVAILABLE_PASS event changes state here. It replaces the earned coins
    /// and is the only place ClubPointValueInBonusMode is set.
    /// </summary>
    protected void UpdateExpiredLastPassInfo(SlotoClubPassEvents[] passEvents) {
      if (!passEvents.IsNullOrEmpty()) {
        var expiredPassEventInfo = passEvents.FirstOrDefault(p=>p.eventType == "EXPIRED_MAX_AVAILABLE_PASS");
        if (expiredPassEventInfo != null) {
          UpdateEarnedCoins(expiredPassEventInfo.coins);
          UpdateClubPointsInBonusMode(expiredPassEventInfo.clubPoints);
        }
      }
    }

    protected void UpdateIsFirstTimeInClub(SlotoClubPassEvents[] passEvents) {
      if (!passEvents.IsNullOrEmpty()) {
        // Only the first event's flag is read. Null or empty events leave the previous value in
        // place.
        var passEvent = passEvents[0];
        _isFirstTimeInClub = passEvent.firstTimeInClub;        
      }
    }

    private void UpdateClubPointsInBonusMode(double clubPoints) {
      ClubPointValueInBonusMode = clubPoints;
    }

    protected void UpdatePasses(SlotoClubPasses[] passes) {
      Passes = passes;
    }

    public void ResetFirstTimeInClub() {
      _isFirstTimeInClub = false;
    }
  }
}
