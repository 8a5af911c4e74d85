namespace Evtero.Content
{
	/// <summary>
	/// The platform's content decoders (images, video), made by the platform because they use its codecs.
	/// </summary>
	public interface IContentProvidersFactory
	{
		/// <summary>The platform's image decoder, or null when it has none.</summary>
		IImageProvider GetImageProvider();

		/// <summary>A decoder of the video in the stream (which it takes), or null when it can't decode it.</summary>
		Evtero.Video.IVideoDecoder GetVideoDecoder(System.IO.Stream stream);

		/// <summary>A reader of the scene description in the stream (JSON), or null when the stream holds none.</summary>
		Evtero.ContentV2.ISceneProvider GetSceneProvider(System.IO.Stream stream);
	}
}
