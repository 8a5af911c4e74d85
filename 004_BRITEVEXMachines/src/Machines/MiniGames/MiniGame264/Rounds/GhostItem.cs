/*
 * Holds one ghost's multiplier and drives the scene animations around it. The multiplier starts at
 * two to the power of the ghost number and doubles on request, and its label is updated to match.
 * The public CurGhostPlace field selects which panel icon the ghost flies to, which box blink
 * variant plays, and how many earlier icons get replayed. ShowGhost places the flying ghost, and
 * MoveGhost then carries it from there to the panel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame264.Rounds
{
  public class GhostItem
  {
    public int MultiplierValue { get; private set; }
    
    public SceneObject MultiplierPlace
    {
      get { return _multiplier; }
    }

    private readonly Vector2D _ghostMinScale = new Vector2D(0.45f, 0.45f);
    private readonly Vector2D _ghostMaxScale = new Vector2D(1, 1);

    private readonly SceneObject _flyGhost;
    private readonly SceneObject _multiplier;
    private readonly SceneObject _box;
    private readonly SceneObject[] _panelIcon;

    public int CurGhostPlace;

    public GhostItem(int ghostNumber, SceneObject flyGhost, SceneObject multiplier, SceneObject box, SceneObject[] panelIcon)
    {
      // For example, ghost number 3 gives 8.
      MultiplierValue = (int)Math.Pow(2, ghostNumber);

      _flyGhost = flyGhost;
      _multiplier = multiplier;
      _box = box;
      _panelIcon = panelIcon;
    }

    public Task ShowGhost(SceneObject place)
    {
      var placeParent = place.SceneParent;
      // World parameters are refreshed before WorldPosition is read and copied onto the ghost.
      place.Model.CalculateWorldParams(placeParent.Model);
      _flyGhost.Model.Position = place.Model.WorldPosition;

      return _flyGhost.ToStateAsync("anim");
    }

    public void DoubleMultiplier()
    {
      MultiplierValue *= 2;
      // Resetting to default first makes anim start again.
      _multiplier.ToState("default");
      _multiplier.ToState("anim");
      _multiplier.ChangeText("x" + MultiplierValue);
    }

    public async Task MoveGhost()
    {
      _flyGhost.ToState("static");

      // CurGhostPlace must be a valid index into the panel icons.
      var duration = CalcHelper.CalcDuration(_flyGhost, _panelIcon[CurGhostPlace]);

      await Task.WhenAll(
        _flyGhost.MoveAsync(_panelIcon[CurGhostPlace], duration),
        _flyGhost.ScaleToAsync(_ghostMinScale, duration)
        );

      _flyGhost.ToState("default");
      // Restores full scale after the shrink to 0.45.
      _flyGhost.Model.Scale = _ghostMaxScale;
      _multiplier.ToState("default");

      await _panelIcon[CurGhostPlace].ToStateAsync("anim");
      await _multiplier.ToStateAsync("anim");
    }

    public void Blink()
    {
      _box.ToState("def");
      // Places 0 and 1 use anim_0, and higher places use anim_1.
      _box.ToState(string.Format("anim_{0}", CurGhostPlace > 1 ? 1 : 0));
    }

    public void ShutdownBlink()
    {
      _box.ToState("def");
    }

    public async Task UpdateGhostPanel()
    {
      var tasks = new List<Task>();
      // Only icons before CurGhostPlace animate. A value of 2 replays icons 0 and 1 at once, and 0
      // finishes at once.
      for (var i = 0; i < CurGhostPlace; i++)
      {
        tasks.Add(_panelIcon[i].ToStateAsync("anim"));
      }
      await Task.WhenAll(tasks);
    }

    public Task FinalMultiplierFly()
    {
      return _multiplier.ToStateAsync("fly");
    }

  }
}
