/*
 * Runs a five-stage pick bonus on one panel scene. Each stage is an AnimalRound built into a
 * placeholder. WaitForResult loops through the stages, moving on after each win and stopping on
 * the first loss or after the last stage. The panel keeps the running total text, one photo per
 * stage that is shown on a win, and an instruction node switched to round_{index}. SetAnimalRound
 * must run before WaitForResult, because the loop reads the current round. RestorePanel redraws
 * saved progress, and passing the saved last pick to WaitForResult replays that pick instead of
 * waiting for input.
 */
#region

using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.Infra;

#endregion

namespace BRITEVEX.Machines.MiniGames.MiniGame19.Rounds
{
  internal class PanelRound : SceneBase
  {
    private const int AnimalRoundsCount = 5;

    private readonly IEvteroEngine _engine;
    private AnimalRound _currentAnimalRound;
    private TextSceneObject _totalWinText;
    private bool _isActive;
    private SceneObject _animalRoundHolder;
    private SceneObject[] _photos;
    private SceneObject _instruction;

    protected override string ScenePath
    {
      get
      {
        return "bonus/panel/scene.object";
      }
    }

    public PanelRound(IEvteroEngine engine)
    {
      _engine = engine;
    }

    protected override void OnInitialize()
    {
      _animalRoundHolder = Scene.ById("scene_placeholder");
      _totalWinText = Scene.ById<TextSceneObject>("totalwin");
      _instruction = Scene.ById("instructions");
      // Photos are sorted by Id string so that array position matches stage index; plain string
      // order gives this because all five indices are single digits.
      _photos = PatternNodeSelector.Select<SceneObject>(Scene, "photo_{0}", AnimalRoundsCount).OrderBy(o => o.Id.String).ToArray();
    }

    protected override void Init()
    {
      _isActive = true;
      _totalWinText.ChangeText(0);
    }

    public async Task SetAnimalRound(int roundIndex)
    {
      var prevAnimalRound = _currentAnimalRound;
      // The new round is built before the old one is detached, so the holder never stays empty
      // while the build is awaited. The previous round is disposed only after its scene is
      // removed.
      var animalRound = await _engine.BuildSceneAsync(() => new AnimalRound(roundIndex));
      _currentAnimalRound = animalRound;
      if (prevAnimalRound != null)
      {
        _animalRoundHolder.RemoveChild(prevAnimalRound.Scene);
        prevAnimalRound.Dispose();
      }

      _animalRoundHolder.AddChild(_currentAnimalRound.Scene);
    }

    private void AnimateTransition(SceneObject sceneObject)
    {
      var systemWindow = sceneObject.GraphicsDevice.CoordinateSystem;
      var pointCenter = new Vector2D(systemWindow.Left, systemWindow.Top);

      var size = new Size(systemWindow.Width, systemWindow.Height);
      // The radius is the window diagonal, so a circle centred on the top-left corner covers the
      // whole window; for example, 1920 by 1080 gives about 2203.
      var radius = (float)Math.Sqrt(Math.Pow(systemWindow.Width, 2) + Math.Pow(systemWindow.Height, 2));

      sceneObject.PrepareCircleTransition(pointCenter, size).CircleTransition(radius, 1000f);
    }

    public async Task<bool> WaitForResult(Processor processor, PickDto lastPickDto = null)
    {
      var needMysteryItem = false;
      _isActive = true;
      while (_isActive)
      {
        if (lastPickDto != null)
        {
          _currentAnimalRound.BlockItems();
        }
        
        if(_currentAnimalRound.Index > 0)
        {
          // This runs on every pass whose stage index is above 0, including the first pass of a
          // restored game.
          AnimateTransition(Scene.SceneParent);
        }

        // A replayed pick is consumed once and then cleared, so later stages wait for real input.
        var pickDto = lastPickDto ?? await _currentAnimalRound.WaitForResult(processor);
        if (lastPickDto != null)
        {
          lastPickDto = null;
        }
        
        await _currentAnimalRound.ProcessPickSequence(pickDto);
        if (pickDto.IsWin)
        {
          _totalWinText.ChangeText(pickDto.TotalWin);
          _photos[_currentAnimalRound.Index].ToState("show");
          await _currentAnimalRound.ProcessEndingSequence(pickDto);
          
          // Stages 0 to 3 move to the next stage; stage 4 is the last, so a win there ends the
          // loop and returns true.
          if (_currentAnimalRound.Index < AnimalRoundsCount - 1)
          {
            await SetAnimalRound(_currentAnimalRound.Index + 1);
            _instruction.ToState(string.Format("round_{0}", _currentAnimalRound.Index));
          }
          else
          {
            _isActive = false;
            needMysteryItem = true;
          }
        }
        else
        {
          await _currentAnimalRound.ProcessEndingSequence(pickDto);
          _isActive = false;
          needMysteryItem = false;
        }
      }

      return needMysteryItem;
    }

    public void RestorePanel(RestoreDto dto)
    {
      // The last pick's amount is subtracted because replaying that pick through WaitForResult
      // sets the full total again. CurrentLevel must be between 1 and 5 for the photo loop and
      // instruction state.
      _totalWinText.ChangeText(dto.TotalWin - dto.LastPick.LevelAmount);
      _instruction.ToState(string.Format("round_{0}", dto.CurrentLevel - 1));
      for (int i = 0; i < dto.CurrentLevel; i++)
      {
        _photos[i].ToState("show");
      }
    }
  }
}
