/*
 * Thin read-only wrapper over an XElement; each query makes new wrappers, so two reads of one
 * element give different XmlNode objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Evtero
{
	public sealed class XmlNode
	{
		private readonly XElement _element;

		internal XmlNode(XElement element)
		{
			_element = element;
		}

		public string Name
		{
			// Local name only, without any namespace.
			get { return _element.Name.LocalName; }
		}

		public IEnumerable<XmlNode> Elements()
		{
			return _element.Elements().Select(e => new XmlNode(e));
		}

		public IEnumerable<XmlNode> Elements(string name)
		{
			return _element.Elements(name).Select(e => new XmlNode(e));
		}

		public IEnumerable<XmlNode> Descendants(string name)
		{
			return _element.Descendants(name).Select(e => new XmlNode(e));
		}

		public XmlNode Element(string name)
		{
			var element = _element.Element(name);
			// A missing child gives null rather than an exception.
			return element == null ? null : new XmlNode(element);
		}

		public string Attribute(string name)
		{
			var attribute = _element.Attribute(name);
			// A missing attribute gives null, which differs from an empty value.
			return attribute == null ? null : attribute.Value;
		}
	}
}
