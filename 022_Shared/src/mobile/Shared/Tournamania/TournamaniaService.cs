/*
 * Tracks contests for the client and reports wins. A polling task fetches the contest list at a
 * configured interval, caches it with a timestamp and raises TournamentsUpdated. WatchContest adds
 * a contest to a watch list and schedules a timer for the earliest end time. When the timer fires,
 * winnings history since the last stored check is fetched, TournamentWon is raised with a current
 * balance for each watched contest found there, and the timer is rescheduled. GetContestForGame
 * prefers a watched contest the user is in, then falls back to the cached poll results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Src.Utils;
using Evtero.Src.Utils.PLib;
using SYDENOR.Common;
using Core;
using SYDENOR.Common.Utils;
using SYDENOR.Common.Utils.Polling;
using BRITEVEX.Shared.API;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.Tournamania.Model;
using static Evtero.Src.Utils.Guard;
using XLog;
using DynamicConfig;

namespace BRITEVEX.Shared.Tournamania
{
  public class TournamaniaService : IDisposable, ITournamaniaService
  {
    private static readonly Logger Log = LogManager.Default.GetLogger("TournamaniaService");
    private readonly GameSession _gameSession;
    private readonly GamerSettings _gamerSettings;
    private readonly IDynamicConfig _dynamicConfig;
    private readonly IPollingTask<Tuple<ContestResult[], DateTime>> _tournamentsPollingTask;
    /// <summary>
    /// Item2 is the base time that each entry's ttf is added to in GetContestForGame. The field
    /// stays null until the first poll completes.
    /// </summary>
    private Tuple<ContestResult[], DateTime> _tournaments;
    private LobbyApi _contestApi;
    /// <summary>
    /// A plain list with no locking, so it relies on main-thread access such as the check in
    /// WatchContest.
    /// </summary>
    private readonly List<ContestInfoModel> _watchedContests = new List<ContestInfoModel>();
    private GameTimer _watchTimer;
    /// <summary>
    /// The game id last returned from the polled list, used to match an in-contest watched contest
    /// on later lookups.
    /// </summary>
    private int _inContestGameId;
    /// <summary>
    /// Starts as a no-op delegate so it can be invoked without a null check, even after all
    /// subscribers unsubscribe.
    /// </summary>
    private Action<Tuple<ContestResult[], DateTime>> _tournamentsUpdated =(p0)=>{};

    public TournamaniaService(GameSession gameSession, 
      GamerSettings gamerSettings, LobbyApi lobbyApi, 
        IPollingService pollingService,
      DynamicConfig.IDynamicConfig dynamicConfig)
    {
      _gameSession = gameSession;
      _gamerSettings = gamerSettings;
      _dynamicConfig = dynamicConfig;
      _contestApi = lobbyApi;

      // The poll interval is read once from dynamic config, so later config changes do not affect
      // this task.
      _tournamentsPollingTask = pollingService.CreatePollingTask(
        TimeSpan.FromMilliseconds(_dynamicConfig.Get<int>("tournamania:arena_recheck_ms")),
        token => lobbyApi.GetContestsList().WithCancellation(token));
      _tournamentsPollingTask.DataUpdated += TournamentsPollingTaskOnDataUpdated;
    }

    private void TournamentsPollingTaskOnDataUpdated()
    {
      // Caches the result first so GetContestForGame sees the same data that subscribers receive.
      _tournaments = _tournamentsPollingTask.GetData().Result;
      _tournamentsUpdated(_tournaments);
    }

    /// <summary>
    /// No-op initial delegate, as with _tournamentsUpdated, so WatchTimerOnElapsed can invoke it
    /// directly.
    /// </summary>
    private Action<HistoryItemLight, double> _tournamentWon=(p0, p1)=>{};


    public void WatchContest(ContestInfoModel contest)
    {
      EnsureThread(ThreadType.MainThread);

      // Drops contests that ended more than 3 minutes ago: a contest ending at 12:00 is kept at
      // 12:02 and removed at 12:04.
      _watchedContests.RemoveAll(c => (DateTime.Now - c.EndTime).TotalMinutes > 3);

      // Deduplicates by Id, keeping the instance already in the list rather than the new one.
      if (_watchedContests.All(c => c.Id != contest.Id))
      {
        _watchedContests.Add(contest);
      }

      UpdateWatchTimer();
    }

    private void UpdateWatchTimer()
    {
      // Stops the previous timer so only one is scheduled at a time.
      if (_watchTimer != null)
      {
        _watchTimer.Stop();
        _watchTimer = null;
      }

      // Only the earliest-ending contest decides when the timer first fires.
      var nextContest = _watchedContests.OrderBy(c => c.EndTime).FirstOrDefault();
      if (nextContest != null)
      {
        // Clamped at zero so a contest that has already ended fires at once; one ending in 90
        // seconds gives 90000.
        var interval = (float)Math.Max(0, (nextContest.EndTime - DateTime.Now).TotalMilliseconds);

        // The second timer argument is read from the after-contest win polling setting each time a
        // timer is built.
        _watchTimer = new GameTimer(interval, _dynamicConfig.Get<int>("tournamania:after_contest_end_win_polling_ms"));
        _watchTimer.Elapsed += WatchTimerOnElapsed;
      }
    }

    /// <summary>
    /// Runs as an async void timer handler. An AppException from the history request is swallowed,
    /// and in that case, as with an empty history, the timer is not rebuilt here.
    /// </summary>
    private async void WatchTimerOnElapsed()
    {
      Log.Info(LogCategory.Feature, string.Format("Checking win history for {0}", string.Join(", ",_watchedContests.Select(c=>c.Id))));

      try
      {
        var history = await _contestApi.GetWinningsHistorySince(_gamerSettings.LastTournamaniaHistoryCheck);

        if (history != null && history.historyItemsLight != null && history.historyItemsLight.Count > 0)
        {
          // Advances the checkpoint to the newest contestEndTs before handling items, so the next
          // request asks only for later history.
          _gamerSettings.LastTournamaniaHistoryCheck = history.historyItemsLight.Max(c => c.contestEndTs);
            foreach (var item in history.historyItemsLight)
            {
                ContestInfoModel watchedContest;
                // History items are matched to watched contests by contestInstanceId; items for
                // unwatched contests are skipped.
                watchedContest = _watchedContests.FirstOrDefault(c => c.Id == item.contestInstanceId);
                if (watchedContest != null)
                {
                    // Falls back to the session balance when the user info request returns null or
                    // throws AppException.
                    double balance = _gameSession.Balance;
                    try
                    {
                        var userInfo = await _contestApi.GetUserInfo();
                        if (userInfo != null)
                        {
                            balance = userInfo.balance;
                        }
                        else
                        {
                            Log.Warn(LogCategory.Feature | LogCategory.Api,
                                ("Couldn't update user balance. GetUserInfo response is (null). " +
                                 "Showing contest win popup without updating balance"));
                        }
                    }
                    catch (AppException e)
                    {
                        Log.Warn(LogCategory.Feature | LogCategory.Api,
                            (
                                "Couldn't update user balance. Showing contest win popup without updating balance"), e);
                    }

                    _tournamentWon(item, balance);

                    // Removes the contest after reporting it, so it is not reported twice and the
                    // rescheduled timer moves to the next contest.
                    _watchedContests.Remove(watchedContest);
                }
            }

          UpdateWatchTimer();
        }
      }
      catch (AppException)
      {
      }
    }

    public void Dispose()
    {
      _tournamentsPollingTask.Dispose();
    }


    public long GetContestForGame(int gameId)
    {
      // Returns -1 before the first poll, even if a watched contest would match.
      if (_tournaments == null)
      {
        return -1;
      }

      // gameId == _inContestGameId does not depend on c: any unfinished watched contest the user
      // is in matches, but only for the game last returned by this method.
      var watchedContest =
        _watchedContests.FirstOrDefault(c => c.IsInContest && c.EndTime > DateTime.Now && gameId == _inContestGameId);
      if (watchedContest != null)
      {
        return watchedContest.Id;
      }
      
      // Keeps polled entries whose end time, Item2 plus ttf, is still in the future and whose
      // gameSubtypeId list contains gameId.
      List<ContestResult> resp = _tournaments.Item1.Where(t => _tournaments.Item2.AddMilliseconds(t.contestListEntity.ttf) > DateTime.Now && t.contestListEntity.gameSubtypeId.Contains(gameId)).ToList();
      if (resp.Any() == false)
      {
        return -1;
      }

      // Remembered so the next lookup for the same game can return the watched contest instead.
      _inContestGameId = gameId;
      // With several matches the smallest subContestId wins: entries with 7 and 3 give 3. The
      // watched branch returns Id, but this branch returns subContestId.
      return resp.Count == 1 ? resp.First().contestListEntity.subContestId : 
        resp.OrderBy(x => x.contestListEntity.subContestId)
        .FirstOrDefault().contestListEntity.subContestId;
    }

    public enum UpdateMode
    {
      Normal = 0,
      AfterContestFinish = 1,
    }

    #region EventHandling

    
    /// <summary>
    /// Lock-free subscribe and unsubscribe: read the delegate, build the combined one, and swap
    /// only if the field is unchanged, otherwise retry with the value seen.
    /// </summary>
    public event Action<Tuple<ContestResult[], DateTime>> TournamentsUpdated
    {
        add
        {
            Action<Tuple<ContestResult[], DateTime>> a = _tournamentsUpdated;
            Action<Tuple<ContestResult[], DateTime>> b;
            do
            {
                b = a;
                Action<Tuple<ContestResult[], DateTime>> c = (Action<Tuple<ContestResult[], DateTime>>)System.Delegate.Combine(b, value);
                a = System.Threading.Interlocked.CompareExchange(ref _tournamentsUpdated, c, b);
            }
            while (a != (object)b);
        }
        remove
        {
            Action<Tuple<ContestResult[], DateTime>> a = _tournamentsUpdated;
            Action<Tuple<ContestResult[], DateTime>> b;
            do
            {
                b = a;
                Action<Tuple<ContestResult[], DateTime>> c = (Action<Tuple<ContestResult[], DateTime>>)System.Delegate.Remove(b, value);
                a = System.Threading.Interlocked.CompareExchange(ref _tournamentsUpdated, c, b);
            }
            while (a != (object)b);
        }
    }

    /// <summary>
    /// Same compare-exchange loop; + and - on delegates perform Delegate.Combine and
    /// Delegate.Remove.
    /// </summary>
    public event Action<HistoryItemLight, double> TournamentWon
    {
        add
        {
            Action<HistoryItemLight, double> a = _tournamentWon;
            Action<HistoryItemLight, double> b;
            do
            {
                b = a;
                Action<HistoryItemLight, double> c = b+value;
                a = System.Threading.Interlocked.CompareExchange(ref _tournamentWon, c, b);
            }
            while (a != (object)b);
        }
        remove
        {
            Action<HistoryItemLight, double> a = _tournamentWon;
            Action<HistoryItemLight, double> b;
            do
            {
                b = a;
                Action<HistoryItemLight, double> c = b-value;
                a = System.Threading.Interlocked.CompareExchange(ref _tournamentWon, c, b);
            }
            while (a != (object)b);
        }
    }

    #endregion
  }
}
