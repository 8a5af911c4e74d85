/*
 * Builds the sound actions for a blink icon when a reel stops. If sound is enabled and the stop
 * animation has a blink icon stop sound, the result is one play-sound builder; otherwise it is an
 * empty array.
 */
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.ReelsActionCommands
{
	public class GetBlinkIconSoundActionCommand : ICommandWithResult<IIntervalActionBuilder[]>
	{
		private readonly bool _autoStopSoundWhenItFinished;
		private readonly bool _playSoundOnEnd;
		private readonly ReelStopAnimationInfo _currentReelStopAnimationInfo;
		private readonly bool _playSound;

		// meaning chosen
		public GetBlinkIconSoundActionCommand(ReelStopAnimationInfo currentReelStopAnimationInfo, bool autoStopSoundWhenItFinished = false, bool playSoundOnEnd = false, bool playSound = true, bool rightToLeft = false)
		{
			_currentReelStopAnimationInfo = currentReelStopAnimationInfo;
			_autoStopSoundWhenItFinished = autoStopSoundWhenItFinished;
			// Right-to-left stopping forces the sound to play at the end, whatever playSoundOnEnd
			// says.
			_playSoundOnEnd = playSoundOnEnd || rightToLeft;
			_playSound = playSound;
		}

		public void Execute()
		{
			if (_playSound && _currentReelStopAnimationInfo.IsBlinkIconStopSoundPresent())
			{
				Result = new IIntervalActionBuilder[]
				{
					new PlaySoundIntervalActionBuilder(_currentReelStopAnimationInfo.BlinkIcon.StopSound, _autoStopSoundWhenItFinished, _playSoundOnEnd)
				};
			}
			else
			{
				// An empty array rather than null lets callers iterate or concatenate the result
				// without a null check.
				Result = Core.Utils.Array<IIntervalActionBuilder>.Empty;
			}
		}

		public IIntervalActionBuilder[] Result { get; private set; }
	}
}
