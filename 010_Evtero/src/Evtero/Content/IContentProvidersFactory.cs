namespace Evtero.Content
{
	/// <summary>
	/// The platform's content decoders (images, video), made by the platform because they use its codecs.
	/// Its decoders (GetImageProvider, GetVideoDecoder) wait on Evtero.Graphics.Image and Evtero.Video.IVideoDecoder.
	/// </summary>
	public interface IContentProvidersFactory
	{
	}
}
