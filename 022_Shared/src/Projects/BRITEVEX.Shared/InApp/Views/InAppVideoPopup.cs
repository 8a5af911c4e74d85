/*
 * Shows a video in a popup with a close button, a play/pause and sound control strip, a bottom
 * description and a timer ribbon. In the plain form the caller passes a ready player to SetData,
 * which adds the nodes, sizes everything to the current projection, wires player and control
 * events and starts playback. In the stream form the popup buffers a stream, builds its own
 * regular player and calls SetData only after decoding succeeds. Control clicks return to the
 * player through OnPlayClicked and ToggleSound, while the player's end and error events mark
 * completion or close the popup.
 */
using System;
using JetBrains.Annotations;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.VideoObject;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.View;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Shared.VideoPlayer;
using BRITEVEX.VideoPlayer.View;

namespace BRITEVEX.Shared.InApp.Views
{
  public class InAppVideoPopup : InAppPopupBase
  {
    protected IVideoPlayer VideoPlayer;
    protected readonly BRITEVEX.CommonViews.Items.SquareCloseButton CloseBtn;
    protected readonly InAppVideoControl VideoControl;
    
    private int _videoWidth;
    private int _videoHeight;

    public bool VideoCompleted { get; private set; }

    public event Action VideoEnded = () => { };
    public event Action ToggledSound = () => { };
    public event Action ReplayClicked = () => { };

    public InAppVideoPopup(Evtero.Game game, IUIFactory uiFactory)
      :base(new ContainerNode(game), null, false)
    {
      CloseBtn = uiFactory.CreateAndInitialize<BRITEVEX.CommonViews.Items.SquareCloseButton>();
      CloseBtn.Button.Clicked += () => DoClose(InAppPopupResult.Close);

      VideoControl = uiFactory.CreateAndInitialize<InAppVideoControl>();
      
      InAppTimerRibbon = uiFactory.CreateAndInitialize<InAppTimerRibbonOfPopup>();
      BottomDescriptionControl = uiFactory.CreateAndInitialize<InAppBottomDescriptionControl>();

      // The ribbon stays hidden until SetBottomDescriptionPosition finds a message with the timer
      // flag set.
      InAppTimerRibbon.Visible = false;
    }
    
    /// <summary>
    /// Order matters: children are added before AlignElements measures the control strip and the
    /// description, and listeners are attached before Play starts.
    /// </summary>
    public InAppVideoPopup SetData(IVideoPlayer videoPlayer, bool isCloseOnTap, 
      [CanBeNull] UserMessageModel message = null)
    {
      VideoPlayer = videoPlayer;
      IsCloseOnTap = isCloseOnTap;
      MessageInfo = message;
      
      _sceneObject.AddChild(VideoPlayer.PlayerNode);
      InitializeContent();
      
      AlignElements();
      AddVideoListeners();
      VideoPlayer.Play();
      
      return this;
    }

    public void SetSoundControlState(bool value)
    {
      VideoControl.SetSoundControlState(value);
      VideoPlayer.Volume = value ? 1 : 0;
    }
    
    protected virtual void InitializeContent()
    {
      AddChild(CloseBtn);
      AddChild(VideoControl);
      AddChild(BottomDescriptionControl);
      AddChild(InAppTimerRibbon);
    }

    private void AlignElements()
    {
      var contentSize = VideoPlayer.VideoAreaSize;
      var currentProjection = Game.GetCurrentProjection();
      
      // Example: for a 1280x720 video and a factor of 0.5, _videoWidth becomes 640 and
      // _videoHeight 360; AlignContent reads these fields, so they must be set first.
      var scaleFactor = VideoPlayerAlignmentHelper.CalcVideoScaleFactor(currentProjection, contentSize, 0.9f);

      _videoWidth = (int)(scaleFactor * contentSize.Width);
      _videoHeight = (int)(scaleFactor * contentSize.Height);

      AlignContent(VideoPlayer.PlayerNode, contentSize, currentProjection, scaleFactor);
            
      // Puts the button at the top-right corner of a video centred in the projection. With a
      // 1920x1080 projection at the origin and a 640x360 video, x is (1920+640)/2 = 1280 and y is
      // (1080-360)/2 = 360.
      CloseBtn.TransformModel.Position = new Vector2D(
        currentProjection.X + (currentProjection.Width + _videoWidth) / 2f,
        currentProjection.Y + (currentProjection.Height - _videoHeight) / 2f);
      
      CloseBtn.Hidden = IsWithoutCloseButton;

      InitBottomDescriptionInternal();
    }
    
