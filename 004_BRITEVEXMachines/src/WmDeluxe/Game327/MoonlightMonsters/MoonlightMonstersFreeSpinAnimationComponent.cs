/*
 * Hands free-spin entry and exit to one of two creature components, picked by FreeSpinModeId: mode
 * 2 picks Dracula and any other mode picks Franc. Entry comes from FreeSpin, BeginFreeSpins or
 * FreeSpinRecovery. Exit comes from leaving EndOfFreeSpins or entering BeginGiftSpins. In regular
 * free spins the slot stop plays the chosen creature's animation first, with the bottom panel
 * disabled while it runs. The spin start runs the creature's hide animation alongside the normal
 * start. CheckCreature picks the creature again if none is active or its scene has been detached.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.Machines;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Components.Actions.Animations;
using BRITEVEX.Machines.Slots.Slot.SlotStateMachine;
using BRITEVEX.Machines.Slots.Slot.SlotStateMachine.States;

namespace BRITEVEX.Machines.Slots.Games.Game327 {
  internal class MoonlightMonstersFreeSpinAnimationComponent : FreespinAnimationComponent {
    private readonly MoonlightMonstersCreatureAnimationComponent _dracula;

    private readonly MoonlightMonstersCreatureAnimationComponent _franc;

    private readonly MachinesEventAggregator _machinesEventAggregator;

    private MoonlightMonstersCreatureAnimationComponent _creature;

    private BaseSoundSceneObject _fsSound;

    public MoonlightMonstersFreeSpinAnimationComponent(
      MoonlightMonstersDraculaAnimationComponent dracula, MoonlightMonstersFrancAnimationComponent franc,
      MachinesEventAggregator machinesEventAggregator) {

      _dracula = dracula;
      _franc = franc;
      _machinesEventAggregator = machinesEventAggregator;
    }

    protected override void OnInitialize() {
      base.OnInitialize();

      StateMachine.FreeSpin.ParamedEntering += OnFreeSpinsParamedEntered;
      StateMachine.BeginFreeSpins.ParamedEntered += OnFreeSpinsParamedEntered;
      StateMachine.FreeSpinRecovery.ParamedEntered += OnFreeSpinsParamedEntered;

      StateMachine.EndOfFreeSpins.ParamedExited += OnFreeSpinsParamedExited;
      StateMachine.BeginGiftSpins.ParamedEntered += OnFreeSpinsParamedExited;
    }

    private void OnFreeSpinsParamedEntered(SpinResponseEx current, SpinResponseEx previous) {
      // Any mode other than 2, including unknown ones, falls back to Franc.
      _creature = current.FreeSpinModeId == 2 ? _dracula : _franc;

      _creature.OnFreeSpinStart(current);
    }

    private void OnFreeSpinsParamedExited(SpinResponseEx current, SpinResponseEx previous) {
      // An exit with no earlier entry does nothing.
      if (_creature == null)
        return;

      _creature.OnFreeSpinEnd(current);
    }

    protected override void OnStart() {
      base.OnStart();

      // Fetched at start so every line action built later can lower this sound and play it again.
      _fsSound = SlotSceneHelper.GetFreeSpinsSound(GameEnvironment.RootScene);
    }

    protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponseEx response, ISpinConfig spinConfig) {
      return new MoonlightMonstersFreeSpinLineAction(
        GameEnvironment.ReelEngine,
        response.WinLines,
        GameEnvironment.LineModel,
        GameEnvironment.LineRenderObject,
        spinConfig,
        GameEnvironment.FreeSpinSoundModel.GetWinSound(), _fsSound);
    }

    protected override AbstractIntervalAction CreateSlotStopAction(SpinResponseEx response, ISpinConfig spinConfig,
      IReelSoundModel soundModel) {

      if (!GameEnvironment.SlotState.IsRegularFreespins)
        return base.CreateSlotStopAction(response, spinConfig, soundModel);

      // If the creature scene was detached or never set up, calling this first makes the creature
      // animation run against an attached scene.
      CheckCreature(response);

      return new SeriesAction(
        new FuncAction(() => _machinesEventAggregator.DisableBottomPanel.OnNext(Unit.Nothing)),
        _creature.BuildAnimation(response),
        new FuncAction(() => _machinesEventAggregator.EnableBottomPanel.OnNext(Unit.Nothing)),
        base.CreateSlotStopAction(response, spinConfig, soundModel)
        );
    }

    protected override AbstractIntervalAction CreateStartSpinAnimation(BaseActionPlanBuilder apb,
      ISpinConfig spinConfig) {

      if (!GameEnvironment.SlotState.IsRegularFreespins)
        return base.CreateStartSpinAnimation(apb, spinConfig);

      // Uses the current response, because no new one has arrived when the spin starts.
      CheckCreature(StateMachine.MakeRequest.CurrentResponse);

      return new ParallelAction(
        _creature.HideAnimation(StateMachine.MakeRequest.CurrentResponse),
        base.CreateStartSpinAnimation(apb, spinConfig)
        );
    }

    private void CheckCreature(SpinResponseEx response) {
      // Re-runs entry with previous set to null, which the entry handler does not read.
      if (_creature == null || _creature.Scene == null || _creature.Scene.SceneParent == null)
        OnFreeSpinsParamedEntered(response, null);
    }
  }
}
