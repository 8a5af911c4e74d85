/*
 * Builds actions that play, loop, stop, pause or fade sounds, each doing nothing when the sound is
 * null. Looping, stop, pause and fade first look for an ancestor scene object, up to three levels
 * up, whose state machine has a state with the matching name, and post that event to it. Without
 * such an ancestor they act on the sound object directly. StartLineSound repeats the timing rules
 * of Line.StartLineAnimations, so each win step's sound lasts as long as its visual step.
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
		public static class Sounds
		{
			public static AbstractIntervalAction Play(BaseSoundSceneObject sound)
			{
				return new FuncAction(() =>
				{
					if (sound != null)
						sound.Play();
				});
			}

			public static AbstractIntervalAction PlayLooping(BaseSoundSceneObject sound)
			{
				return new FuncAction(() =>
				{
					if (sound == null)
						return;

					// Loop is set before either path so that both the state-machine route and the
					// direct Play keep repeating.
					sound.Loop = true;

					var soundParent = GetParentWithRequiredState(sound, "sound");
					if(soundParent != null)
					{
						PostEvent(soundParent, "sound");
					}
					else
					{
						sound.Play();
					}
				});
			}

			public static AbstractIntervalAction Stop(BaseSoundSceneObject sound)
			{
				return new FuncAction(() =>
				{
					if (sound == null)
						return;

					var soundParent = GetParentWithRequiredState(sound, "stop_sound");
					if (soundParent != null)
					{
						PostEvent(soundParent, "stop_sound");
					}
					else
					{
						sound.Stop();
					}
				}, doActionOnEnd: true); //иначе звук может не остановиться
			}

			public static AbstractIntervalAction Pause(BaseSoundSceneObject sound)
			{
				return new FuncAction(() =>
				{
					if (sound == null)
						return;

					var soundParent = GetParentWithRequiredState(sound, "pause");
					if (soundParent != null)
					{
						PostEvent(soundParent, "pause");
					}
					else
					{
						// Without a state machine that offers a pause state, pausing falls back to
						// a full stop.
						sound.Stop();
					}
				}, doActionOnEnd: true); //иначе звук может не остановиться
			}

			public static AbstractIntervalAction FadeStop(BaseSoundSceneObject sound)
			{
				return new FuncAction(() =>
				{
					if (sound == null)
						return;

					var soundParent = GetParentWithRequiredState(sound, "fade_out");
					// An ancestor already in its stop_sound state is not asked to fade; the sound
					// is stopped directly instead.
					if (soundParent != null && GetCurrentState(soundParent) != "stop_sound")
					{
						PostEvent(soundParent, "fade_out");
					}
					else
					{
						sound.Stop();
					}
				}, doActionOnEnd: true); //иначе звук может не остановиться
			}

			/// <summary>
			/// The search starts at the direct parent and checks at most three ancestors. A parent
			/// that is null or not a SceneObject ends the search, as does reaching the limit.
			/// </summary>
			public static SceneObject GetParentWithRequiredState(ComplexGameComponent sound, string stateName)
			{
				var parent = sound.Parent as SceneObject;

				// Ограничиваем поиск до третьего уровня сверху
				for (int i = 0; i < 3; i++)
				{
					if (parent == null)
						return null;

 					if(parent.StateMachine != null && parent.StateMachine.FindStateById(stateName) != null)
					{
						return parent;
					}

					parent = parent.Parent as SceneObject;
				}

				return null;
			}

			static string GetCurrentState(SceneObject o)
			{
				// Reads only the first active state and needs at least one; callers use it only on
				// objects found to have a StateMachine.
				return o.StateMachine.ActiveStates[0].Id.String;
			}

			static void PostEvent(SceneObject o, string name)
			{
				// Posts an event whose parameter is the given name, matching the state id looked
				// up earlier.
				o.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>(name));
			}

			/// <summary>
			/// First stops the start-spin sound. Entry 0 plays the win sound for the wild animation
			/// length, or else for the blink length. Each later entry plays one icon sound for that
			/// entry's longest animation and then stops it.
			/// </summary>
			public static AbstractIntervalAction StartLineSound(ReelEngine engine, AnimationLinesData animationData, FastString animation, float blinkDuration,
																int blinkIterations, IReelSoundModel sounds, List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels, IReelAnimationActivator wildActivator = null)
			{
				var actions = new List<AbstractIntervalAction>();

				actions.Add(Sounds.Stop(sounds.GetStartSpinSound()));

				if (animationData[0].LinesBatch.Count != 0)
				{
					float winWildDuration = 0; // дилей по якорной иконке

					if (wildActivator != null && animationData[0].Wilds.Count > 0)
					{
						var wildConnection = animationData[0].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
						if(wildConnection != null)
                            winWildDuration = wildActivator.AnimationDuration( new ReelActivatorParameters(wildConnection.Reel, wildConnection.Line, wildConnection.DrawableIndex, WildActivator.CycleAnimation));
					}

					actions.Add(Play(sounds.GetWinSound()));
                    // Blink is built with a null renderer only to read its Duration, so the sound
                    // matches the visual blink.
                    actions.Add(ActionPlans.Delay(winWildDuration > 0 ? winWildDuration : ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).Duration));
					actions.Add(Stop(sounds.GetWinSound()));
				}

				// Проигрывание анимаций
				for (int i = 1; i < animationData.Count; ++i)
				{
					float longestDuration = 0;
					int firstSound = -1;

					foreach (var icon in animationData[i].IconsBatch)
					{
						if (icon.IsAnimated)
						{
							var iconComponent = engine.IconModel.Icon(0, icon.DrawableIndex, true);
							if (iconComponent != null)
							{
								AbstractIntervalAction iconAction;
								if (iconComponent.Actions.TryGetValue(animation, out iconAction) && iconAction.Duration > longestDuration)
									longestDuration = iconAction.Duration;
							}

							// Добавялем вэйтинг между установкой якоря на первый найденный бонус и установкой на второй. Якорь ставиться на последний
							if (animationData[i].Wilds.Count > 0 && wildActivator != null)
							{
								int wildIndex = -1;

								// The loop keeps the last wild icon in the batch, so the anchor
								// timing follows the last wild found.
								foreach (var wildConnection in animationData[i].IconsBatch.Where(batchIcon => wildIcons.Any(wild => wild == batchIcon.DrawableIndex)))
								{
									wildIndex = wildConnection.DrawableIndex;
								}

								if (wildIndex != -1)
								{
									var wildPosition = wildEnumerator.GetIconIndex(wildIndex, icon.Reel, icon.Line, viewReels);
									longestDuration = wildActivator.AnimationDuration( new ReelActivatorParameters(icon.Reel, icon.Line, wildPosition, WildActivator.CycleAnimation));
								}
							}

							// The sound comes from the first animated icon that is not wild; when
							// there is none, the first icon of the batch is used below.
							if (firstSound == -1 && !wildIcons.Any(wildIcon => wildIcon == icon.DrawableIndex))
							{
								firstSound = icon.DrawableIndex;
							}
						}
					}

					// Durations up to 0.0001 count as none and fall back to the blink length.
					longestDuration = longestDuration > 0.0001f ? longestDuration : ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).Duration;

					if (firstSound == -1 && animationData[i].IconsBatch != null && animationData[i].IconsBatch.Count > 0)
						firstSound = animationData[i].IconsBatch[0].DrawableIndex;

					var snd = engine.IconModel.GetIconSound(firstSound);

					actions.Add(Play(snd));

					actions.Add(ActionPlans.Delay(longestDuration));

					actions.Add(Stop(snd));
				}

				if (actions.Count > 0)
					return new SequenceAction(actions);
				else
					return new EmptyAction();
			}
		}

		/// <summary>
		/// Extension form, so callers can write sound.FadeStop().
		/// </summary>
		public static AbstractIntervalAction FadeStop(this BaseSoundSceneObject sound)
		{
			return Sounds.FadeStop(sound);
		}
	}
}
