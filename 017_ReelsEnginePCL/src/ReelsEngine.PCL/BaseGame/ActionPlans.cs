/*
 * Builds timed action sequences that drive a reel engine through a spin. They start reels one
 * after another, wait until every reel has accelerated or stopped, and stop the reels either on a
 * fixed stagger or with anticipation that slows the stop and speeds up later reels. The waiting
 * helpers subscribe to engine events (ReelAccelerated, SlotsStoped, ReelStoped) when they are
 * built, not when they run, and each handler removes itself once the awaited event arrives.
 * ReelAction is the shared staggering step. AnticipationSpinStop assembles one flat list in which
 * later decisions can replace or insert entries recorded by index earlier.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using Evtero.Scene;
using System;
using System.Collections.Generic;
using System.Linq;

using Evtero.States;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;

namespace ReelsEngine.BaseGame
{
	public static partial class ActionPlans
	{
		/// <summary>
		/// Returns an action that does nothing for the given time, used as a spacer inside
		/// sequences.
		/// </summary>
		public static AbstractIntervalAction Delay(float time)
		{
			return new EmptyAction { Duration = time };
		}

		public static class Spin
		{
			/// <summary>
			/// Yields a sequence of one DiscreteAction per reel, each lasting reelsDelay and
			/// carrying the reel index, so the callback is reached for reels 0, 1, 2 and so on in
			/// ascending order.
			/// </summary>
			public static AbstractIntervalAction ReelAction(int reelsCount, float reelsDelay, Action<int> reelsNumberChange)
			{
				var list = new List<AbstractIntervalAction>();

				for (int i = 0; i < reelsCount; ++i)
				{
					var action = (new DiscreteAction<int>()).WithParameters(reelsDelay, i);
					action.ValueChange += reelsNumberChange;
					list.Add(action);
				}

				return new SequenceAction(list);
			}


			public static AbstractIntervalAction SpinStart(ReelEngine engine, int delay, Vector2D velocity, int accelerationTime)
			{
				return WaitForAccelerateReels(engine, delay, velocity, accelerationTime);
			}

			private static AbstractIntervalAction WaitForAccelerateReels(ReelEngine engine, int delay, Vector2D velocity, int accelerationTime)
			{
				// Starts each reel in turn, spaced by delay, with the same target velocity and
				// acceleration time.
				var startReels = ReelAction(engine.ReelConfig.ReelCount, delay, reel => engine.Start(reel, velocity, accelerationTime));

				var wait = new EmptyAction();
				// This wait is not meant to finish by elapsed time; the handler below ends it
				// explicitly.
				wait.Duration = float.NegativeInfinity;

				// Holds one set bit per reel that has not yet accelerated; for 5 reels (1 << 5) -
				// 1 = 31 = 0b11111. The mask fits an int only for ReelCount up to 31.
				var reelAccelerateMask = (1 << engine.ReelConfig.ReelCount) - 1;

				Action<int> OnReelAccelerated = null;
				// The handler is declared as null first so the lambda can refer to itself when
				// unsubscribing. Clearing a bit is idempotent, so a repeated event for the same
				// reel changes nothing.
				OnReelAccelerated = reel =>
				{
					reelAccelerateMask &= ~(1 << reel);

					//если каждый барабан разогнался, то заканчиваем
					if (reelAccelerateMask == 0)
					{
						wait.End();
						engine.ReelAccelerated -= OnReelAccelerated;
					}
				};

				engine.ReelAccelerated += OnReelAccelerated;

				// The wait runs alongside the staggered starts, so the result covers both issuing
				// the starts and the engine reporting every reel accelerated.
				return new ParallelAction(wait, startReels);
			}


			/// <summary>
			/// Stops each reel in turn on its final symbols viewReels[reel], so viewReels needs at
			/// least ReelCount entries. It then waits for the engine's whole-slot stop event.
			/// </summary>
			public static AbstractIntervalAction RegularSpinStop(ReelEngine engine, int delay, List<List<int>> viewReels, IReelSoundModel sounds)
			{
				var list = new List<AbstractIntervalAction>();

				list.Add(ReelAction(engine.ReelConfig.ReelCount, delay, reel =>
				{
					engine.Stop(reel, viewReels[reel]);
					ActionPlans.Sounds.Play(sounds.GetStopReelSound(reel));
				}
	             ));

				// The SlotsStoped handler is attached here, at build time, so it also catches an
				// event raised before the sequence reaches this step.
				list.Add(WaitForSlotStop(engine));

				return new SequenceAction(list, true);
			}

			/// <summary>
			/// The WaitAction is released by setting Skip when SlotsStoped fires, and the handler
			/// detaches so only the first event counts.
			/// </summary>
			public static AbstractIntervalAction WaitForSlotStop(ReelEngine engine)
			{
				var wait = new WaitAction();

				Action onSlotStoped = null;
				onSlotStoped = () =>
				{
					wait.Skip = true;
					engine.SlotsStoped -= onSlotStoped;
				};

				engine.SlotsStoped += onSlotStoped;

				return wait;
			}

			/// <summary>
			/// Stop events for other reels are ignored and keep the handler attached until the
			/// requested reel reports.
			/// </summary>
			public static AbstractIntervalAction WaitForStopReel(ReelEngine engine, int reelNumber)
			{
				var wait = new WaitAction();

				Action<int> OnReelStoped = null;
				OnReelStoped = (reel) =>
				{
					if (reel == reelNumber)
					{
						wait.Skip = true;
						engine.ReelStoped -= OnReelStoped;
					}
				};

				engine.ReelStoped += OnReelStoped;

				return wait;
			}


			/// <summary>
			/// Each anticipation row pairs an icon with the reels it may land on and a minimum
			/// count for a win. Reels are processed in order: a stop delay and a stop action are
			/// added for each reel, and the rows covering that reel update their counts. When a row
			/// reaches one icon short of a win, the later reels are sped up and the delay before
			/// the next stop grows. A row that can no longer reach its minimum is shut off.
			/// </summary>
			public static AbstractIntervalAction AnticipationSpinStop(ReelEngine engine, List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelAnimationActivator anticipatorActivators, IReelSoundModel sounds)
			{
				// Per row: how many of its reels were already processed, how many showed the icon,
				// and whether the row was ruled out.
				int[] anticipatorStartedCount = new int[config.AnticipationIcons.Length];
				int[] anticipatorIconsCount = new int[config.AnticipationIcons.Length];
				bool[] isAnticipatorDisable = new bool[config.AnticipationIcons.Length];

				var list = new List<AbstractIntervalAction>();

				// Anticipated reels move only along the vertical axis.
				var velocity = new Vector2D(0, config.AnticipatedSpinSpeed);
				Action<int> playstop = reel =>
				{
					var sound = sounds.GetStopReelSound(reel);
					if(sound != null) sound.Play();
				};

				// The stop sound is tied to the engine's direction-change event while this
				// sequence is active; the last step below removes it again.
				list.Add(new FuncAction(() => engine.ReelDirectionChange += playstop, doActionOnEnd: true));


				// Проигрывание остановки
				for (int reelNumber = 0; reelNumber < viewReels.Count; ++reelNumber)
				{
					int closureReel = reelNumber;

					// Remembers where this reel's pre-stop delay sits so that a row close to
					// winning can replace it.
					var startWatingIndex = list.Count;

					// Ждем начала остановки
					list.Add(ActionPlans.Delay(spinConfig.SpinStopDelay));
					list.Add(new FuncAction(() => engine.Stop(closureReel, viewReels[closureReel]), doActionOnEnd: true));

					// Marks the slot right after this reel's stop action, where an acceleration
					// step may be inserted.
					var startAccelerationIndex = list.Count;

					// Анаимация активаторов
					for (int anticipatorNum = 0; anticipatorNum < config.AnticipationIcons.Length; ++anticipatorNum)
					{
						// Если все иконки в этом анимационном ряду засчитаны
						if (isAnticipatorDisable[anticipatorNum]) continue;

						if (Array.IndexOf(config.AnticipationReels[anticipatorNum], closureReel) != -1)
						{
							// В каждом ряду анимаций может быть несколько активаторов
							// Идем по ряду ожидаемых иконок
							// Пытаемся найти иконку партнера на текущем барабане

							int closureAnticipator = anticipatorNum;
							anticipatorStartedCount[anticipatorNum]++;

							// With MinIconsForWin 3 and 2 icons already found, this reel is the
							// one that could complete the win, so its plain SpinStopDelay is
							// swapped for ContinueDurationAnticipating.
							if (anticipatorIconsCount[closureAnticipator] >= config.MinIconsForWin[closureAnticipator] - 1)
							{
								// Текущий барабан - это последний барабан, на котором можно найти иконку
								// => ставим время до срабатывания выигрыша

								list[startWatingIndex] = ActionPlans.Delay(config.ContinueDurationAnticipating);
							}

							// Если на текущем барабане присутствует иконка - партнер
							if (viewReels[closureReel].Contains(config.AnticipationIcons[anticipatorNum]))
							{
								int iconIndex = config.AnticipationIcons[anticipatorNum];
								// Records the first row index on the reel where the icon sits,
								// which is handed to the activator.
								int iconPosition = viewReels[closureReel].FindIndex(x => x == iconIndex);
								anticipatorIconsCount[closureAnticipator]++;

								// Считаем, что этот активатор найден по предыдущему барабану
								// Если позиция в текущем ряду, где мы открыли иконку - это предпоследняя позиция
								if (anticipatorIconsCount[closureAnticipator] == config.MinIconsForWin[closureAnticipator] - 1)
								{
									var actions = new List<AbstractIntervalAction>();
									actions.Add(WaitForStopReel(engine, closureReel));
									actions.Add(ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()));
									actions.Add(new FuncAction(() =>
									{
										for (int i = closureReel + 1; i < engine.ReelConfig.ReelCount; ++i)
										{
											engine.ChangeVelocity(i, velocity, config.AcceleratedDuration);
										}
									}));
									// Inserted right after this reel's stop, ahead of anything
									// that earlier rows already added for the same reel. Once that
									// reel stops, the acceleration sound plays and every later
									// reel changes to the anticipation velocity.
									list.Insert(startAccelerationIndex, new SequenceAction(actions, true));
								}
								else
								{
									// Otherwise the activator simply waits until this reel has
									// stopped.
									list.Add(WaitForStopReel(engine, closureReel));
								}

								// Запускаем активатор
								list.Add(new ParallelAction(new FuncAction(() => anticipatorActivators.Start(new ReelActivatorParameters(closureReel, iconPosition, iconIndex, closureAnticipator)), doActionOnEnd: true),
																			  ActionPlans.Sounds.Play(sounds.GetAnticipatorSound(closureReel, closureAnticipator))));
							}
							else
							{
								// Если это лузовой ряд и он не может принести выигрыш - отменим
								// Выигрышный ряд содержит на одну иконку меньше, чем весь ряд барабанов

								//AnticipationReels[anticipatorNum].Length - anticipatorStartedCount[anticipatorNum] - это количество барабанов до конца, на которых мы можем найти иконки
								//anticipatorIconsCount[closureAnticipator] - количество найденных иконок этого ряда
								//anticipatorIconsCount[closureAnticipator] + (AnticipationReels[anticipatorNum].Length - anticipatorStartedCount[anticipatorNum]) - наибольшее количество найденных иконок, если они есть на всех оставшихся барабанах

								if(config.AnticipationReels[anticipatorNum].Length - anticipatorStartedCount[anticipatorNum] + anticipatorIconsCount[closureAnticipator] < config.MinIconsForWin[closureAnticipator])
								{
									// Нет возможности набрать выигрышную комбинацию

									// Если количество найденых активаторов этого ряда как минимум 1 - воспользуемся этим
									if (anticipatorIconsCount[closureAnticipator] != 0) 
									{
										// For example, a row over 5 reels with 4 already
										// processed, 1 icon found and a minimum of 3 gives 5 - 4 +
										// 1 = 2 < 3, so it cannot win. When at least one icon was
										// shown, this branch waits for the reel, stops the
										// acceleration sound and stops that row's activators and
										// sounds.
										list.Add(WaitForStopReel(engine, closureReel));
										list.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));

										bool isLose =  anticipatorIconsCount[anticipatorNum] < config.MinIconsForWin[closureAnticipator];
										// Collects the indices of all reels whose final symbols
										// contain the row's icon, taken from the full view. The
										// loop below keeps only those that belong to the row.
										var affectedReels = viewReels.Select((r, i) => new { Reels = r, Index = i })
											.Where(r => r.Reels.Contains(config.AnticipationIcons[anticipatorNum]))
											.Select(r => r.Index).ToList();

										list.Add(new FuncAction(() =>
										{
											foreach (var reel in affectedReels)
											{
												if (Array.IndexOf(config.AnticipationReels[closureAnticipator], reel) >= 0)
												{
													if(isLose)
														anticipatorActivators.Stop(new ReelActivatorParameters(reel, closureAnticipator, -1, closureAnticipator));

													var sound = sounds.GetAnticipatorSound(reel, closureAnticipator);
													if (sound != null)
														sound.Stop();
												}
											}
										}, doActionOnEnd: true));
									}

									// Обозначим ряд, как неприносящий выигрыш
									isAnticipatorDisable[anticipatorNum] = true;
								}
							}
						}
					}
				}

				// After the last reel stops, the acceleration sound is stopped. playstop is
				// detached on the next ReelStoped event after this point, by a handler that also
				// removes itself.
				list.Add(WaitForStopReel(engine, engine.ReelConfig.ReelCount - 1));
				list.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));
				list.Add(new FuncAction(() =>
				{
					Action<int> stop = null;
					stop = _ =>
					{
						engine.ReelStoped -= stop;
						engine.ReelDirectionChange -= playstop;
					};

					engine.ReelStoped += stop;
				}, doActionOnEnd: true));

				return new SequenceAction(list, true);
			}

		}
	}
}
