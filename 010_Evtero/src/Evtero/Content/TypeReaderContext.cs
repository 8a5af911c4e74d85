using System.IO;

namespace Evtero.Content
{
	/// <summary>
	/// A ContentReader in the newer readers' form: the stream and the asset's name with a ContentReaderSupport in
	/// place of the content manager, so a reader can read outside any content manager (e.g. a texture's pixels read
	/// back from the stream they came from after the graphics context was lost).
	/// </summary>
	public class TypeReaderContext : ContentReader
	{
		public TypeReaderContext(Stream baseStream, ResourceInfo resourceInfo, ContentReaderSupport support)
			: base(baseStream, resourceInfo, support != null ? support.ContentManager : null)
		{
			Support = support;
		}

		public ContentReaderSupport Support { get; private set; }
	}
}
