/*
 * Plays a twinkle animation on the configured icons in each reel as it stops, and halts it when
 * that reel starts again. The icon list comes from InitData and must be set before any reel stops.
 * The animator is built once in OnInitialize. Its sound model is chosen from the slot state at
 * that moment, so the choice reflects the state at initialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.SlotEngine;
using EnumerableExt = Evtero.Ext.EnumerableExt;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.LegacyReelsEngine;
using ReelsEngine.LegacyReelsEngine.SetEvents;
using BRITEVEX.Machines.Slots.Games.Common.IconAnimator;
using BRITEVEX.Machines.Slots.Games.Common.IconAnimator.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	public class TwinkIconAnimatorOnStopReelComponent : SlotComponentBase, IFeatureCore
	{
		public int[] IconsToTwink { protected get; set; }
		protected IIconAnimator IconAnimator;

		protected override void OnInitialize()
		{
			base.OnInitialize();
			IconAnimator = new IconAnimator.IconAnimator(IconAnimationConfig.DefaultIconAnimationConfig,
				GameEnvironment.IconModel, GetSoundModel());
		}

		protected global::ReelsEngine.IReelSoundModel GetSoundModel()
		{
			global::ReelsEngine.IReelSoundModel model;
			if (GameEnvironment.SlotState.IsFreespins)
			{
				var response = GameEnvironment.GameStateMachine.MakeRequest;
				if (FreeSpinWasNotInterrupted(response.CurrentResponse, response.PreviousResponse))
				{
					model = GameEnvironment.FreeSpinSoundModel;
				}
				else
				{
					model = GameEnvironment.RegularSpinSoundModel;
				}
			}
			else if (GameEnvironment.SlotState.IsAutospins)
			{
				model = GameEnvironment.FreeSpinSoundModel;
			}
			else
			{
				model = GameEnvironment.RegularSpinSoundModel;
			}

			return model;
		}

		private bool FreeSpinWasNotInterrupted(SpinResponseEx current, SpinResponseEx previous)
		{
			// True only when there is a previous response and either free spins were already
			// running or they begin with this response; any other free-spin state falls back to
			// the regular sound model.
			return previous != null && ((previous.FreeSpins.Count == 0 && current.FreeSpins.IsBegin)
			                            || previous.FreeSpins.Count > 0);
		}

		protected override void OnStart()
		{
			base.OnStart();

			GameEnvironment.ReelEngine.ReelStoped += ReelEngineOnReelStoped;
			GameEnvironment.ReelEngine.ReelStarting += ReelEngineOnReelStarting;
		}

		protected override void OnStop()
		{
			GameEnvironment.ReelEngine.ReelStoped -= ReelEngineOnReelStoped;
			GameEnvironment.ReelEngine.ReelStarting -= ReelEngineOnReelStarting;
			base.OnStop();
		}

		protected void ReelEngineOnReelStarting(int reelIndex)
		{
			// Stopping on reel start clears the previous twinkle before new symbols spin past.
			StopIconAnimation(reelIndex);
		}

		protected void ReelEngineOnReelStoped(int reelIndex)
		{
			StartIconAnimation(reelIndex);
		}

		protected virtual void StartIconAnimation(int reelIndex)
		{
			var input = new List<int>();
			foreach (var iconId in IconsToTwink)
			{
				// Only icons visible in the stopped reel's column are passed, so the animator gets
				// an empty array when none match.
				if (StateMachine.Stop.CurrentResponse.ViewReels[reelIndex].Contains(iconId))
				{
					input.Add(iconId);
				}
			}

			IconAnimator.StartIconAnimation(reelIndex, input.ToArrayOrSelf());
		}

		protected void StopIconAnimation(int reelIndex)
		{
			IconAnimator.StopIconAnimation(reelIndex);
		}

		public void InitData(Dictionary<string, object> data)
		{
			// Reads the IconsToTwink entry as a JSON array of integers; a missing key throws
			// KeyNotFoundException.
			IconsToTwink = Newtonsoft.Json.Linq.JArray.FromObject(data["IconsToTwink"])
				.Select(jv => (int) jv).ToArray();
		}
	}
}
