/*
 * Builds the win-line presentation: drawing line batches on a renderer, blinking them by animating
 * their alpha, starting and stopping a "repeated" icon animation, and driving wild activator
 * animations. StartLineAnimations walks AnimationLinesData. Entry 0 shows its lines and starts its
 * wild animations. Each later entry is compared with the one before it, so that wild animations
 * stop on icons that left and start on icons that joined. The entry's icons then animate, its
 * lines are drawn and blinked for the longest icon or wild duration, and the icons and lines are
 * cleared again.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ReelsEngine.BaseGame
{
	public static partial class ActionPlans
	{
		public static class Line
		{
			/// <summary>
			/// One iteration fades from 255 to 0 and back, each half lasting blinkDuration, and the
			/// pair repeats iterations times. The renderer is read only inside setAlpha, so
			/// StartLineSound builds a Blink with a null renderer just to read its Duration.
			/// </summary>
			public static AbstractIntervalAction Blink(IReelsLinesObject renderer, float blinkDuration, int iterations)
			{
				Action<byte> setAlpha = (alpha) =>
				{
					foreach (var line in renderer.DrawableLines)
					{
						var temp = line.Color;
						line.Color = new Color(temp.R, temp.G, temp.B, alpha);
					}
				};

				// The interpolation truncates when cast to byte: at amount 0.5 it gives 0 + 255 *
				// 0.5 = 127.5, which becomes 127.
				var animation1 = new InterpolateAction<byte>().WithParameters(blinkDuration, 0, 255, (v1, v2, amount) => (byte)(v1 + (v2 - v1) * amount));
				animation1.ValueChange += setAlpha;

				var animation2 = new InterpolateAction<byte>().WithParameters(blinkDuration, 255, 0, (v1, v2, amount) => (byte)(v1 + (v2 - v1) * amount));
				animation2.ValueChange += setAlpha;

				// Fade-out comes first and fade-in last, so each iteration ends fully opaque.
				var animation = new SequenceAction(animation2, animation1);

				return new RepeatAction(animation, (uint)iterations);
			}

			public static AbstractIntervalAction StartAnimationOnIcon(ReelEngine engine, int reelIndex, int lineIndex, FastString animation)
			{
				return new FuncAction(() =>
				{
					// The entity is looked up when the action runs, so it is whatever icon is
					// stopped at that reel and line at that moment.
					var entity = engine.GetStopedEntity(reelIndex, lineIndex);
					engine.StartAnimation(entity, animation);
				}, doActionOnEnd: true);
			}

			public static AbstractIntervalAction StopAnimationOnIcon(ReelEngine engine, int reelIndex, int lineIndex, FastString animation = null)
			{
				return new FuncAction(() =>
				{
					var entity = engine.GetStopedEntity(reelIndex, lineIndex);
					engine.StopAnimation(entity, animation);
				}, doActionOnEnd: true);
			}

			public static AbstractIntervalAction AddLinesToDraw(IReelsLinesObject renderer, List<ColoringLine> lines)
			{
				// Clearing first means only the new batch is drawn.
				return new SequenceAction(ClearLines(renderer), new FuncAction(() =>
				{
					renderer.DrawableLines.AddRange(lines);
				}, doActionOnEnd: true));
			}

			public static AbstractIntervalAction ClearLines(IReelsLinesObject renderer)
			{
				return new FuncAction(() =>
				{
					// Alpha is reset to 255 before the lines are removed, so a line object drawn
					// again in a later batch does not start half-faded.
					foreach (var l in renderer.DrawableLines)
					{
						var c = l.Color;
						l.Color = new Color(c.R, c.G, c.B, 255);
					}
					renderer.DrawableLines.Clear();
				}, doActionOnEnd: true);
			}

            /// <summary>
            /// Reads animationData[0] unconditionally, so animationData must hold at least one
            /// entry.
            /// </summary>
            public static AbstractIntervalAction StartLineAnimations(ReelEngine engine, IReelsLinesObject renderer, AnimationLinesData animationData, FastString animation, 
                                                                    float blinkDuration, int blinkIterations, List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels, IReelAnimationActivator wildActivator = null)
			{
				// When positive, the blink is wrapped in a TimedAction of this length so the step
				// lasts as long as the wild animation.
				float wildDuration = 0; // Длительность якорной анимации

				var blink = Blink(renderer, blinkDuration, blinkIterations);

				var actions = new List<AbstractIntervalAction>();

				if (animationData[0].LinesBatch.Count > 0)
				{
					actions.Add(AddLinesToDraw(renderer, animationData[0].LinesBatch));
					// Проигрывем якорную анимацию на первый набор линий
					if (wildActivator != null && animationData[0].Wilds.Count > 0)
					{
						// Only the first wild icon in the batch decides the wild animation length.
						var wildConnection = animationData[0].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();

						if(wildConnection != null)
							wildDuration = wildActivator.AnimationDuration( new ReelActivatorParameters(wildConnection.Reel, wildConnection.Line, wildConnection.DrawableIndex, WildActivator.CycleAnimation));

						actions.Add(new FuncAction(() =>
													{
														for (int i = 0; i < animationData[0].Wilds.Count; ++i)
														{
															int wild = animationData[0].Wilds[i];

															var connections = animationData[0].IconsBatch.FindAll(p => p.Reel == wild);

															foreach (var wildConnectionIcon in connections)
															{
																wildActivator.Start( new ReelActivatorParameters(wildConnectionIcon.Reel, wildConnectionIcon.Line, wildConnectionIcon.DrawableIndex, WildActivator.CycleAnimation));
															}
														}
													}, doActionOnEnd: true));
					}

					actions.Add(wildDuration > 0 ? new TimedAction(blink, wildDuration) : blink);
				}

				// Проигрывание анимаций
				for (int i = 1; i < animationData.Count; ++i)
				{
					wildDuration = 0; // duration wild обнуляется с каждой новой комбинацией
					// The difference between sets relies on IconIndex equality: previous becomes
					// the icons that left (A\B) and current becomes the icons that joined (B\A).
					var previous = new HashSet<IconIndex>(animationData[i - 1].IconsBatch);     // Для нахождения дельты предыдущий
					var current = new HashSet<IconIndex>(animationData[i].IconsBatch); // Для нахождения дельты текущий

					// (A/B, B/A)
					previous.ExceptWith(current);
					current.ExceptWith(animationData[i - 1].IconsBatch);

					// Анимация заканчивается для уникальных элементов первого множества (A/B)
					foreach (var icon in previous)
					{
						int drawableIndex = icon.DrawableIndex;

						if (wildIcons.Contains(drawableIndex))
						{
							int reel = icon.Reel;
							int line = icon.Line;

							// The wild index and position are resolved now, while the plan is
							// built, and captured for the action that runs later.
							int wildIndex = wildEnumerator.GetIconIndex(icon.DrawableIndex, reel, line, viewReels);
							int wildPosition = wildEnumerator.GetIconPosition(icon.DrawableIndex, reel, line, viewReels);

							if (wildActivator != null)
								actions.Add(new FuncAction(() => wildActivator.Stop( new ReelActivatorParameters(reel, wildPosition, wildIndex, WildActivator.CycleAnimation)), doActionOnEnd: true));
						}
					}

					//Анимация начинается для уникальных элементов второго множества (B/A)

					foreach (var icon in current)
					{
						int drawableIndex = icon.DrawableIndex;

						if (wildIcons.Contains(drawableIndex))
						{
							int reel = icon.Reel;
							int line = icon.Line;

							int wildIndex = wildEnumerator.GetIconIndex(icon.DrawableIndex, reel, line, viewReels);
							int wildPosition = wildEnumerator.GetIconPosition(icon.DrawableIndex, reel, line, viewReels);

							if (wildActivator != null)
								actions.Add(new FuncAction(() => wildActivator.Start( new ReelActivatorParameters(reel, wildPosition, wildIndex, WildActivator.CycleAnimation)), doActionOnEnd: true));
						}
					}

					// Проигрывание анимаций каждой иконки, заканчивающейся в анимации
					foreach (var icon in animationData[i].IconsBatch)
					{
						// For animated icons, wildDuration becomes the longest duration of this
						// animation among the icon model's actions. A wild in the batch then
						// overrides it with the wild animation length. Icons that are not animated
						// also overwrite it when an activator exists, so the last icon processed
						// can decide the final value.
						if (icon.IsAnimated)
						{
							var iconComponent = engine.IconModel.Icon(0, icon.DrawableIndex, true);
							if (iconComponent != null)
							{
								AbstractIntervalAction iconAction;
								if (iconComponent.Actions.TryGetValue(animation, out iconAction) && iconAction.Duration > wildDuration)
									wildDuration = iconAction.Duration;
							}

							// Если в следующей комбинации есть якорь
							if (animationData[i].Wilds.Count > 0 && wildActivator != null)
							{
								var wildConnection = animationData[i].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();

								if(wildConnection != null)
									wildDuration = wildActivator.AnimationDuration( new ReelActivatorParameters(icon.Reel, wildConnection.Line, wildConnection.DrawableIndex, WildActivator.CycleAnimation));
							}

							// Each animated icon gets the "repeated" animation; it is stopped for
							// every icon in the batch once the blink finishes.
							actions.Add(StartAnimationOnIcon(engine, icon.Reel, icon.Line, FastString.Make("repeated")));
						}
						else if (wildActivator != null)
						{
							wildDuration = wildActivator.AnimationDuration( new ReelActivatorParameters(icon.Reel, icon.Line, icon.DrawableIndex, WildActivator.CycleAnimation));
						}
					}

					//если нет анимаций и якорей, то спин закончится быстро
					actions.Add(AddLinesToDraw(renderer, animationData[i].LinesBatch));
					actions.Add(wildDuration > 0 ? new TimedAction(blink, wildDuration) : blink);

					foreach (var icon in animationData[i].IconsBatch)
					{
						actions.Add(StopAnimationOnIcon(engine, icon.Reel, icon.Line, FastString.Make("repeated")));
					}

					actions.Add(ClearLines(renderer));
				}

				// When only entry 0 exists and it has no lines, nothing was added and an empty
				// action is returned.
				if (actions.Count > 0)
					return new SequenceAction(actions);
				else
					return new EmptyAction();
			}
		}
	}
}
