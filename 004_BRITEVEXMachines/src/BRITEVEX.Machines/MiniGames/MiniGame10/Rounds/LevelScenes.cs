/*
 * Runs the pick-one levels of a bonus game and its closing win popup. Each level scene gathers its
 * items at initialization, and StartSeek waits for the player's pick and passes it through the
 * processor to get a SeekDto. SeekResult then animates the picked item and shows the other items
 * dimmed. The four subclasses only fix the scene path, level index, state names and last flag, and
 * SeekResult's return value tells the caller whether to go on to another level.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame10.Rounds
{
  internal class NautilusLevelScene : SceneBase
  {
    private readonly string _path;
    private readonly int _level;
    private readonly bool _last;
    private readonly string _pattern;
    private readonly int _count;
    private readonly string _winState;
    private readonly string _goldFishState;
    private readonly string _gameOverState;
    private readonly string _winStateDimmed;
    private readonly string _goldFishStateDimmed;
    private readonly string _gameOverStateDimmed;

    private SceneObject _clickSound;
    private readonly string _clickSoundId;
    private readonly string _clickSoundState;

    private SceneObject _itemSound;
    private readonly string _itemSoundId;
    private readonly string _itemSoundWinState;
    private readonly string _itemSoundGoldFishState;
    private readonly string _itemSoundGameOverState;

    /// <summary>
    /// Static, so one converter is shared by every level scene.
    /// </summary>
    private static readonly LevelConverter Converter = new LevelConverter();

    public int Level { get { return _level; } }
    public bool Last { get { return _last; } }
    /// <summary>
    /// Set by SeekResult on a game-over pick and never cleared anywhere in this class.
    /// </summary>
    public bool Lose { get; private set; }

    private SelectionItem[] _items;

    public NautilusLevelScene(string path, int level, string pattern, int count, string winState, 
      string goldFishState, string gameOverState, string winStateDimmed, string goldFishStateDimmed, 
      string gameOverStateDimmed, string clickSoundId, string clickSoundState, string itemSoundId,
      string itemSoundWinState, string itemSoundGoldFishState, string itemSoundGameOverState, bool last = false)
    {
      _path = path;
      _level = level;
      _pattern = pattern;
      _count = count;
      _winState = winState;
      _goldFishState = goldFishState;
      _gameOverState = gameOverState;
      _winStateDimmed = winStateDimmed;
      _goldFishStateDimmed = goldFishStateDimmed;
      _gameOverStateDimmed = gameOverStateDimmed;
      _clickSoundId = clickSoundId;
      _clickSoundState = clickSoundState;
      _itemSoundId = itemSoundId;
      _itemSoundWinState = itemSoundWinState;
      _itemSoundGoldFishState = itemSoundGoldFishState;
      _itemSoundGameOverState = itemSoundGameOverState;
      _last = last;
    }

    protected override string ScenePath { get { return _path;} }

    protected override void OnInitialize()
    {
      // SeekResult indexes _items with seek.Selection and seek.Icons, position for position, so
      // the order produced here is the order those values refer to.
      _items = PatternNodeSelector.Select(Scene, _pattern, _count)
          .Select(so => new SelectionItem(so)).ToArray();
      _clickSound = Scene.ById(_clickSoundId);
      _itemSound = Scene.ById(_itemSoundId);
    }

    /// <summary>
    /// Applies to every item at once and leaves the sound objects alone.
    /// </summary>
    public void SetTouchable(bool value)
    {
      foreach (var item in _items)
      {
        item.Item.IsTouchable = value;
      }
    }

    /// <summary>
    /// Detaches the selection as soon as one pick arrives, plays the click sound, and only then
    /// awaits the processor with the shared converter.
    /// </summary>
    public async Task<SeekDto> StartSeek(Processor processor)
    {
      var selection = new Selection(_items.Select(i => i.Item));

      var selectionResult = await selection.SelectionResult();
      
      selection.Unsubscribe();

      await _clickSound.ToStateAsync(_clickSoundState);
      
      var seek = await processor.Process(selectionResult, Converter);

      return seek;
    }

    /// <summary>
    /// Returns true only when the pick was not a loss and this is not the last level.
    /// seek.Selection must be below _count and seek.Icons must have at least _count entries, or the
    /// indexing throws.
    /// </summary>
    public async Task<bool> SeekResult(SeekDto seek, System.Action<long> collect = null)
    {
      // Marks the items that already have a final state, so the closing loop dims only the rest.
      var touched = new bool[_count];
      var item = _items[seek.Selection];
      touched[seek.Selection] = true;

      if (seek.GoldFish)
      {
        await Task.WhenAll(
          item.ChangeStateAsync(_goldFishState), 
          _itemSound.ToStateAsync(_itemSoundGoldFishState));
        // Collect runs after the picked item's animation and before the other wins appear.
        OnCollect(seek.TotalWin, collect);
        var winSequence = new List<Task>(_count - 1);
        // For Icons [5, -1, 10, 0, 3, 0, 8] and Selection 2, items 0, 4 and 6 show 5, 3 and 8 in
        // the full win state together, while items 1, 3 and 5 are left for the dimmed pass.
        for (var i = 0; i < _count; i++)
        {
          // -1 and 0 are not amounts; the switch below gives them the dimmed gold-fish and
          // game-over looks.
          if (touched[i] || seek.Icons[i] == -1 || seek.Icons[i] == 0)
            continue;
          touched[i] = true;
          var winItem = _items[i];
          winItem.SetAmount(seek.Icons[i]);
          winSequence.Add(winItem.ChangeStateAsync(_winState));
        }
        await Task.WhenAll(winSequence);
      }
      else if (seek.GameOver)
      {
        // A loss calls no collect.
        Lose = true;
        await Task.WhenAll(
          item.ChangeStateAsync(_gameOverState),
          _itemSound.ToStateAsync(_itemSoundGameOverState));
      }
      else
      {
        // The picked item shows the level amount, while collect receives the running total.
        item.SetAmount(seek.LevelAmount);
        await Task.WhenAll(
          item.ChangeStateAsync(_winState), 
          _itemSound.ToStateAsync(_itemSoundWinState));
        OnCollect(seek.TotalWin, collect);
      }

      var allSequence = new List<Task>(_count - 1);
      for (var i = 0; i < _count; i++)
      {
        if (touched[i])
          continue;
        var freeItem = _items[i];
        var freeSeek = seek.Icons[i];
        string nextState;
        // Any value other than -1 or 0 is taken as an amount.
        switch (freeSeek)
        {
          case -1: //gold fish anim
            nextState = _goldFishStateDimmed;
            break;
          case 0:
            nextState = _gameOverStateDimmed;
            break;
          default:
            freeItem.SetAmount(freeSeek);
            nextState = _winStateDimmed;
            break;
        }

        allSequence.Add(freeItem.ChangeStateAsync(nextState));
      }

      await Task.WhenAll(allSequence);
      return !Lose && !Last;
    }

    /// <summary>
    /// A null callback makes collecting a no-op.
    /// </summary>
    private static void OnCollect(long amount, System.Action<long> collect)
    {
      if (collect == null)
        return;

      collect(amount);
    }
  }

  class ChestScene : NautilusLevelScene
  {
    /// <summary>
    /// Level index 3 with last set to true makes SeekResult return false after this round, whatever
    /// the pick.
    /// </summary>
    public ChestScene()
      :base(
        "bonus/round4/scene.object",
        3,
        "item_{0}",
        7,
        "win",
        string.Empty,
        "lose",
        "dim_win",
        string.Empty,
        "dim_lose",
        "click_sound",
        "click",
        "item_sound",
        "win",
        "big_win",
        "lose",
        true)
    {}
  }

  class CreatureScene : NautilusLevelScene
  {
    public CreatureScene()
      : base(
        "bonus/round3/scene.object",
        2,
        "item_{0}",
        7,
        "win",
        "big_win",
        "lose",
        "dim_win",
        "dim_big",
        "dim_lose",
        "click_sound",
        "click",
        "item_sound",
        "win",
        "big_win",
        "lose")
    { }
  }

  /// <summary>
  /// Shows the lose page only when asked and fills the formula and total texts on initialize. Show
  /// then waits for the result from the back-to-game or share button.
  /// </summary>
  class NautilusWinPopup : SceneBase
  {
    private readonly bool _lose;
    private readonly string _formula;
    private readonly string _totalWin;

    protected override string ScenePath
    {
      get { return "bonus/win/scene.object"; }
    }

    public NautilusWinPopup(bool lose, string formula, string totalWin)
    {
      _lose = lose;
      _formula = formula;
      _totalWin = totalWin;
    }

    protected override void OnInitialize()
    {
      if(_lose)
        Scene.ById("pages").ToState("lose");
      Scene.ById("formula_text").ChangeText(_formula);
      Scene.ById("total_win_text").ChangeText(_totalWin);
    }

    public async Task<bool> Show()
    {
      var popup = new FinishPopupHandler(Scene, "back_to_game", "share");
      return await popup.Result;
    }
  }

  class FishScene : NautilusLevelScene
  {
    public FishScene()
      : base(
        "bonus/round2/scene.object",
        1,
        "item_{0}",
        7,
        "win",
        "big_win",
        "lose",
        "dim_win",
        "dim_big",
        "dim_lose",
        "click_sound",
        "click",
        "item_sound",
        "win",
        "big_win",
        "lose")
    { }
  }

  class JellyfishScene : NautilusLevelScene
  {
    public JellyfishScene()
      : base(
        "bonus/round1/scene.object",
        0,
        "item_{0}",
        7,
        "win",
        "big_win",
        string.Empty,
        "dim_win",
        "dim_big",
        string.Empty,
        "click_sound",
        "click",
        "item_sound",
        "win",
        "big_win",
        "lose")
    { }
  }
}
