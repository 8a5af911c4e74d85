/*
 * Shows a popup with a video area and a vertically scrollable image, both loaded from URLs
 * supplied by the resolver. The scene nodes set in InitializeComponents must be present before the
 * constructor body runs, because it adds children to them and subscribes to the play button. The
 * scroll area and its slider are built only once the scroll image finishes loading. Pressing play
 * downloads the video, hands the stream to the buffered video node and scales it to fit the
 * container; reaching the last frame shows the button again. StartTooltipVideo and
 * StopTooltipVideo let listeners react when playback starts and stops.
 */
using System.IO;
using System.Threading.Tasks;
using Evtero;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.View;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.CommonViews.Scroll;
using BRITEVEX.Shared.VideoPlayer;
using Log = XLog.LogManager;

namespace BRITEVEX.Shared.Collectibles.UI.Card.Tooltip
{
	[SceneResource("Collectibles/Tooltips/scene.AceBigCardTooltip.object", ScreenConstructor.SharedCM)]
	public class AceBigCardTooltip : PopupV3<Evtero.Unit>
	{
		private static readonly XLog.Logger Logger = Log.Default.GetLogger("AceBigCardTooltip");
		private const float MaxVisibleCoefficient = 1f;
		private readonly IWebLoader _webLoader;
		private readonly UIFactory _uiFactory;
		private readonly Evtero.Content.IHierarchicContentManager _contentManager;
		private readonly VideoBufferedStreamingNode _videoObject;
		private readonly WebImageNode _scrollImageNode;
		private readonly string _videoUrl;

		private ScrollAreaNode _scrollArea;
		private Stream _stream;
		private TouchHook _touchHook;
		public ControlNode _scrollBarContainer;
		public WidgetNode _videoContainer;
		public WidgetNode _placeItem;
		public ButtonNode _playBtn;

		/// <summary>
		/// Both events start with an empty handler, so they can be raised without a null check even
		/// when nothing is subscribed.
		/// </summary>
		public event System.Action StartTooltipVideo = () => { };
		public event System.Action StopTooltipVideo = () => { };

		public AceBigCardTooltip(ContainerNode rootNode, Game game, IWebLoader webLoader,
			WebImageLoader webImageLoader,
			AceTooltipUrlResolver urlResolver,
			UIFactory uiFactory,
			Evtero.Content.IHierarchicContentManager contentManager)
			: base(rootNode, contentManager)
		{
			_webLoader = webLoader;
			_uiFactory = uiFactory;
			_contentManager = contentManager;
			var backGroundImage = new WebImageNode(game, webImageLoader) {Url = urlResolver.VideoBackgroundUrl};
			_videoContainer.AddChild(backGroundImage);
			_scrollImageNode = new WebImageNode(game, webImageLoader);
			_scrollImageNode.Loaded += ScrollImageLoaded;
			_scrollImageNode.Url = urlResolver.ScrollBackgroundUrl;
			_videoUrl = urlResolver.VideoUrl;
			_videoObject = new VideoBufferedStreamingNode(game);
			_playBtn.Clicked += StartVideo;
			_videoObject.LastFrameReached += OnVideoEnded;
			_videoObject.ExceptionOccured += VideoObjectOnExceptionOccured;
			_videoContainer.AddChild(_videoObject);
		}

		private void OnVideoEnded()
		{
			_playBtn.Hidden = false;
		}

		/// <summary>
		/// Toggles visibility and, in either direction, stops playback and shows the play button
		/// again.
		/// </summary>
		public void SwithTooltip()
		{
			Hidden = !Hidden;
			StopVideo();
			_playBtn.Hidden = false;
		}

		private void StopVideo()
		{
			// Detaches the stream from the video node without disposing it; the stream is disposed
			// later by StartVideo or Dispose.
			_videoObject.BufferedStream.ReAssign(null);
			_videoObject.ReInitialize();
			StopTooltipVideo();
		}

