using Evtero.Content;

namespace Evtero.Android.Content
{
	/// <summary>
	/// The content decoders of the Android platform (its image and video codecs); they wait on the decoder types (see IContentProvidersFactory).
	/// </summary>
	public sealed class AndroidContentProviderFactory : IContentProvidersFactory
	{
	}
}
