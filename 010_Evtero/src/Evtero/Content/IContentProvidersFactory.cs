/*
 * Supplies an image provider and, for a given stream, a video decoder or a scene provider.
 */
namespace Evtero.Content
{
	public interface IContentProvidersFactory
	{
		IImageProvider GetImageProvider();

		Evtero.Video.IVideoDecoder GetVideoDecoder(System.IO.Stream stream);

		Evtero.ContentV2.ISceneProvider GetSceneProvider(System.IO.Stream stream);
	}
}
