/*
 * Builds the full stop of a spin as one series: a reel-stop sound listener, then each reel's stop
 * followed by its anticipation teardown, then a wait for all slots to stop, then the end of the
 * acceleration and start-spin sounds. Per-reel parameters are computed at build time in reel
 * order. IsLocked, AllAttempts and UseAnticipationDelay carry state from one reel to the next, so
 * CollectParams must be called for reels 0, 1, 2 and so on. Each anticipation index pairs an icon,
 * the reels that count for it and a minimum icon count for a win.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using Evtero.Actions;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions.Stop
{
	internal class SlotStopAction : BaseAction
	{
		protected ReelEngine Engine { get; private set; }
		protected List<List<int>> ViewReels { get; private set; }
		/// <summary>
		/// Once any reel is one icon short of a win this stays true, so every later reel uses the
		/// anticipating duration.
		/// </summary>
		protected bool UseAnticipationDelay;
		/// <summary>
		/// Per anticipation index: set when the index can no longer win, so its teardown is
		/// produced only once.
		/// </summary>
		protected bool[] IsLocked;
		/// <summary>
		/// Per anticipation index: how many of its counting reels have been processed so far, the
		/// current one included.
		/// </summary>
		protected int[] AllAttempts;

		protected ISpinConfig SpinConfig { get; private set; }
		protected IAnticipationConfig AnticipationConfig { get; private set; }
		protected IReelSoundModel Sounds { get; private set; }
		protected IReelAnimationActivator AnticipatorActivators { get; private set; }

		internal SlotStopAction(ReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig, IAnticipationConfig anticipationConfig, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivators)
		{
			Engine = engine;
			ViewReels = viewReels;
			SpinConfig = spinConfig;
			AnticipationConfig = anticipationConfig;
			Sounds = sounds;
			AnticipatorActivators = anticipatorActivators;
		}

		protected override AbstractIntervalAction Build()
		{
			// Both arrays are recreated on every Build, so a rebuilt action starts with no locked
			// indexes and no counted reels.
			IsLocked = new bool[AnticipationConfig.AnticipationIcons.Length];
			AllAttempts = new int[AnticipationConfig.AnticipationIcons.Length];
			var tasks = new List<AbstractIntervalAction>();
			tasks.Add(new ReelStopSoundAction(Engine, Sounds.GetStopReelSounds()));
			for (var i = 0; i < Engine.ReelConfig.ReelCount; i++)
			{
				var reelStopParams = CollectParams(i);
				tasks.Add(CreateReelStopAction(i, reelStopParams));
				// Placed right after the reel's stop, so that reel's anticipation teardown follows
				// it in the series.
				tasks.Add(reelStopParams.DisableAnticipatorAction);
			}

			tasks.Add(new WaitForSlotStop(Engine));
			tasks.Add(new StopSoundAction(Sounds.GetReelAccelerationSound()));
			tasks.Add(new FadeStopSoundAction(Sounds.GetStartSpinSound()));

			return new SeriesAction(tasks);
		}

		protected virtual AbstractIntervalAction CreateReelStopAction(int reel, ReelStopParams parameters)
		{
			return new SingleReelStopAction(Engine, reel, ViewReels[reel], parameters.Delay, parameters.ShowAnticipator, AnticipationConfig, parameters.AddAccelerationFromNextReel, Sounds, AnticipatorActivators);
		}

		protected virtual ReelStopParams CollectParams(int reel)
		{
			var anticipationTask = (AbstractIntervalAction)new EmptyAction();
			// Without anticipation every reel stops after the plain stop delay, and no teardown is
			// produced.
			if (!SpinConfig.UseAnticipation)
				return new ReelStopParams(SpinConfig.SpinStopDelay, anticipationTask);

			// Counts hits on earlier reels only; CollectAnticipationParams then adds this reel's
			// hit to the same array.
			var successAttempts = CalculateSuccessAttempts(reel);
			UseAnticipationDelay |= DelayStarted(successAttempts);
			// E.g. an icon needing 3 with 2 hits on earlier reels switches this reel and all later
			// ones to the anticipating duration.
			var delay = UseAnticipationDelay ? AnticipationConfig.ContinueDurationAnticipating : SpinConfig.SpinStopDelay;

			var showAnticipator = false;
			var addAccelerationFromNextReel = false;
			var actions = new List<AbstractIntervalAction>();
			for (var i = 0; i < AnticipationConfig.AnticipationIcons.Length; i++)
			{
				// Runs for locked indexes too, so their attempt and hit counts stay current.
				var canNotWin = CollectAnticipationParams(reel, i, successAttempts, ref showAnticipator, ref addAccelerationFromNextReel);

				if (!IsLocked[i])
				{
					if (canNotWin)
					{
						IsLocked[i] = true;
						actions.AddRange(StopAnticipatorForIndex(i, successAttempts[i]));
					}
				}
			}
			if (actions.Count > 0)
			{
				// The teardown first waits for this reel to actually stop.
				actions.Insert(0, new WaitForReelStop(Engine, reel));
				anticipationTask = new SeriesAction(actions);
			}

			return new ReelStopParams(delay, showAnticipator, addAccelerationFromNextReel, anticipationTask);
		}

		/// <summary>
		/// Example: an icon counting on reels 0, 2 and 4 with a minimum of 3, seen on reel 0. At
		/// reel 2 with a hit, AllAttempts is 2 and hits are 2. Then 3 - 2 + 2 = 3 is not below 3,
		/// so the index can still win, and 2 equals 3 - 1, so the anticipator shows. With a miss, 3
		/// - 2 + 1 = 2 is below 3, so the index is lost.
		/// </summary>
		protected bool CollectAnticipationParams(int reel, int i, int[] successAttempts, ref bool showAnticipator, ref bool addAccelerationFromNextReel)
		{
			var reelHasTaraget = AnticipationConfig.AnticipationReels[i].Contains(reel);
			if (reelHasTaraget)
				AllAttempts[i]++;
			var hasCurrentIcon = ViewReels[reel].Contains(AnticipationConfig.AnticipationIcons[i]);
			if (hasCurrentIcon)
				successAttempts[i]++;

			// The best reachable total is the remaining counting reels plus the hits so far; a
			// reel outside the index's list can never newly lock it.
			var canNotWin = IsLocked[i] || reelHasTaraget && AnticipationConfig.AnticipationReels[i].Length - AllAttempts[i] + successAttempts[i] < AnticipationConfig.MinIconsForWin[i];

			showAnticipator |= !canNotWin
				&& hasCurrentIcon
				&& successAttempts[i] == AnticipationConfig.MinIconsForWin[i] - 1;
			// Any index still alive with a hit on this reel asks for extra acceleration from the
			// next reel.
			addAccelerationFromNextReel |= !canNotWin 
				&& hasCurrentIcon;
			return canNotWin;
		}

		protected virtual IEnumerable<AbstractIntervalAction> StopAnticipatorForIndex(int index, int count)
		{
			var actions = new List<AbstractIntervalAction>();
			// With zero hits or a count already at the minimum, nothing is returned, and
			// CollectParams then adds no wait for this reel.
			if (count > 0 && count < AnticipationConfig.MinIconsForWin[index])
			{
				var anticipatorReelIndex = index;
				var anticipatorIconIndex = AnticipationConfig.AnticipationIcons[index];
				// Picks reel numbers, in view order, that both show the index's icon and count for
				// this index.
				var reels = ViewReels
					.Select((r, i) => new {Reels = r, Index = i})
					.Where(r => r.Reels.Contains(anticipatorIconIndex))
					.Select(r => r.Index)
					.Intersect(AnticipationConfig.AnticipationReels[anticipatorReelIndex]);

				foreach (var reel in reels)
				{
					// foreach gives each lambda its own reel value, so each stop targets its own
					// reel.
					actions.Add(new FuncAction(() => AnticipatorActivators.Stop(new ReelActivatorParameters(reel, index, -1, index)), true));
					actions.Add(new StopSoundAction(Sounds.GetAnticipatorSound(reel, index)));
				}
			}
			return actions;
		}

		/// <summary>
		/// True once any index is one hit short of its minimum, e.g. 2 hits when 3 are needed.
		/// </summary>
		protected bool DelayStarted(IList<int> successAttempts)
		{
			for (var i = 0; i < AnticipationConfig.AnticipationIcons.Length; i++)
			{
				if (successAttempts[i] >= AnticipationConfig.MinIconsForWin[i] - 1)
					return true;
			}
			return false;
		}

		protected int[] CalculateSuccessAttempts(int reel)
		{
			var successAttempts = new int[AnticipationConfig.AnticipationIcons.Length];
			// Counts only reels before the given one; when reel is not below ReelCount the loop
			// does not run and all counts are zero.
			for (var i = 0; i < reel && reel < Engine.ReelConfig.ReelCount; i++)
			{
				for (var j = 0; j < AnticipationConfig.AnticipationIcons.Length; j++)
				{
					if (AnticipationConfig.AnticipationReels[j].Contains(i) && ViewReels[i].Contains(AnticipationConfig.AnticipationIcons[j]))
						successAttempts[j]++;
				}
			}
			return successAttempts;
		}
	}
}
