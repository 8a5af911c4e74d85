/*
 * Puts overlay icons over the reels when a spin stops showing the symbol with index
 * _iconIndexToFind, and removes them when the next spin is requested. Initialization loads the
 * overlay scene, hides its per-column icons, sets each column's wild row to -1 and installs an
 * ExternalWildActivator as the game's wild activator. On entering Stop, matching reel symbols get
 * an overlay icon placed over them, their rows are passed to the activator, the container is
 * attached to the holder and the reel symbols are hidden. On entering MakeRequest, the reel
 * symbols are shown again and the overlay is reset and detached.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Entities;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.Components;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Games.Common;

// ReSharper disable LoopCanBePartlyConvertedToQuery
namespace BRITEVEX.Machines.Slots.Components
{
  public class ExternalExpandingWildActivatorComponent : WildActivatorComponent
  {
    /// <summary>
    /// Drawable index of the reel symbol this component searches for, compared against both
    /// ViewReels values and each entity's DrawableIndex.
    /// </summary>
    private int _iconIndexToFind = 2;
    private SceneObject _wildIconsContainer;
    private SceneObject _wildPopupIconHolder;
    private SceneObject[] _wildIcons;
    private int[] _wildPositions;
    /// <summary>
    /// Set on Stop and cleared on MakeRequest, so the overlay is torn down only after a spin that
    /// set it up.
    /// </summary>
    private bool _isWildPresentOnReels;

    public override void Load(IResourceBuilder resourceBuilder)
    {
      resourceBuilder.Build<SceneObject>(GetExpandingWildPath());
    }

    protected override void OnInitialize()
    {
      _wildPopupIconHolder = GetWildHolder();
      _wildIconsContainer = ResourceManager.Get<SceneObject>(GetExpandingWildPath());
      _wildIcons = GetExpendingWildIcons(_wildIconsContainer);
      _wildPositions = GetInitialExpendingWildIconsPosition(Params.SlotColumns);
      // Uses the same icons array the component positions later, so the activator and this
      // component share the overlay objects.
      GameEnvironment.WildActivator = CreateWildActivator(_wildIcons);
    }

    public virtual SceneObject GetWildHolder()
    {
      return GameEnvironment.RootScene.FindById<SceneObject>("wild_holder");
    }

    public virtual string GetExpandingWildPath()
    {
      return "popups/expandingWild/scene.object";
    }

    /// <summary>
    /// Looks up wild_0 to wild_{n-1}, one icon per column; a missing id leaves a null entry, which
    /// every later user of the array checks for.
    /// </summary>
    public virtual SceneObject[] GetExpendingWildIcons(SceneObject icons)
    {
      var wilds = new SceneObject[Params.SlotColumns];
      for (int i = 0; i < Params.SlotColumns; i++)
      {
        var wild = icons.FindById<SceneObject>("wild_" + i);
        if (wild != null)
        {
          wild.Visible = false;
        }

        wilds[i] = wild;
      }
      return wilds;
    }

    /// <summary>
    /// -1 marks a column with no wild; for reelCount 5 the result is [-1, -1, -1, -1, -1].
    /// </summary>
    public virtual int[] GetInitialExpendingWildIconsPosition(int reelCount)
    {
      var arr = new int[reelCount];
      for (int i = 0; i < reelCount; i++)
        arr[i] = -1;

      return arr;
    }

    protected virtual IReelAnimationActivator CreateWildActivator(SceneObject[] wilds)
    {
      return new ExternalWildActivator(wilds);
    }

    protected override void OnStart()
    {
      // Event handlers are attached only between OnStart and OnStop, so a stopped component leaves
      // the reels untouched.
      StateMachine.Stop.ParamedEntered += StopOnParamedEntered;
      StateMachine.MakeRequest.Entering += MakeRequestOnEntering;
    }

    protected override void OnStop()
    {
      StateMachine.Stop.ParamedEntered -= StopOnParamedEntered;
      StateMachine.MakeRequest.Entering -= MakeRequestOnEntering;
    }

    /// <summary>
    /// Undoes StopOnParamedEntered before the next request: reel symbols visible again, overlay
    /// icons reset to their default state, hidden and detached.
    /// </summary>
    private void MakeRequestOnEntering()
    {
      if (_isWildPresentOnReels)
      {
        _isWildPresentOnReels = false;
        ShowWildIconsOnReel();
        HideWildPanel();
      }
    }

    private void StopOnParamedEntered(SpinResponseEx current, SpinResponseEx previous)
    {
      _isWildPresentOnReels = DoReelsContainSymbolWithIndex(current.ViewReels, _iconIndexToFind);
      if (_isWildPresentOnReels)
      {
        // Positions are reset on every such stop, so a column without a wild this spin goes back
        // to -1 rather than keeping an earlier row.
        _wildPositions = GetInitialExpendingWildIconsPosition(Params.SlotColumns);
        SetWildButtonsPosition(current);
        SetWildIconsAnimationPositions(_wildPositions);
        ShowWildPanel();
        HideWildIconsOnReel();
      }
    }

    protected void ShowWildPanel()
    {
      if (_wildPopupIconHolder != null && _wildIconsContainer != null)
      {
        _wildPopupIconHolder.AddChild(_wildIconsContainer);
      }
    }

    protected void HideWildPanel()
    {
      if (_wildPopupIconHolder != null && _wildIconsContainer != null)
      {
        // Each icon's state machine is sent back to "default" so it starts from its first state
        // the next time it is shown.
        foreach (var wildIcon in _wildIcons)
        {
          if (wildIcon != null)
          {
            wildIcon.PostStateMachineEvent("default");

            HideWilds(_wildIcons);
          }
        }
        _wildPopupIconHolder.RemoveChild(_wildIconsContainer);
      }
    }

    protected void HideWildIconsOnReel()
    {
      SetIconVisibility(GameEnvironment.ReelEngine, _iconIndexToFind, false);
    }

    protected void ShowWildIconsOnReel()
    {
      SetIconVisibility(GameEnvironment.ReelEngine, _iconIndexToFind, true);
    }

    protected void HideWilds(SceneObject[] wilds)
    {
      foreach (var wild in wilds)
      {
        if (wild != null)
        {
          wild.Visible = false;
        }
      }
    }

    /// <summary>
    /// Rows scan from top to bottom, so when one column shows the symbol at rows 0 and 2, the
    /// column's icon ends up over row 2 and _wildPositions holds 2 for that column.
    /// </summary>
    protected void SetWildButtonsPosition(SpinResponseEx current)
    {
      Vector2D startPosition = GameEnvironment.RootScene.FindById<SceneObject>("slot_start").Model.Position;
      int index = 0;
      List<List<int>> reels = current.ViewReels;
      for (int i = 0; i < reels.Count; i++)
      {
        for (int j = 0; j < reels[i].Count; j++)
        {
          if (reels[i][j] == _iconIndexToFind)
          {
            Entity entity = GameEnvironment.ReelEngine.GetStopedEntity(i, j);
            // Y = -1, symbol not visible
            Vector2D position = entity.Get<Vector2D>(GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position));
            if (_wildIcons[i] != null)
            {
              // The entity position is relative to the reel area, so the slot_start position is
              // added to place the icon in scene coordinates.
              _wildIcons[i].Model.Position = position + startPosition;
              _wildPositions[i] = j;
              _wildIcons[i].Visible = true;
            }
            index++;
          }
        }
      }
    }

    public virtual void SetWildIconsAnimationPositions(int[] wildIconsArr)
    {
      // Passes the field just filled by SetWildButtonsPosition to the activator.
      var expandingWildActivator = (ExternalWildActivator)GameEnvironment.WildActivator;
      if (expandingWildActivator != null)
      {
        expandingWildActivator.SetWildIconPositions(_wildPositions);
      }
    }

    /// <summary>
    /// The break only leaves the inner loop; the outer loop keeps scanning, but the result is true
    /// once any cell matches.
    /// </summary>
    private bool DoReelsContainSymbolWithIndex(List<List<int>> reels, int iconIndex)
    {
      bool containsSymbol = false;
      for (int i = 0; i < reels.Count; i++)
      {
        for (int j = 0; j < reels[i].Count; j++)
        {
          if (reels[i][j] == iconIndex)
          {
            containsSymbol = true;
            break;
          }
        }
      }
      return containsSymbol;
    }

    /// <summary>
    /// Changes every reel entity that has a ReelIndex component, is on screen (Y &gt;= 0) and draws
    /// iconIndex, whatever reel it belongs to.
    /// </summary>
    public static void SetIconVisibility(ReelEngine engine, int iconIndex, bool isVisible)
    {
      var reelIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
      Filter filter = engine.EntitiesEngine.GetFilterByIndex(reelIndex);
      Evtero.IArrayHolder<Entity> entities = engine.EntitiesEngine.GetEntities(filter);
      var array = entities.Array;
      var drawableIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

      foreach (var entity in array)
      {
        var drawable = entity.Get<int>(drawableIndex);
        var positions = entity.Get<Vector2D>(engine.EntitiesEngine.GetComponentIndex(ComponentNames.Position));
        //Y = -1 symbol isn't visible on screen
        if (positions.Y >= 0 && drawable == iconIndex)
        {
          entity
            .Set(engine.EntitiesEngine.GetComponentIndex(ComponentNames.Visible), isVisible);
        }
      }
    }
  }
}
