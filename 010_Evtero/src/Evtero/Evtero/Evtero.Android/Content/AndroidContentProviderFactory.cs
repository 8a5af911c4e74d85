using Evtero.Content;
using Evtero.Media;

namespace Evtero.Android.Content
{
	/// <summary>
	/// The content decoders of the Android platform: the image decoder registered with the platform's media providers
	/// (its video decoders wait on the decoder types, see IContentProvidersFactory).
	/// </summary>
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
	}
}
