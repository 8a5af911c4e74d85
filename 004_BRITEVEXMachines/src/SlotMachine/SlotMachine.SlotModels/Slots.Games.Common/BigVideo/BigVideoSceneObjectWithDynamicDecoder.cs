/*
 * Loads a video decoder on demand from a named stream and records the loaded video's frame size
 * and length. The stream comes from the resource manager when one was given, otherwise from the
 * content manager.
 */
using System.IO;
using Evtero;
using Evtero.SceneV2;
using Evtero.Video;
using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	public class VideoSceneObjectWithDynamicDecoder : VideoSceneObject
	{
		private readonly IResourceManager _resourceManager;
		private readonly Evtero.Content.IContentManager _contentManager;

		public float Duration { get; private set; }

		protected Vector2D VideoSize { get; private set; }

		protected VideoSceneObjectWithDynamicDecoder(Game game, IResourceManager resourceManager)
			: base(game)
		{
			_resourceManager = resourceManager;
		}

		protected VideoSceneObjectWithDynamicDecoder(Game game, Evtero.Content.IContentManager contentManager)
			: base(game)
		{
			_contentManager = contentManager;
		}

		private Stream OpenVideoStream(string videoName)
		{
			return _resourceManager != null ? _resourceManager.OpenStream(videoName) : _contentManager.OpenStream(videoName);
		}

		protected void SetDecoder(string videoName)
		{
			// An empty name, a missing stream or a null decoder leaves the current decoder,
			// VideoSize and Duration unchanged.
			if (!string.IsNullOrEmpty(videoName))
			{
				using (Stream stream = OpenVideoStream(videoName))
				{
					if (stream != null)
					{
						IVideoDecoder decoder = Game.Platform.ContentProviderFactory.GetVideoDecoder(stream);
						if(decoder != null)
						{
							Initialize(decoder);
							SetRenderParameters(decoder);

							VideoSize = new Vector2D(decoder.Description.FrameWidth, decoder.Description.FrameHeight);
							// Example: 90 frames at 30 frames per second gives 3000 ms.
							Duration = (decoder.Description.TotalFrames/decoder.Description.FrameRate)*1000; // milliseconds
						}
					}
				}
			}
		}
	}
}
