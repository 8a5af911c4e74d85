/*
 * Video popup that plays a stream in a buffered streaming node, with an optional close button,
 * tap-to-close area, control bar and skip button. WithData does the setup after construction: it
 * feeds the stream, initializes the decoder, removes the widgets the data turns off and positions
 * the rest against the current projection. Only when the decoder is ready does it scale the video
 * and wire the end and error events. Closes by tap, close, skip, back or end yield
 * FeatureInfoVideoPopupResult.Close, while a playback exception yields a result carrying it.
 */
using System;
using Autofac;
using XLog;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using System.IO;

namespace BRITEVEX.Shared.FeatureInfoVideo.View
{
	public class FeatureInfoVideoPopup : PopupV3<FeatureInfoVideoPopupResult>
	{
		private static readonly Logger Logger = LogManager.Default.GetLogger("FeatureInfoVideoPopup");

		private readonly VideoBufferedStreamingNode _videoObject;
		private CloseButton _closeBtn;
		private SkipButton _skipButton;
		private Controls _controls;
		/// <summary>
		/// Holds the volume to restore on the next mute toggle; it starts at 0.
		/// </summary>
		private float _volume;
		private WidgetNode _touchNode;

		public FeatureInfoVideoPopup(Game game, IUIFactory uiFactory, ContainerNode rootSceneObject) : base(rootSceneObject, null)
		{
			_videoObject = new VideoBufferedStreamingNode(game);
			_closeBtn = uiFactory.CreateAndInitialize<CloseButton>();
			_controls = uiFactory.CreateAndInitialize<Controls>();
			_skipButton = uiFactory.CreateAndInitialize<SkipButton>();
			HandleCloseButton(_closeBtn.Button);
			_touchNode = new WidgetNode(Game);

			var rootControl = _sceneObject as ControlNode;
			if (rootControl != null)
			{
				rootControl.AddChild(_videoObject);
				rootControl.AddChild(_closeBtn);
				rootControl.AddChild(_touchNode);
				rootControl.AddChild(_controls);
				rootControl.AddChild(_skipButton);
			}
		}

		public bool IsReachedEnd { get; private set; }

		public bool IsVideoReady
		{
			get { return _videoObject.IsDecoderInitialized; }
		}

