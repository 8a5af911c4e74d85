/*
 * Produces a wait released by the first ReelDirectionChange event for this reel after the build.
 * The handler is declared null first so it can remove itself once it matches. Events for other
 * reels leave the wait pending.
 */
using System;
using Evtero.Actions.Interval;
using ReelsEngine;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
	/// <summary>
	/// Builder of waiting for reel's direction change action (stop and backward).
	/// </summary>
	public class WaitReelDirectionChangedIntervalActionBuilder : IIntervalActionBuilder
	{
		private readonly ReelEngine _reelEngine;
		private readonly int _reelNumber;

		public WaitReelDirectionChangedIntervalActionBuilder(ReelEngine reelEngine, int reelNumber)
		{
			_reelEngine = reelEngine;
			_reelNumber = reelNumber;
		}

		public AbstractIntervalAction BuildAnimation()
		{
			var wait = new WaitAction();

			Action<int> onReelDirectionChange = null;
			onReelDirectionChange = (reel) =>
			{
				if (reel == _reelNumber)
				{
					wait.Skip = true;
					_reelEngine.ReelDirectionChange -= onReelDirectionChange;
				}
			};
			_reelEngine.ReelDirectionChange += onReelDirectionChange;
			return wait;
		}
	}
}
