/*
 * A ContentReader that also carries a ContentReaderSupport and takes its content manager from that
 * support, or null when the support is null.
 */
using System.IO;

namespace Evtero.Content
{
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