    protected virtual void AlignContent(AbstractNode content, Size contentResolution, 
      RectangleF projection, float scaleFactor)
    {
      VideoPlayerAlignmentHelper.ConfigureVideoObject(content, contentResolution, projection, scaleFactor);

      var pos = content.TransformModel.Position;
      var origin = content.TransformModel.Origin;

      // The touch area covers the scaled video from its top-left corner, found by subtracting the
      // node's origin from its position.
      TouchableArea = new Rectangle((int)(pos.X - origin.X), (int)(pos.Y - origin.Y), 
        _videoWidth,  _videoHeight);
      
      // Places the strip half a video width left of the node position and its own height above the
      // video's bottom edge.
      VideoControl.TransformModel.Position = 
        new Vector2D(content.TransformModel.Position.X - _videoWidth / 2f, 
          content.TransformModel.Position.Y + _videoHeight / 2f - VideoControl.BoundingRect.Height);
    }

    private void OnVideoEnded()
    {
      VideoCompleted = true;
      VideoEnded();
      VideoControl.ResetPlayButton();
    }
    
    /// <summary>
    /// True means the click came from the pause button. After the last frame, any click replays
    /// instead: the player is reset and played again, and the completed flag is cleared only after
    /// the reset finishes.
    /// </summary>
    private async void OnPlayClicked(bool value)
    {
      if (VideoCompleted)
      {
        ReplayClicked();
        await VideoPlayer.Reset();
        VideoPlayer.Play();
        VideoCompleted = false;
        return;
      }
      
      if(value)
        VideoPlayer.Pause();
      else
        VideoPlayer.Play();
    }

    private void ToggleSound()
    {
      // Any volume other than exactly 1 switches to 1, so a partial volume goes up to full rather
      // than off.
      VideoPlayer.Volume = VideoPlayer.Volume.Equals((float)1) ? 0 : 1;
      ToggledSound();
    }
    
    private void VideoObjectOnExceptionOccured(Exception ex)
    {
      DoClose(new InAppPopupResult(ex));
    }

    private void AddVideoListeners()
    {
      VideoPlayer.OnExceptionOccured += VideoObjectOnExceptionOccured;
      VideoPlayer.OnLastFrameReached += OnVideoEnded;
      
      VideoControl.SoundClicked += ToggleSound;
      VideoControl.PlayClicked += OnPlayClicked;
    }

    private void RemoveVideoListeners()
    {
      VideoPlayer.OnExceptionOccured -= VideoObjectOnExceptionOccured;
      VideoPlayer.OnLastFrameReached -= OnVideoEnded;
      
      VideoControl.SoundClicked -= ToggleSound;
      VideoControl.PlayClicked -= OnPlayClicked;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        RemoveVideoListeners();
        RemoveAllChildren();
      }
      
      base.Dispose(disposing);
    }

    public virtual InAppVideoPopup WithoutControlPanel()
    {
      VideoControl.Hidden = true;
      return this;
    }

    protected virtual Vector2D ControlOffsetRefPoint { get { return VideoPlayer.PlayerNode.TransformModel.Position; } }

