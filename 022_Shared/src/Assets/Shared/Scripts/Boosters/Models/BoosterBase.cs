/*
 * Base for timed boosters. Remaining time is always derived from ReadyTime, which is set from the
 * info's timeToFinish and moved by AddTime. AddTime is the only call that starts the tick timer,
 * whose handler raises TimerElapsed or Finished. DefaultMultiplier is static, so each booster
 * constructed overwrites it for all boosters.
 */
using System;
using Evtero;
using Evtero.Ext;
using BRITEVEX.Shared.API.Model.Payments;

namespace BRITEVEX.Shared.Boosters.Models
{ 
  public abstract class BoosterBase : IDisposable
  {
    public static double DefaultMultiplier { get; protected set; }
    private GameTimer _timer;
    public readonly BoosterInfo Info;
    public event Action TimerElapsed = () => { };
    public event Action Finished = () => { };

    protected BoosterBase(BoosterInfo info)
    {
      Info = info;
      _timer = new GameTimer(0f, 1000f);
      _timer.Elapsed += TimerOnElapsed;
      // Runs before a derived constructor's body, so a subclass can replace the value set here.
      DefaultMultiplier = 10;
      ReadyTime = DateTime.UtcNow.AddSeconds(Info.additionalData.timeToFinish);
    }

    public void AddTime(int seconds)
    {
      // Expired time is clamped to zero, so adding 60 seconds to a booster that ran out 30 seconds
      // ago gives 60, not 30.
      int currentSeconds = Math.Max(0, LeftTime);
      int totalSeconds = seconds + currentSeconds;
      ReadyTime = DateTime.UtcNow.AddSeconds(totalSeconds);
      Info.additionalData.timeToFinish = totalSeconds;
      _timer.Start();
    }
    public void Dispose()
    {
      if (_timer != null)
      {
        _timer.Stop();
        _timer = null;
      }
    }
    public DateTime ReadyTime { get; private set; }
    public double Multiplier { get { return Info.additionalData.multiplier; } }
    public int LeftTime { get { return (int)(ReadyTime - DateTime.UtcNow).TotalSeconds; } }
    public int Days { get { return LeftTime / (3600 * 24); } } 
    public string Hours
    {
      get
      {
        // Gives total hours, not hours within a day: 90000 seconds gives 25.
        var hours = LeftTime / 3600;
        return hours.ToTwoDigitString();
      }
    }
    public string Minutes
    {
      get
      {
        var secInHour = LeftTime % 3600;
        var minutes = secInHour / 60;
        return minutes.ToTwoDigitString();
      }
    }
    public string Seconds
    {
      get
      {
        var seconds = LeftTime % 60;
        return seconds.ToTwoDigitString();
      }
    }
    public bool IsActive()
    {
      return LeftTime > 0;
    }

    private void TimerOnElapsed()
    {
      // Finished is raised only when the truncated remaining seconds equal exactly zero; every
      // other tick raises TimerElapsed.
      if (LeftTime == 0)
      {
        Finished();
        _timer.Stop();
      }
      else
      {
        TimerElapsed();
      }
    }
  }
}
