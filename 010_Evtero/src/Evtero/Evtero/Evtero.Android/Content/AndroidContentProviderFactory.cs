/*
 * Supplies content providers for the Android platform: images come from the platform's media
 * providers, video is decoded as Bink from the given stream, and scenes are parsed from JSON.
 */
using Evtero.Content;
using Evtero.Media;

namespace Evtero.Android.Content
{
	public sealed class AndroidContentProviderFactory : IContentProvidersFactory
	{
		private readonly IPlatform _platform;

		public AndroidContentProviderFactory(IPlatform platform)
		{
			_platform = platform;
		}

		public IImageProvider GetImageProvider()
		{
			return _platform.GetMediaProvider<IImageProvider>();
		}

		public Evtero.Video.IVideoDecoder GetVideoDecoder(System.IO.Stream stream)
		{
			return Evtero.Video.BinkVideoDecoder.FromStream(stream);
		}

		public Evtero.ContentV2.ISceneProvider GetSceneProvider(System.IO.Stream stream)
		{
			var scene = new Evtero.JSON.JSONReader().Read(stream) as System.Collections.Generic.Dictionary<string, object>;
			// Returns null when the JSON root is not an object.
			return scene != null ? new Evtero.ContentV2.JsonSceneProvider(scene) : null;
		}
	}
}