    #region Bottom description 

    
    protected override void SetBottomDescriptionPosition()
    {
      // Centres the description on the projection's midpoint and shifts it right by the strip's
      // width when the strip is shown; y lines its bottom up with the video's bottom edge,
      // measured from ControlOffsetRefPoint.
      var actionPosX = Game.GetCurrentProjection().GetMidpoint().X - BottomDescriptionControl.Content.BoundingRect.Width / 2f;
      
      var descriptionPosY = ControlOffsetRefPoint.Y + _videoHeight / 2f 
                            - BottomDescriptionControl.Content.BoundingRect.Height;
      
      if (!VideoControl.Hidden)
        actionPosX += VideoControl.BoundingRect.Width;

      BottomDescriptionControl.TransformModel.Position = new Vector2D(actionPosX, descriptionPosY);

      if (MessageInfo != null && MessageInfo.Data.IsTimerEnabled2)
      {
        InAppTimerRibbon.Visible = true;
      }
    }
    
    #endregion
      #region Stream form (the raffles tutorial): the popup makes its own regular player and places the video once decoded

    private readonly System.Threading.CancellationToken _stopToken;
    private System.Threading.Tasks.Task<VideoPlayerInitResult> _streamVideoInit;

    public InAppVideoPopup(Evtero.Game game, IUIFactory uiFactory, bool isCloseOnTap, System.Threading.CancellationToken stopToken)
      : this(game, uiFactory)
    {
      IsCloseOnTap = isCloseOnTap;
      _stopToken = stopToken;
    }

    /// <summary>
    /// The cases are: no player gives false; a player from SetData with no stream init gives true;
    /// a faulted or cancelled init gives false; an init still running counts as ready; a finished
    /// init is ready only if it reported Successful.
    /// </summary>
    public bool IsVideoReady
    {
      get
      {
        if (VideoPlayer == null)
          return false;
        if (_streamVideoInit == null)
          return true;
        if (_streamVideoInit.IsFaulted || _streamVideoInit.IsCanceled)
          return false;
        return !_streamVideoInit.IsCompleted || _streamVideoInit.Result == VideoPlayerInitResult.Successful;
      }
    }

    public InAppVideoPopup WithData(System.IO.Stream stream)
    {
      var projection = Game.GetCurrentProjection();
      // The player is sized to the whole projection. The stream is read into memory here,
      // synchronously, before the asynchronous init begins.
      var player = new BRITEVEX.VideoPlayer.View.Regular.RegularVideoPlayer(Game, new Size((int)projection.Width, (int)projection.Height));
      VideoPlayer = player;
      _streamVideoInit = player.InitializeContentAsync(new BufferedVideoStreamProvider(stream), _stopToken);
      // Not awaited, so WithData returns while decoding continues.
      PlaceWhenDecoded(player);
      return this;
    }

    /// <summary>
    /// An exception from the init counts as Failed. On failure, or when the stop token is
    /// cancelled, the player is disposed and SetData never runs; otherwise SetData aligns the popup
    /// and starts playback.
    /// </summary>
    private async void PlaceWhenDecoded(IVideoPlayer player)
    {
      VideoPlayerInitResult result;
      try
      {
        result = await _streamVideoInit;
      }
      catch (Exception)
      {
        result = VideoPlayerInitResult.Failed;
      }

      if (result != VideoPlayerInitResult.Successful || _stopToken.IsCancellationRequested)
      {
        player.Dispose();
        return;
      }

      SetData(player, IsCloseOnTap);
    }

    /// <summary>
    /// Keeps the whole video as a byte array, so each GetVideoStream call returns a fresh read-only
    /// stream starting at the beginning, unaffected by earlier reads. The source stream is disposed
    /// once it has been copied.
    /// </summary>
    private class BufferedVideoStreamProvider : BRITEVEX.VideoPlayer.Provider.IVideoStreamProvider
    {
      private readonly byte[] _video;

      public BufferedVideoStreamProvider(System.IO.Stream stream)
      {
        using (var buffer = new System.IO.MemoryStream())
        {
          stream.CopyTo(buffer);
          _video = buffer.ToArray();
        }
        stream.Dispose();
      }

      public string VideoUrl => "stream";

      public System.Threading.Tasks.Task<System.IO.Stream> GetVideoStream(System.Threading.CancellationToken stopToken)
      {
        return System.Threading.Tasks.Task.FromResult<System.IO.Stream>(new System.IO.MemoryStream(_video, false));
      }
    }

    #endregion
  }
}
