/*
 * Loads a whole XML document from a stream and exposes its root as an XmlNode until Dispose, after
 * which Root throws ObjectDisposedException. Closing the stream stays with the caller.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace Evtero
{
	public sealed class Xml : IDisposable
	{
		private XmlNode _root;

		private Xml(XDocument document)
		{
			_root = new XmlNode(document.Root);
		}

		public static Xml Load(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			return new Xml(XDocument.Load(stream));
		}

		public XmlNode Root
		{
			get
			{
				if (_root == null)
				{
					throw new ObjectDisposedException("Xml");
				}
				return _root;
			}
		}

		public void Dispose()
		{
			_root = null;
		}
	}
}
