/*
 * Adds a video to the win popup. WithVideo wraps the video in a scaled SceneObject inside the
 * VideoContainer and posts "play" to it, and Dispose unloads the video's content manager once a
 * video has been set.
 */
using SYDENOR.Common.Events.Types;
using SYDENOR.Common.UI;
using Evtero;
using Evtero.Ext;
using Evtero.Events;
using Evtero.Scene;
using BRITEVEX.Shared;
using BRITEVEX.Machines.Controllers.Popups.MegaWin;

namespace BRITEVEX.Machines.UI.Popups.MegaWin
{
	public abstract class MegaWinWithVideoPopupBase : MegaWinPopupBase
	{
		private SceneObject _videoContainer;
		private SceneObject _video;

		protected MegaWinWithVideoPopupBase(
			SceneObject rootSceneObject,
			Navigator navigator
		) : base(rootSceneObject, navigator)
		{
		}

		protected override void InitializeComponents()
		{
			_videoContainer = _sceneObject.BFSearch<SceneObject>(FastString.Make("VideoContainer"));
			base.InitializeComponents();
		}

		public virtual MegaWinWithVideoPopupBase WithVideo(SceneObject video)
		{
			// A null video leaves the popup without one, so Dispose unloads nothing.
			if (video == null)
			{
				return this;
			}
			
			_video = video;

			// Uniform scale that fits the video's width to the container: 1080 over 1920 gives
			// 0.5625 on both axes.
			var coefficient = (float) _videoContainer.Model.Size.Width / video.Model.Size.Width;

			var wrapper = new SceneObject(Game, ContentManager);
			wrapper.Model.Scale = new Vector2D(coefficient, coefficient);
			wrapper.AddChild(video);

			_videoContainer.AddChild(wrapper);

			StartVideo(video);

			return this;
		}

		protected virtual void StartVideo(SceneObject video)
		{
			// A video without a state machine is added but not started.
			if (video.StateMachine != null)
			{
				video.StateMachine.PostEvent(new ParamEvent<FastString>("play"));
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _video != null)
			{
				_video.ContentManager.UnLoad();
			}
			base.Dispose(disposing);
		}
	}
}