		private void ScrollImageLoaded(bool loaded)
		{
			// On a failed load the scroll area and slider are never created, so the scroll section
			// stays empty.
			if (!loaded)
			{
				Logger.Error("Image for scroll not loaded");
				return;
			}

			var imageSize = new Evtero.Size(_scrollImageNode.Texture.Width,
				_scrollImageNode.Texture.Height);
			InitScrollArea(imageSize);
			var sliderScroll = _uiFactory.CreateSliderForScroll<AceTooltipSliderContainer, AceTooltipSlider>(_scrollArea,
				_scrollBarContainer.BoundingRect.Size(), _contentManager);
			_placeItem.AddChild(_scrollArea);
			// Scales the image to the place item's width and keeps its aspect ratio. For example,
			// a 400x1200 image shown 200 wide gets a height of 1200*200/400 = 600.
			var scrollItem = new ControlNode(Game) {BoundingRect = new Evtero.Rectangle(Vector2D.Zero, new Evtero.Size(_placeItem.BoundingRect.Size().Width, imageSize.Height * _placeItem.BoundingRect.Size().Width / imageSize.Width))};
			scrollItem.AddChild(_scrollImageNode);
			_scrollArea.AddContent(scrollItem);
			sliderScroll.Initialize();
			_scrollBarContainer.AddChild(sliderScroll);
			// The content size is set again from the image node's bounds after the node is added,
			// replacing the texture size used to create the area.
			_scrollArea.ContentSize = _scrollImageNode.BoundingRect.Size();
		}

		private void InitScrollArea(Evtero.Size contentSize)
		{
			_scrollArea = new ScrollAreaNode(Game, contentSize);
			// A resistance of 0 is passed to the bounce behaviour.
			_scrollArea.ScrollBehaviour = new BounceableScrollBehavior(FramePulse)
			{
				Resistance = 0
			};
			_scrollArea.BoundingRect = new Evtero.Rectangle(Vector2D.Zero, _placeItem.BoundingRect.Size());
		}

		private async void StartVideo()
		{
			// Disposes the previous download before replacing it, so only the latest stream is
			// held.
			_stream?.Dispose();
			_playBtn.Hidden = true;
			_stream = await GetVideoStream();
			ShowVideo(_stream);
		}

		public void WithTouchHook(TouchHook touchHook)
		{
			_touchHook = touchHook;
			// Adds the place item, play button and video container to the hook's ignored objects.
			_touchHook.AddIgnoredObjects(_placeItem, _playBtn, _videoContainer);
		}

		private void ShowVideo(Stream stream)
		{
			var placeSize = new Evtero.RectangleF(_videoContainer.BoundingRect);

			// A failed or empty download only logs an error; the play button stays hidden until
			// the tooltip is toggled.
			if (stream != null)
			{
				StartTooltipVideo();
				_videoObject.BufferedStream.ReAssign(stream);
				_videoObject.ReInitialize();

				// If the decoder is not ready right after reinitializing, the video keeps its
				// default size and is not fitted to the container.
				if (IsVideoReady)
				{
					var videoDescription = new Evtero.Size((int) _videoObject.VideoDescription.FrameWidth,
						(int) _videoObject.VideoDescription.FrameHeight);
					var videoScale =
						VideoPlayerAlignmentHelper.CalcVideoScaleFactor(placeSize, videoDescription,
							MaxVisibleCoefficient);
					VideoPlayerAlignmentHelper.ConfigureVideoObject(_videoObject, videoDescription, placeSize,
						videoScale);
				}
			}
			else
				Logger.Error("Stream is null");
		}

		private void VideoObjectOnExceptionOccured(System.Exception ex)
		{
			Logger.Error("Exception occured while Ace Big card tooltip is showing", ex);
		}

		public bool IsVideoReady => _videoObject.IsDecoderInitialized;

		private Task<Stream> GetVideoStream()
		{
			return _webLoader.Load(_videoUrl);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Releases the current video stream, then disposes the child game units before the
				// base cleanup.
				_stream?.Dispose();
				RemoveAllChildren(mode:ComponentRemoveMode.DisposeGameUnits);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// These forward a named event to the play button's state machine.
		/// </summary>
		public void PlayBtn_NoSoundHover()
		{
			_playBtn.PostStateMachineEvent("noSoundHover");
		}

		public void PlayBtn_YesSoundHover()
		{
			_playBtn.PostStateMachineEvent("yesSoundHover");
		}

		public void PlayBtn_Up()
		{
			_playBtn.PostStateMachineEvent("up");
		}

		protected override void InitializeComponents()
		{
			_scrollBarContainer = _sceneObject.FindById<ControlNode>("ScrollBarContainer");
			_videoContainer = _sceneObject.FindById<WidgetNode>("VideoContainer");
			_placeItem = _sceneObject.FindById<WidgetNode>("PlaceItem");
			_playBtn = _sceneObject.FindById<ButtonNode>("PlayBtn");
			base.InitializeComponents();
		}
	}
}
