namespace Evtero.Content
{
	/// <summary>
	/// The platform's content decoders (images, video), made by the platform because they use its codecs.
	/// Its video decoders (GetVideoDecoder) wait on Evtero.Video.IVideoDecoder.
	/// </summary>
	public interface IContentProvidersFactory
	{
		/// <summary>The platform's image decoder, or null when it has none.</summary>
		IImageProvider GetImageProvider();
	}
}