		public FeatureInfoVideoPopup WithData(FeatureInfoVideoPopupData data)
		{
			_videoObject.BufferedStream.ReAssign(data.Stream);
			_videoObject.Initialize();
			var projection = Game.GetCurrentProjection();
			if (data.AllowManualyClosing)
			{
				// Only a release (UpEvent) on the touch area closes the popup.
				_touchNode.TouchEvent += (w, e) => e.FilterEvent<UpEvent>(OnTap);
				_touchNode.Disabled = false;
				// The close button goes near the top-right corner, at x = right edge minus
				// width/1.2 and y = top plus width/1.6. For example, a 60-wide button on a
				// 1280-wide projection at 0,0 lands at (1230, 37.5).
				_closeBtn.TransformModel.Position = new Vector2D(projection.X + projection.Width - _closeBtn.Button.BoundingRect.Width / 1.2f,
					projection.Y + _closeBtn.Button.BoundingRect.Width / 1.6f);
			}
			else
			{
				_sceneObject.RemoveChild(_closeBtn);
				_sceneObject.RemoveChild(_touchNode);
				// Nulled fields mark removed widgets. OnBackButton relies on _closeBtn being null
				// to ignore the back button when manual closing is off.
				_closeBtn = null;
				_touchNode = null;
			}
			if (data.ControlsEnable)
			{
				_controls.PlayClicked += OnPauseResume;
				_controls.SoundClicked += OnMute;
				_controls.SetSoundControlState(true);
				_controls.Position = new Vector2D(projection.X,
					projection.Y + projection.Height - _controls.BoundingRect.Height);
			}
			else
			{
				_sceneObject.RemoveChild(_controls);
				_controls = null;
			}
			if (data.EnableSkipButton)
			{
				_skipButton.SkipClicked += OnSkipClicked;
				// The skip button sits at the right edge, 1.5 times its height above the bottom.
				// For example, a 40-high button on a 720-high projection at y 0 gets y 660.
				_skipButton.Position = new Vector2D(projection.X + projection.Width - _skipButton.Button.BoundingRect.Width,
									projection.Y + projection.Height - 1.5F * _skipButton.Button.BoundingRect.Height);
			}
			else
			{
				_sceneObject.RemoveChild(_skipButton);
				_skipButton = null;
			}
			if (IsVideoReady)
			{
				// The frame size is read only once the decoder is ready. The helper scales the
				// video to the projection, with 0.9 passed to it.
				var videoInitialSize = new Size((int)_videoObject.VideoDescription.FrameWidth,
					(int)_videoObject.VideoDescription.FrameHeight);
				var scaleFactor = Shared.VideoPlayer.VideoPlayerAlignmentHelper.CalcVideoScaleFactor(projection, videoInitialSize, 0.9f);
				Shared.VideoPlayer.VideoPlayerAlignmentHelper.ConfigureVideoObject(_videoObject, videoInitialSize, projection, scaleFactor);
				if (data.AllowManualyClosing)
				{
					// The touch area copies the video's origin, scale, position and bounds, so
					// taps count only over the video.
					ConfigureTouchNode(_videoObject, _touchNode);
				}
				_videoObject.LastFrameReached += () => IsReachedEnd = true;
				_videoObject.ExceptionOccured += VideoObjectOnExceptionOccured;
				if (data.ShouldCloseOnFinish)
				{
					// With close-on-finish, either the last frame or the end of the stream closes
					// the popup.
					_videoObject.LastFrameReached += () => DoClose(FeatureInfoVideoPopupResult.Close);
					_videoObject.StreamEnded += () => DoClose(FeatureInfoVideoPopupResult.Close);
				}
			}
			return this;
		}

		static void ConfigureTouchNode(AbstractNode videoObject, WidgetNode touchNode)
		{
			touchNode.TransformModel.Origin = videoObject.TransformModel.Origin;
			touchNode.TransformModel.Scale = videoObject.TransformModel.Scale;
			touchNode.TransformModel.Position = videoObject.TransformModel.Position;
			touchNode.TouchableArea = videoObject.BoundingRect;
		}

		private void VideoObjectOnExceptionOccured(Exception ex)
		{
			Logger.Fatal(ex.Message + " " + ex.StackTrace);
			DoClose(new FeatureInfoVideoPopupResult(ex));
		}

		protected override void OnBackButton()
		{
			if (_closeBtn != null)
			{
				DoClose(FeatureInfoVideoPopupResult.Close);
			}
		}
		void OnTap() { DoClose(FeatureInfoVideoPopupResult.Close); }
		void OnPauseResume(bool paused) { _videoObject.Paused = paused; }
		void OnMute()
		{
			// Swaps the current volume with the stored one. For example, the first click stores
			// 1.0 and sets 0, and the next click restores 1.0.
			var oldvolume = _volume;
			_volume = _videoObject.Volume;
			_videoObject.Volume = oldvolume;
		}
		void OnSkipClicked() { DoClose(FeatureInfoVideoPopupResult.Close); }
	}

	public class FeatureInfoVideoPopupData
	{
		public Stream Stream { get; private set; }
		public bool AllowManualyClosing { get; private set; }
		public bool ShouldCloseOnFinish { get; private set; }
		public bool ControlsEnable { get; private set; }
		public bool EnableSkipButton { get; private set; }

		public FeatureInfoVideoPopupData(Stream stream, bool allowManualyClosing = true,
			bool shouldCloseOnFinish = false, bool enableControls = false, bool enableSkipButton = false)
		{
			Stream = stream;
			AllowManualyClosing = allowManualyClosing;
			ShouldCloseOnFinish = shouldCloseOnFinish;
			ControlsEnable = enableControls;
			EnableSkipButton = enableSkipButton;
		}
	}
}
