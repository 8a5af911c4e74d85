/*
 * Checks each spin response for a paying line that covers at least as many icons as the slot has
 * columns. If one is found, it shows a popup with that line's symbol and then runs the
 * registration reminder command. The symbol comes from the highest-paying such line with wild
 * icons skipped, and its sprite is sized like the slot_start scene object found at initialization.
 * After a plain close, or a popup result that did not complete, HandleEvent shows no further
 * popups, while choosing to share dispatches a bubbling gift-sharing event. Subclasses can
 * override line matching, icon choice, sprite building, popup creation and sharing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.ReelsSceneObjects;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.UI.Popups.FiveInRow;
using BRITEVEX.Machines.UI.Popups.RegistrationInfo;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Tournamania.Views;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.RegistrationReminders;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups
{
  /// <summary>
  /// Общий компонент для того, чтобы обработать ответ скроллинга
  /// и в зависимости от настроек показать попап
  /// </summary>
  public class FiveInRowPopupComponent : SlotComponentBase, IEventHandler
  {
    public const int EmptyIconId = -1;

    /// <summary>
    /// The icon count reported in a share; subclasses may change it.
    /// </summary>
    protected virtual int IconCount { get { return 5; } }

    private readonly UIFactory _uiFactory;
    private readonly IOverlayFactory _loadingOverlayFactory;
    private readonly CommandFactory _commandFactory;

    private Size _iconSize;
    public Size IconSize { get { return _iconSize; } }

    /// <summary>
    /// _closed marks a plain close or an uncompleted popup, and _showed marks that a popup was
    /// shown; GetIconId checks both.
    /// </summary>
    private bool _closed;
    private bool _showed;

    public FiveInRowPopupComponent(UIFactory uiFactory,
      IOverlayFactory loadingOverlayFactory,
      CommandFactory commandFactory)
    {
      _uiFactory = uiFactory;
      _loadingOverlayFactory = loadingOverlayFactory;
      _commandFactory = commandFactory;
    }

    protected override void OnInitialize()
    {
      base.OnInitialize();
      _iconSize = GameEnvironment.RootScene.BFSearch<Evtero.Scene.SceneObject>((FastString)"slot_start").Model.Size;
    }

    public int GetIconId(SpinResponseEx response)
    {
      // Through HandleEvent, which clears _showed whenever _closed is set, this branch returns
      // EmptyIconId for every later response.
      if (_closed && !_showed)
      {
        return EmptyIconId;
      }

      var result = EmptyIconId;

      // в ответе нет информации о линии
      if (response.WinLines.Count == 0)
        return result;

      // Lines are evaluated only when the response carries some, and the best-paying match comes
      // first.
      var winLines = GetMatchedWinLines(response);

      if (winLines.Count > 0)
      {
        result = GetIconId(winLines, response);
      }
      return result;
    }

    public virtual async Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
    {
      if (_closed)
        _showed = false;

      int iconId = GetIconId(current);

      if(iconId != EmptyIconId)
      {
        // The reminder runs only after the popup task finishes, so the two never overlap.
        await ShowPopup(current, iconId);

        await _commandFactory.Get<RegistrationReminderCommand>().Execute<AfterFiveInRowRegistrationInfoForReminderPopup>(this, RegistrationReminderTriggers.FiveInRow, "after-5-in-a-row");
      }
    }

    protected virtual async Task ShowPopup(SpinResponseEx current, int iconId)
    {
      IconsSceneObject iconSprite = null;
      try
      {
        iconSprite = GetIconSprite(iconId);

        var result = await this.CreateAndShowPopup(_loadingOverlayFactory, 
          () => CreatePopup(iconSprite));

        _showed = true;

        // A result that did not complete counts as a close, which stops later popups.
        if (result.IsCompleted)
        {
          if (result.Result == SharingPopupResult.CloseAndShare)
            ShareResult(current, iconId);

          // CloseAndShare or any other completed result leaves _closed false, so popups can keep
          // appearing.
          _closed = result.Result == SharingPopupResult.Close;
        }
        else
        {
          _closed = true;
        }
      }
      finally
      {
        // The sprite's icon list is cleared and the sprite disposed even if creating or showing
        // the popup throws.
        if(iconSprite != null)
        {
          iconSprite.DrawableIcons.Clear();
          iconSprite.Dispose();
        }
      }
    }

    protected virtual void ShareResult(SpinResponseEx current, int iconId)
    {
      DispatchBubblingEvent(
        new GiftSharingEvent(
          new NInRowSharing((long)current.WinAmount, GameId, iconId, IconCount)));
    }

    protected virtual List<Line> GetMatchedWinLines(SpinResponseEx response)
    {
      // With 5 columns, a 4-icon line or a zero-payout line is dropped, and the remaining lines
      // are ordered by payout, highest first.
      return response.WinLines
        .Where(p => p.IconsIndexes.Count >= Params.SlotColumns && p.WinAmount > 0)
        .OrderByDescending(p => p.WinAmount)
        .ToList();
    }

    protected virtual FiveInRowPopup CreatePopup(IconsSceneObject iconSprite)
    {
      return _uiFactory
        .CreateAndInitialize<FiveInRowPopup>()
        .WithIcon(iconSprite, true);
    }

    protected virtual int GetIconId(IEnumerable<Line> winLines, SpinResponseEx response)
    {
      foreach(var winline in winLines)
      {
        var iconDrawIds = ToIconDrawIds(response, winline);

        // Without configured wilds, the first icon of the best line is used as it is.
        if(Params.WildIcons.Count == 0)
        {
          return iconDrawIds[0];
        }

        // Wilds are removed, so a line of only wilds yields nothing and the next line is tried;
        // for example, icons W,W,7,7,7 with W wild give 7.
        var list = iconDrawIds.Except(Params.WildIcons).ToList();

        if(list.Count > 0)
        {
          return list[0];
        }
      }

      return EmptyIconId;
    }

    protected virtual IList<int> ToIconDrawIds(SpinResponseEx response, Line winLine)
    {
      return winLine
        .IconsIndexes
        .Select(p => response.ViewReels[p % Params.SlotColumns][p / Params.SlotColumns])
        .ToList();
    }

    protected virtual IconsSceneObject GetIconSprite(int iconId)
    {
      // If the icon model has no icon for this id, null is returned and CreatePopup receives a
      // null sprite.
      var icon = GameEnvironment.IconModel.Icon(0, iconId, false);

      return icon == null ? 
        null 
        : 
        new IconsSceneObject(icon.Game, icon.ContentManager)
          {
            Model = {Size = _iconSize},
            DrawableIcons = { new IconsInfo{Icon = icon} }
          };
    }
  }
}
