/*
 * Wraps a video player as an interval action. Begin starts playback from 0 and End finishes the
 * player. The action is done when the player raises Done or, with preferDuration, once Elapsed
 * reaches Duration.
 */
using Evtero.Video;

namespace Evtero.Actions
{
	public class VideoAction : AbstractIntervalAction
	{
		readonly bool _preferDuration;
		readonly VideoPlayer _player;
		bool _finished;

		public VideoAction (VideoPlayer player, bool preferDuration)
		{
			_preferDuration = preferDuration;
			_player = player;
			_player.Done += () => { _finished = true; };

			if (player.VideoDecoder != null) {
				// Frames divided by frame rate, in milliseconds: 250 frames at 25 fps give 10000.
				Duration = (float)player.VideoDecoder.Description.TotalFrames / player.VideoDecoder.Description.FrameRate * 1000;
			}
		}

		public VideoAction (VideoPlayer player) : this(player, false)
		{
		}

		public override void Begin ()
		{
			base.Begin ();
			_finished = false;
			_player.Start (0);
		}

		public override void End ()
		{
			_player.Finish ();
			base.End ();
		}

		protected override void Update (float elapsedtime, float lastupdatetime)
		{
			if (_preferDuration && Elapsed >= _duration) {
				_player.Finish ();
				_finished = true;
			}
		}

		protected override bool Finished ()
		{
			return _finished;
		}
	}
}
