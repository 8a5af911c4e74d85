/*
 * Builds the action sequence that stops reels after an anticipated spin and highlights bonus icons
 * as they land. BuildStopAnticipatedSpinPlan wraps the static AnticipationSpinStop together with a
 * fade of the start-spin sound. AnticipationSpinStop walks the reels in order and, for each
 * anticipation icon covering a reel, counts landed icons, lengthens the stop delay, speeds up
 * later reels near the win threshold, starts anticipator animations and sounds, and sends a twink
 * event. It abandons an icon once its remaining reels cannot reach the threshold. The stop-sound
 * handler is subscribed first and unsubscribed at the first reel stop after the sequence ends.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Games.Common
{
  /// <summary>
  /// Строитель экшен-планов с подсветкой бонусных иконок при анти-спине
  /// </summary>
  internal class RefactoredBonusBlinkActionBlanBuilder : RegularWildActionPlanBuilder
  {
    public RefactoredBonusBlinkActionBlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer,
      FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator,
      IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator)
      : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator,
        wildIcons, scatterIcons, wildEnumerator)
    {
    }

    public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels,
      IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
    {
      var actions = new SequenceAction(new List<AbstractIntervalAction>
      {
        AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
        ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
      }, true);

      return actions;
    }

    /// <summary>
    /// Строит экшен для остановки анти-спина с подсветкой собранных бонусных иконок
    /// </summary>
    public static AbstractIntervalAction AnticipationSpinStop(ReelEngine engine, List<List<int>> viewReels,
      IAnticipationConfig config, ISpinConfig spinConfig, IReelAnimationActivator anticipatorActivators,
      IReelSoundModel sounds)
    {
      // These arrays are indexed per anticipation icon. anticipations counts covered reels visited
      // so far, minIcons counts covered reels where the icon landed, and isWinSequence marks icons
      // whose anticipation is finished and no longer checked.
      var anticipations = new int[config.AnticipationIcons.Length];
      var minIcons = new int[config.AnticipationIcons.Length];
      var isWinSequence = new bool[config.AnticipationIcons.Length];

      var spinStopActions = new List<AbstractIntervalAction>();

      // Тут хранятся новые скорости рилов после анти-спина
      var velocity = new Vector2D(0, (float)config.AnticipatedSpinSpeed);

      // Ссылки на объекты с бонусными иконками в рилах
      var bonusIconsWins = new List<SceneObject>(viewReels.Count);

      // Действие проигрывания звука остановки рила
      Action<int> playstop = reel =>
      {
        var stopSound = sounds.GetStopReelSound(reel);
        if (stopSound != null) stopSound.Play();
      };

      // Подписываемся на смену направления рила, чтобы проигрывать звук остановки
      spinStopActions.Add(new FuncAction(() => engine.ReelDirectionChange += playstop, true));

      // Цикл по всем рилам
      for (var reel = 0; reel < viewReels.Count; reel++)
      {
        // ReSharper disable AccessToModifiedClosure
        var closureReel = reel;

        // Пауза перед остановкой рила
        var lastReelActionsCount = spinStopActions.Count;
        // The delay's index is saved in lastReelActionsCount so that a later step can replace this
        // delay with the longer anticipating delay.
        spinStopActions.Add(ActionPlans.Delay((float)spinConfig.SpinStopDelay));

        Action stopReel = () => engine.Stop(closureReel, viewReels[closureReel]);
        spinStopActions.Add(new FuncAction(stopReel, true));

        // This position sits right after the reel's stop action. The acceleration sequence is
        // inserted here, ahead of the reel's other per-icon actions.
        var currentReelActionsCount = spinStopActions.Count;

        // Цикл по всем анти-иконам
        for (var index = 0; index < config.AnticipationIcons.Length; index++)
        {
          // Если анти для этой иконки уже завершено - пропускаем
          if (isWinSequence[index]) continue;

          if (Array.IndexOf(config.AnticipationReels[index], reel) == -1) continue;

          var anticipator = index;
          anticipations[index]++;

          // ReSharper disable AccessToModifiedClosure

          // Бонусная иконка в этой колонке
          var icon = engine.IconModel.Icon(reel, 0, false);
          // The scene object of the icon in row 0 of this reel is kept so it can be sent twink now
          // and returned to default at the end.
          var iconSceneObject = icon.Components.All[0] as SceneObject;
          if (iconSceneObject != null) bonusIconsWins.Add(iconSceneObject);

          // Если до выигрыша не хватает одной иконки - увеличиваем паузу перед остановкой рила
          if (minIcons[anticipator] >= config.MinIconsForWin[anticipator]-1)
          {
            spinStopActions[lastReelActionsCount] = ActionPlans.Delay((float)config.ContinueDurationAnticipating);
          }

          // Cчитаем бонусные иконки в реле
          if (viewReels[reel].Contains(config.AnticipationIcons[index]))
          {
            minIcons[anticipator]++;

            // Reaching one below the threshold triggers acceleration. Once this reel stops, each
            // later reel changes to AnticipatedSpinSpeed over AcceleratedDuration; with
            // MinIconsForWin 3, this happens on the second landed icon.
            if (minIcons[anticipator] == config.MinIconsForWin[anticipator] - 1)
            {
              var anticipatorActionsList = new List<AbstractIntervalAction>();

              anticipatorActionsList.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
              anticipatorActionsList.Add(ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()));
              anticipatorActionsList.Add(new FuncAction(() =>
              {
                // Новые скорости рилов после триггера анти-спина
                for (var reelIndex = closureReel + 1; reelIndex < engine.ReelConfig.ReelCount; reelIndex++)
                {
                  engine.ChangeVelocity(reelIndex, velocity, (float)config.AcceleratedDuration);
                }
              }, false));

              spinStopActions.Insert(currentReelActionsCount, new SequenceAction(anticipatorActionsList, true));
            }
            else
            {
              // Прямо сейчас действий нет, нужно просто ждать остановки рила
              spinStopActions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
            }

            spinStopActions.Add(new ParallelAction(new AbstractIntervalAction[]
            {
              new FuncAction(() => anticipatorActivators.Start(new ReelActivatorParameters(
                closureReel,
                anticipator,
                -1,
                anticipator)), true),
              ActionPlans.Sounds.Play(sounds.GetAnticipatorSound(closureReel, anticipator))
            }));

            if (iconSceneObject != null)
            {
              // Отправляем иконке событие twink
              spinStopActions.Add(new FuncAction(() => iconSceneObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("twink"))), true));
            }
          }
          else
          {
            // Если недостаточно вращающихся рилов, чтобы набрать требуемое кол-во иконок - выходим из анти
            if (config.AnticipationReels[index].Length - anticipations[index] + minIcons[anticipator] < config.MinIconsForWin[anticipator])
            {
              // This point is reached when even every remaining covered reel cannot make up the
              // threshold. With 5 covered reels, 4 visited and 1 landed, 5-4+1=2 is below 3.
              // Clean-up is added only when an icon had landed, because only then were
              // anticipators started.
              if (minIcons[index] != 0)
              {
                spinStopActions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
                spinStopActions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));

                // isLose is computed while the plan is built. In this branch the count is always
                // below the threshold, so every anticipation reel of this icon gets its animation
                // stopped along with its sound.
                var isLose = minIcons[index] < config.MinIconsForWin[anticipator];
                spinStopActions.Add(new FuncAction(() =>
                  {
                    // Останавливаем анимацию анти-иконки
                    for (var anticipatedReel = 0; anticipatedReel < config.AnticipationReels[anticipator].Length; anticipatedReel++)
                    {
                      if (isLose)
                      {
                        anticipatorActivators.Stop(new ReelActivatorParameters(
                          config.AnticipationReels[anticipator][anticipatedReel],
                          anticipator,
                          -1,
                          anticipator));
                      }

                      var sound = sounds.GetAnticipatorSound(config.AnticipationReels[anticipator][anticipatedReel], anticipator);
                      if (sound != null) sound.Stop();
                    }
                  },
                  true));
              }

              // The icon is marked finished so later reels skip it, whether or not clean-up was
              // added.
              isWinSequence[index] = true;
            }
          }
        }
      }

      // Ждем остановки последнего рила
      spinStopActions.Add(ActionPlans.Spin.WaitForStopReel(engine, engine.ReelConfig.ReelCount - 1));

      // Останавливаем звук ускорения рилов
      spinStopActions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));

      // Для всех собранных бонусных иконок возвращаем состояние default
      foreach (var bonusIcon in bonusIconsWins)
      {
        // Each collected icon is returned to its default state only after the last reel has
        // stopped.
        spinStopActions.Add(new FuncAction(() => bonusIcon.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default"))), true));
      }

      // The final action subscribes a one-shot handler. On the next ReelStoped event it removes
      // itself and playstop, so later direction changes no longer play stop sounds.
      spinStopActions.Add(new FuncAction(() =>
      {
        // При этом больше не будем слушать событие остановки рила и тдтп
        Action<int> stop = null;
        stop = reelInex =>
        {
          engine.ReelStoped -= stop;
          engine.ReelDirectionChange -= playstop;
        };
        engine.ReelStoped += stop;
      }, true));

      return new SequenceAction(spinStopActions, true);
    }
  }
}
