/*
 * Builds the sound sequence that goes with a spin's line-win animation. It first stops the
 * spin-start sound. For batch 0 it plays the win sound for the length of a wild cycle animation or
 * a line blink. For each later batch it plays the sound of the first animated non-wild icon for
 * the length of that batch's animation. The constructor passes every dependency straight to the
 * base builder.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Common.Sounds;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game270
{
	internal class MadeOfLuckActionPlanBuilder : OldExpandingWildActionPlanBuilder
	{
		public MadeOfLuckActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName,
			IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator,
			IReelAnimationActivator featureActivator,
			List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator)
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{
		}

		public override AbstractIntervalAction StartLineSound(AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations,
			IReelSoundModel sounds, List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels)
		{

			// The steps run in the order they are added here and are returned as one
			// SequenceAction.
			var actions = new List<AbstractIntervalAction>();
			actions.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
			// Batch 0 stands for the whole win; if it holds no lines, no win sound is added.
			if (animationData[0].LinesBatch.Count != 0)
			{
				float duration = 0;
				if (wildActivator != null && animationData[0].Wilds.Count > 0)
				{
					// The first icon in batch 0 whose drawable index is a wild sets the delay
					// through the length of its cycle animation.
					var icon = animationData[0].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
					if (icon != null)
					{
						duration = wildActivator.AnimationDuration(new ReelActivatorParameters(icon.Reel, icon.Line, icon.DrawableIndex,
							WildActivator.CycleAnimation));
					}
				}
				actions.Add(ActionPlans.Sounds.Play(sounds.GetWinSound()));
				// With no wild duration, the delay is the length of a blink built without a
				// target, made only to read its Duration.
				actions.Add(ActionPlans.Delay(duration > 0 ? duration : ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).Duration));
				actions.Add(ActionPlans.Sounds.Stop(sounds.GetWinSound()));
			}
			for (int i = 1; i < animationData.Count; i++)
			{
				float length = 0;
				int firstIcon = -1;
				// Length becomes the longest duration of the named animation among the animated
				// icons. If the batch has wilds, the wild cycle length replaces it.
				foreach (var iconIndex in animationData[i].IconsBatch)
				{
					if (iconIndex.IsAnimated)
					{
						var iconObject = engine.IconModel.Icon(0, iconIndex.DrawableIndex, true);
						if (iconObject != null)
						{
							AbstractIntervalAction current;
							if (iconObject.Actions.TryGetValue(animation, out current))
							{
								if (current.Duration > length)
								{
									length = current.Duration;
								}
							}
						}
						if (animationData[i].Wilds.Count > 0 && wildActivator != null)
						{
							int wildIndex = -1;
							// WildIndex ends as the last wild drawable in the batch, which
							// GetIconIndex maps to the icon at this reel and line.
							foreach (var j in animationData[i].IconsBatch.Where(icon => wildIcons.Any(wild => wild == icon.DrawableIndex)))
							{
								wildIndex = j.DrawableIndex;
							}
							if (wildIndex != -1)
							{
								var newIcon = wildEnumerator.GetIconIndex(wildIndex, iconIndex.Reel, iconIndex.Line, viewReels);
								length = wildActivator.AnimationDuration(new ReelActivatorParameters(iconIndex.Reel, iconIndex.Line, newIcon, WildActivator.CycleAnimation));
							}
						}
						// The loop breaks at the first animated non-wild icon, so icons after it
						// are never measured; if none is found, firstIcon stays -1 and is still
						// passed to GetIconSound.
						if (firstIcon == -1 && !wildIcons.Any(wildIcon => wildIcon == iconIndex.DrawableIndex))
						{
							firstIcon = iconIndex.DrawableIndex;
							break;
						}
					}
				}
				// Lengths at or below 0.0001 count as no animation and fall back to the blink
				// length, e.g. 0 gives the blink Duration.
				length = length > 0.0001f?length:ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).Duration;
				var sound = engine.IconModel.GetIconSound(firstIcon);
				actions.Add(ActionPlans.Sounds.Play(sound));
				// The bonus icon's sound gets no delay and no stop, so it keeps playing while the
				// sequence moves on.
				if (App1Constants.KATBonusIconID != firstIcon)
				{
					actions.Add(ActionPlans.Delay(length));
					actions.Add(ActionPlans.Sounds.Stop(sound));
				}
			}
			if (actions.Count > 0)
			{
				return new SequenceAction(actions);				
			}
			return new EmptyAction();
		}
	}
}
