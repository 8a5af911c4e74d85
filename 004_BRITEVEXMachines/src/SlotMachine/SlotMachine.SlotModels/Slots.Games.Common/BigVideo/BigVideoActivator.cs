/*
 * Starts and stops a big video over a super stack, together with a background used for low icons.
 * Start places the background and then starts the video. Stop resets the background and then stops
 * the video.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Common.BigVideo
{
	public class BigVideoActivator
	{
		protected const string BgStateTemplate = "show_{0}_{1}";
		private const string DefaultStateTemplate = "default";

		private readonly IEnumerable<int> _highIcons;
		private readonly BigVideoSceneObject _bigVideo;
		private readonly SceneObject _lowIconBg;
		private readonly Vector2D _symbolSize;
		private readonly Vector2D _bgInitPosition;

		public BigVideoActivator(BigVideoSceneObject bigVideo, SceneObject lowIconBg, Vector2D symbolSize, IEnumerable<int> highIcons)
		{
			_bigVideo = bigVideo;
			_lowIconBg = lowIconBg;
			_symbolSize = symbolSize;
			_highIcons = highIcons;
			// The starting position is kept so that each placement is measured from it, not from
			// the previous placement.
			_bgInitPosition = _lowIconBg.Model.Position;
		}

		public void Start(BigVideoParameters parameters)
		{
			PlaceBackground(parameters);
			_bigVideo.Start(parameters);
		}

		protected virtual void PlaceBackground(BigVideoParameters parameters)
		{
			if (!_highIcons.Contains(parameters.SuperStack.IconId))
			{
				// Example: symbol size (200, 150) and stack position (2, 1) give offset (400,
				// 150), and a 3 by 3 stack posts "show_3_3".
				var offset = new Vector2D(
					(_symbolSize.X*parameters.SuperStack.Position.X),
					(_symbolSize.Y*parameters.SuperStack.Position.Y));
				_lowIconBg.Model.Position = _bgInitPosition + offset;

				// play state
				_lowIconBg.PostStateMachineEvent(string.Format(BgStateTemplate, parameters.SuperStack.Size.Width, parameters.SuperStack.Size.Height));
			}
		}

		/// <summary>
		/// Posts the default state for every stack, including high icons that never had a
		/// background placed.
		/// </summary>
		protected virtual void RemoveBackground(BigVideoParameters parameters)
		{
			_lowIconBg.PostStateMachineEvent(DefaultStateTemplate);
		}

		public void Stop(BigVideoParameters parameters)
		{
			RemoveBackground(parameters);
			_bigVideo.Stop(parameters);
		}

		public float AnimationDuration()
		{
			return _bigVideo.Duration;
		}
	}
}
