/*
 * During free spins this component turns newly restored reel positions into Frankenstein wilds.
 * OnFreeSpinStart attaches the scene and puts any already-restored positions straight into their
 * static state. OnFreeSpinEnd resets those placeholders and detaches the scene. BuildAnimation
 * compares each response's restored indexes with _shownIcons, plays the creature animation, then
 * strikes the new positions in batches of up to three. Each batch has one lightning object per
 * position. Placeholders are created lazily by index and stay in Placeholders across spins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine.BaseGame.Machines;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Slot;

namespace BRITEVEX.Machines.Slots.Games.Game327 {
  internal class MoonlightMonstersFrancAnimationComponent : MoonlightMonstersCreatureAnimationComponent {
    private SceneObject[] _lightnings;

    private SceneObject _lightningAnim;
    private RenderTargetSceneObject _lightningRT;

    private SceneObject _iconFrameStart;

    private int[] _shownIcons;

    protected override string SceneName => "wild_frankenstein.object";

    protected override string CreatureName => "frankenstein";

    protected override void OnInitialize() {
      InitWildObjects();
    }

    internal override void OnFreeSpinStart(SpinResponseEx response) {
      // Returning when the scene is already attached keeps a repeated start from adding it twice.
      if (Scene.SceneParent != null)
        return;

      Container.AddChild(Scene);
      // Stored for CreatePlaceholder, which refreshes this object's models before building a
      // placeholder, so this must run before any placeholder is created.
      _iconFrameStart = GameEnvironment.RootScene.BFSearch<SceneObject>("slot_start");

      Creature.PostStateMachineEvent("frankenstein_idle");

      if (response.RestoredIconsIndexes == null || response.RestoredIconsIndexes.Length == 0) {
        _shownIcons = new int[0];
        WelcomeSound.PostStateMachineEvent("on");
        return;
      }

      // Restored positions are recorded as already shown, so BuildAnimation will not animate them
      // again.
      var indexes = response.RestoredIconsIndexes.Select(Convert.ToInt32).ToArray();
      _shownIcons = indexes;

      foreach (var index in response.RestoredIconsIndexes.Select(Convert.ToInt32)) {
        Placeholders[index] = Placeholders[index] ?? CreatePlaceholder(index);
        Lines.AddChild(Placeholders[index]);
        // Recovered wilds go straight to their static state with no lightning.
        Placeholders[index].ToStatic();
      }
    }

    internal override void OnFreeSpinEnd(SpinResponseEx response) {
      if (Scene.SceneParent == null)
        return;

      foreach (var placeholders in Placeholders.Where(p => p != null)) {
        placeholders.ToDefault();
        Lines.RemoveChild(placeholders);
      }

      WelcomeSound.PostStateMachineEvent("off");
      Container.RemoveChild(Scene);
    }

    protected override void InitWildObjects() {
      base.InitWildObjects();
      _shownIcons = new int[0];

      // Placeholders are created with DrawOrder -1, and this lifts the creature above them by the
      // placeholder count.
      Creature.DrawOrder += Placeholders.Length;

      _lightnings = new SceneObject[3];

      for (int i = 0; i < 3; i++) {
        _lightnings[i] = Scene.BFSearch<SceneObject>("lightning_"
                                                     + i);
      }

      _lightningRT = Scene.BFSearch<RenderTargetSceneObject>("wild_lightning_rt");
      _lightningAnim = Scene.BFSearch<SceneObject>("wild_lightning");
    }

    internal override AbstractIntervalAction BuildAnimation(SpinResponseEx response) {
      if (response.RestoredIconsIndexes == null || response.RestoredIconsIndexes.Length == 0)
        return new EmptyAction();

      var shown = response.RestoredIconsIndexes.Select(Convert.ToInt32).ToArray();
      // Only positions not shown yet are animated: shown {2,7} with restored {2,7,4,9,11,13,0}
      // gives {4,9,11,13,0}.
      var iconsToShow = shown.Except(_shownIcons).ToArray();

      if (iconsToShow.Length == 0)
        return new EmptyAction();

      var actions = new List<AbstractIntervalAction>();

      actions.Add(new FuncAction(() => { Creature.PostStateMachineEvent("frankenstein_anim"); }));

      actions.Add(new DelayAction(Creature.FindStateDuration("frankenstein_anim")));
      // Batches hold at most three because only three lightning objects exist, so {4,9,11,13,0}
      // becomes {4,9,11} then {13,0}, played in series.
      IEnumerable<int> batch = iconsToShow.Take(3);

      do {
        actions.Add(BuildBatchAction(batch));

        iconsToShow = iconsToShow.Skip(3).ToArray();
        batch = iconsToShow.Take(3);
      } while (iconsToShow.Length > 0);

      // _shownIcons is updated when the action is built, not when it finishes playing.
      _shownIcons = shown;

      return new SeriesAction(actions);
    }

    internal override AbstractIntervalAction HideAnimation(SpinResponseEx response) {
      return new EmptyAction();
    }


    private AbstractIntervalAction BuildBatchAction(IEnumerable<int> batch) {
      var batchIndexes = batch.ToArray();

      // Lightning strikes and placeholder show animations start together. The shared lightning
      // cycle runs for its full duration, then the static actions run, and lightning returns to
      // its default state last.
      return new SeriesAction(new List<AbstractIntervalAction> {
        CollectWildActions(
        batchIndexes),

        CollectShowActions(
        batchIndexes),

        new FuncAction(() => {
          _lightningAnim.PostStateMachineEvent("cycle");
        }),

        new DelayAction(_lightningAnim.FindStateDuration("cycle")),

        CollectStaticActions(
        batchIndexes),

        new FuncAction(() => {
          _lightningAnim.PostStateMachineEvent("default");
        })
      });
    }

    private AbstractIntervalAction CollectWildActions(IEnumerable<int> batch) {
      var actions = new List<AbstractIntervalAction>();
      var batchIndexes = batch.ToArray();

      for (int i = 0; i < batchIndexes.Length; i++) {
        int index = batchIndexes[i];
        // Placeholders are created here, while the action is being built, so CollectShowActions
        // can use them later in the same batch.
        Placeholders[index] = Placeholders[index] ?? CreatePlaceholder(index);

        if (Placeholders[index].SceneParent == null) {
          Lines.AddChild(Placeholders[index]);
        }

        // The lightning object is chosen by position within the batch, which is 0 to 2, not by
        // reel index.
        int lightningIndex = i; //in given batch index can be greater then 2
        // The state is named by column then row. With 5 columns, index 7 gives "anim_2_1".
        string stateName = string.Format("anim_{0}_{1}", index % Params.SlotColumns, index / Params.SlotColumns);
        actions.Add(new SeriesAction(
          new FuncAction(() => { //start animation of lightning
            _lightnings[lightningIndex].PostStateMachineEvent(stateName);
          }),
          new DelayAction(_lightnings[lightningIndex].FindStateDuration(stateName))
          ));
      }

      // All strikes in a batch run in parallel, so the batch lasts as long as its longest
      // lightning state.
      return new ParallelAction(actions);
    }

    private AbstractIntervalAction CollectShowActions(IEnumerable<int> batch) {
      return new ParallelAction(
        batch.Select(i => new FuncAction(() => { Placeholders[i].ShowAnim(); })).Cast<AbstractIntervalAction>().ToList());
    }

    /// <summary>
    /// The placeholder is centred on its cell. With 5 columns, 100x80 symbols and index 7, it sits
    /// at (200,80)+(50,40)=(250,120).
    /// </summary>
    private FrankWildSceneObject CreatePlaceholder(int i) {
      _iconFrameStart.UpdateModelsForAllParents();

      return new FrankWildSceneObject(
        Scene.Game,
        Scene.ContentManager,
        i,
        new Vector2D(
          i % Params.SlotColumns * GameEnvironment.ReelConfig.SymbolSize.X,
          i / Params.SlotColumns * GameEnvironment.ReelConfig.SymbolSize.Y)
        + GameEnvironment.ReelConfig.SymbolSize * 0.5f,
        _lightningRT,
        Sprite.FindByType<SpriteSceneObject>()[0]
        ) { DrawOrder = -1 };
    }
  }
}
