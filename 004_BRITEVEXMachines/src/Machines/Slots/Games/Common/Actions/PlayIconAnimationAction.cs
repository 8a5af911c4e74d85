/*
 * Plays one named animation on an icon cell and waits for it. Build chains, in series, a start
 * action for the cell, a delay and a stop action for the same cell. The delay's length is what
 * GetIconAnimationDurationCommand returns for the icon id and animation name. The duration is
 * fetched once when the action is built, not when it runs.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using ReelsEngine;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Winlines;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using DelayAction = BRITEVEX.Machines.Slots.Components.Actions.DelayAction;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions
{
	public class PlayIconAnimationAction : BaseAction
	{
		private readonly ReelEngine _reelEngine;
		private readonly string _animationName;
		private readonly int _iconId;
		private readonly IIconLocation _iconLocation;

		/// <summary>
		/// Takes both the cell and the icon id from one icon-info record; the other constructor
		/// receives them separately.
		/// </summary>
		public PlayIconAnimationAction(ReelEngine reelEngine, ReelLinePositionIconInfo reelLinePositionIconInfo, string animationName = "")
		{
			_reelEngine = reelEngine;
			_animationName = animationName;
			_iconLocation = reelLinePositionIconInfo;
			_iconId = reelLinePositionIconInfo.IconId;
		}

		public PlayIconAnimationAction(ReelEngine reelEngine, IIconLocation iconLocation, int iconId, string animationName = "")
		{
			_reelEngine = reelEngine;
			_iconId = iconId;
			_animationName = animationName;
			_iconLocation = iconLocation;
		}

		protected override AbstractIntervalAction Build()
		{
			return new SeriesAction(new StartIconAnimationAction(_reelEngine, _iconLocation.ReelIndex, _iconLocation.LineIndex, _animationName, true),
									new DelayAction(new GetIconAnimationDurationCommand(_reelEngine, _iconId, _animationName).GetCommandResult()),
									new StopIconAnimationAction(_reelEngine, _iconLocation.ReelIndex, _iconLocation.LineIndex, _animationName, true));
		}
	}
}
