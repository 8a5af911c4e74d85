/*
 * Builds timed action sequences for the pizza wild feature: a character intro, pizza items that
 * fly along quadratic Bezier arcs from a holder to reel cells, and the sticky wild placement at
 * each landing. The constructor resolves scene objects and sounds by id once, and every later
 * action reuses them. The item objects are shared between runs, so each flight hides its item and
 * moves it back to the start position when it lands. ApplyWilds is the separate step that commits
 * the stuck icons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Actions;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;
using BRITEVEX.Machines.Utils.Bezier;

namespace BRITEVEX.Machines.Slots.Games.Game330
{
  internal class WildPizzeriaWildAnimationBuilder
  {
    private StickyIconsAnimator _stickyIconsAnimator;
    private SceneObject _character;
    private SceneObject[] _items;
    private BaseSoundSceneObject _itemFlySound;
    private BaseSoundSceneObject _stickOnSound;
    private Vector2D _start;
    private Vector2D _offset;

    public WildPizzeriaWildAnimationBuilder(SceneObject rootScene, SceneObject sounds, ReelEngine reelEngine)
    {
      _stickyIconsAnimator = new StickyIconsAnimator(reelEngine, null);

      _character = rootScene.FindById<SceneObject>(FastString.Make("character_feature"));
      _items = rootScene.FindAllById<SceneObject>(FastString.Make("pizza_amim")).ToArray();
      _start = rootScene.FindById<SceneObject>(FastString.Make("pizza_holder")).Model.Position;
      _offset = rootScene.BFSearch<SceneObject>(FastString.Make("icons_holder")).Model.Position;

      _itemFlySound = sounds.FindById<SceneObject>(FastString.Make("item_fly")).FindByType<BaseSoundSceneObject>()[0];
      _stickOnSound = sounds.FindById<SceneObject>(FastString.Make("wild_stick_on")).FindByType<BaseSoundSceneObject>()[0];
    }

    public AbstractIntervalAction BuildStartAnimation()
    {
      // Posts "show", then waits for the length of the character's show state, so whatever follows
      // in a sequence starts only after the intro has played.
      return new SequenceAction(new FuncAction(() => _character.PostStateMachineEvent(FastString.Make("show"))),
        new EmptyAction().WithDuration(_character.FindStateDuration(FastString.Make("show"))));
    }

    public AbstractIntervalAction BuildStopAnimation()
    {
      // Finishes immediately, because it only posts the event and does not wait for the state to
      // play.
      return new FuncAction(() => _character.PostStateMachineEvent(FastString.Make("start_pizza")));
    }

    public AbstractIntervalAction BuildStickOnAnimation(int[] wildIds, IReelsConfig reelConfig)
    {
      // Only as many wilds are animated as there are pizza objects; for example, 5 wild ids with 3
      // items gives 3 flights, and the extra ids are skipped.
      var wildCount = Math.Min(wildIds.Length, _items.Length);
      var actions = new List<AbstractIntervalAction>(wildCount);
      for (var i = 0; i < wildCount; i++)
      {
        var index = wildIds[i];
        var reel = index % reelConfig.ReelCount;
        var line = index / reelConfig.ReelCount;

        // The X coordinate includes the reel area's X offset, while Y has no offset here; the
        // holder offset is added later when the end point is computed.
        var dest = new Vector2D{ X = reel * reelConfig.SymbolSize.X + reelConfig.Offset.X, Y = line * reelConfig.SymbolSize.Y };
        var start = _start;
        // The control point lies halfway in X between the start and the destination, at Y 0, which
        // bends the path into an arc.
        var mid = new Vector2D((_start.X + dest.X) / 2, 0);
        var end = dest + _offset;

        var item = _items[i];
        var action = new SequenceAction(new FuncAction(() => item.PostStateMachineEvent(FastString.Make("show"))),
                                   new QuadraticBezierMoveAction(item, WildPizzeriaConstants.WildFlyDuration, start, mid, end),
                                   new FuncAction(() =>
                                   {
                                     item.PostStateMachineEvent(FastString.Make("hide"));
                                     // Moves the item back to the holder so it can fly again in a
                                     // later run.
                                     item.Model.Position = _start;
                                     _stickyIconsAnimator.StickOnAnimation(reel, line, WildPizzeriaConstants.StickyWildId,
                                                                           WildPizzeriaConstants.WildAnimationName);
                                   }));
        actions.Add(action);
      }

      // The fly sound plays once for all items, and every flight runs in parallel. The stick-on
      // sound plays only after the last flight ends, and the sequence then holds for
      // WildStickOnDuration.
      return new SequenceAction(new FuncAction(() => _itemFlySound.Play()), new ParallelAction(actions), new FuncAction(() => _stickOnSound.Play()), new EmptyAction().WithDuration(WildPizzeriaConstants.WildStickOnDuration));
    }

    public AbstractIntervalAction ApplyWilds()
    {
      return new FuncAction(() =>
      {
        // Commits the stuck icons first, then removes their animations.
        _stickyIconsAnimator.ApplyStickyIcons(null);
        _stickyIconsAnimator.RemoveAnimations(null);
      });
    }
  }
}
